using UnityEngine;

/// <summary>
/// A level tile: a button that shows the stars won on its level.
/// </summary>
public class MLevelButton : MButton {
	public GameObject[] stars;

	public void SetStars (int count) {
		for (int i = 0; i < stars.Length; i++) {
			stars[i].SetActive (i < count);
		}
	}
}
