using UnityEngine;

/// <summary>
/// The content of a scroll view, moved by its buttons.
/// </summary>
public class ScrollViewContent : MonoBehaviour {
	public void Translate (Vector3 delta) {
		transform.position = transform.position + delta;
	}
}
