/*
 * Shows a horizontal slider by cropping the fill sprite to a fraction of its full width. Both the
 * value setter and mouse drags rebuild the sprite, but only drags call onUpdate.
 */
using UnityEngine;

public class MSlider : MUIComponent {
	public delegate void Func (MSlider target);
	public Func onUpdate;

	public SpriteRenderer fill;

	private float fillWidth;
	private float fillHeight;
	private float _value;
	public float DefaultValue = -1f;

	public MSlider() {}
	
	protected override void OnInit() {
		// The full sprite size is read before the default value is applied, because every crop is
		// measured against these original pixel sizes.
		fillWidth = fill.sprite.rect.width;
		fillHeight = fill.sprite.rect.height;
		
		base.OnInit ();

		if (DefaultValue > 0) {
			value = DefaultValue;
		}

		if (renderer != null) {
			fill.renderer.sortingLayerName = renderer.sortingLayerName;
			fill.renderer.sortingOrder = renderer.sortingOrder+1;
		}
	}

	public float value {
		get {
			return _value;
		}
		set {
			_value = value;
			
			// The width is at least one pixel, and the pivot stays on the full sprite's centre, so
			// the left edge stays put. For example, fillWidth 200 and value 0.5 give width 100 and
			// pivot x 1.
			Rect bounds = new Rect(0,0,Mathf.Max(1, _value * fillWidth), fillHeight);
			fill.sprite = Sprite.Create(fill.sprite.texture, bounds, new Vector2(fillWidth*0.5f/bounds.width,0.5f));
		}
	}

	void OnMouseDrag() {
		Vector3 pos = Input.mousePosition - Camera.main.WorldToScreenPoint(transform.position);
		float maximumTranslateX = fillWidth*0.5f;
		// This is the pointer's offset from the centre in sprite pixels, clamped to plus or minus
		// half the fill width.
		float translateX = Mathf.Min(maximumTranslateX, Mathf.Max(-maximumTranslateX, pos.x/transform.localScale.x/MApplication.instance.scaleFactor));
		float partWidth = Mathf.Max(1, maximumTranslateX + translateX);
		_value = Mathf.Max(0, Mathf.Min(1, partWidth/fillWidth));
		
		Rect bounds = new Rect(0,0,partWidth, fillHeight);
		fill.sprite = Sprite.Create(fill.sprite.texture, bounds, new Vector2(maximumTranslateX/partWidth,0.5f));
		if (onUpdate != null) {
			onUpdate(this);
		}
	}
}
