/*
 * Pins the object to the left edge or the bottom-right corner of MApplication's view area. Padding
 * is multiplied by scaleFactor, and the screen point is turned into a world point by the main
 * camera. Only x and y are copied, so the object's z is kept.
 */
using UnityEngine;

public class ScrollCameraPoistion : MonoBehaviour {
	public enum AligmentType { LEFT, RIGHT, BOTTOM, TOP, LEFT_CENTER, RIGHT_CENTER, BOTTOM_CENTER, TOP_CENTER, BOTTOM_LEFT, BOTTOM_RIGHT, TOP_LEFT, TOP_RIGHT, CENTER, NONE};
	public AligmentType aligment = AligmentType.NONE;
	//#padding 
	public Vector2 aligmentPadding;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}


	/// <summary>
	/// Both overloads store the alignment and apply it at once, so nothing waits for a later
	/// resize.
	/// </summary>
	public void setAligment(AligmentType type, Vector2 padding ) {
		aligment = type;
		aligmentPadding = padding;
		OnResize ();
	}

	public void setAligment(AligmentType type ) {
		aligment = type;
		aligmentPadding = new Vector2 ();
		OnResize ();
	}
	

	public void OnResize() {
		// Only LEFT and BOTTOM_RIGHT move the object. Every other value leaves the position
		// unchanged.
		switch (aligment) {
		case AligmentType.LEFT:
			Vector3 worldPoint = Camera.main.ScreenToWorldPoint(new Vector3(MApplication.instance.viewArea.x + aligmentPadding.x*MApplication.instance.scaleFactor,0));
			Vector3 position =transform.position;
			position.x = worldPoint.x;
			transform.position = position;
			break;
		case AligmentType.BOTTOM_RIGHT:
			// The screen point is the view area's right edge and bottom edge, each shifted by the
			// scaled padding.
			worldPoint = Camera.main.ScreenToWorldPoint(new Vector3(MApplication.instance.viewArea.xMax + aligmentPadding.x*MApplication.instance.scaleFactor, MApplication.instance.viewArea.y+aligmentPadding.y*MApplication.instance.scaleFactor));
			position = transform.position;
			position.x = worldPoint.x;
			position.y = worldPoint.y;
			transform.position = position;
			break;
		}
	}
}
