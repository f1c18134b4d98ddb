using UnityEngine;

/// <summary>
/// On the point at the aiming arrow's tip: the arrow shrinks while the tip is outside the view,
/// and has its full size while it is inside.
/// </summary>
public class arrowScale : MonoBehaviour {
	public MSprite arrow;
	float fullScale;

	void Start () {
		fullScale = arrow.scaleX;
	}

	public void check () {
		arrow.scaleX = arrow.scaleY = fullScale;
		while (!MApplication.instance.worldViewArea.Contains (transform.position) && arrow.scaleX > fullScale * 0.2f) {
			arrow.scaleX = arrow.scaleY = arrow.scaleX * 0.9f;
		}
	}
}
