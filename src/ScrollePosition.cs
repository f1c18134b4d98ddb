/*
 * Moves a game object to a point on the screen by turning a point of the application's view area
 * into world space through the main camera. Padding is scaled by the application's scale factor
 * before the conversion. The position is applied when the object starts and again whenever the
 * alignment is set. Only the BOTTOM_RIGHT case moves the object; every other value leaves the
 * transform as it is.
 */
using System.Xml.Serialization;
using UnityEngine;

public class ScrollePosition : MonoBehaviour
{
	public Vector2 aligmentPadding;
	public enum AligmentType
	{
		LEFT,
		RIGHT,
		BOTTOM,
		TOP,
		LEFT_CENTER,
		RIGHT_CENTER,
		BOTTOM_CENTER,
		TOP_CENTER,
		BOTTOM_LEFT,// нижний левый угол
		BOTTOM_RIGHT,// нижний правый угол
		TOP_LEFT,
		TOP_RIGHT,
		CENTER,
		NONE
	}
	public AligmentType aligment = AligmentType.NONE;
	// Use this for initialization
	void Start()
	{
		OnResize ();
	}
	
	// Update is called once per frame
	void Update()
	{
		
	}

	public void setAligment(AligmentType type, Vector2 padding)
	{
		aligment = type;
		aligmentPadding = padding;
		OnResize ();
	}
	public void setAligment(AligmentType type)
	{
		aligment = type;
		// This overload always resets the padding to zero.
		aligmentPadding = new Vector2(0,0);
		OnResize ();
	}

	public void OnResize()
	{
		switch (aligment)
		{
		case AligmentType.BOTTOM_RIGHT:
			// For example, with a view area whose xMax is 800 and y is 0, padding (-20, 10) and a
			// scale factor of 2, the screen point is (760, 20).
			Vector3 corner = Camera.main.ScreenToWorldPoint(new Vector3(MApplication.instance.viewArea.xMax + aligmentPadding.x*MApplication.instance.scaleFactor, MApplication.instance.viewArea.y + aligmentPadding.y*MApplication.instance.scaleFactor));
			// The z value is kept, so the object's depth does not change.
			Vector3 resultPosition = transform.position;
			resultPosition.x = corner.x;
			resultPosition.y = corner.y;
			transform.position = resultPosition;
			break;
		}
	}
}
