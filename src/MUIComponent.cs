using UnityEngine;

/// <summary>
/// Base of the UI controls: position, size, alpha, scale and rotation over the transform and the
/// renderer. OnInit runs once, when the component wakes.
/// </summary>
public class MUIComponent : MonoBehaviour {
	void Awake () {
		OnInit ();
	}

	protected virtual void OnInit () {}

	public float x {
		get { return transform.position.x; }
		set { Vector3 pos = transform.position; pos.x = value; transform.position = pos; }
	}
	public float y {
		get { return transform.position.y; }
		set { Vector3 pos = transform.position; pos.y = value; transform.position = pos; }
	}

	/// <summary>World size of the sprite, or 0 without one.</summary>
	public float width {
		get { return size ().x; }
	}
	public float height {
		get { return size ().y; }
	}
	Vector2 size () {
		SpriteRenderer sr = renderer as SpriteRenderer;
		if (sr == null || sr.sprite == null) return new Vector2 (0, 0);
		Vector3 scale = transform.lossyScale;
		return new Vector2 (sr.sprite.rect.width / sr.sprite.pixelsPerUnit * Mathf.Abs (scale.x), sr.sprite.rect.height / sr.sprite.pixelsPerUnit * Mathf.Abs (scale.y));
	}

	public float alpha {
		get { return renderer.material.color.a; }
		set { Color c = renderer.material.color; renderer.material.color = new Color (c.r, c.g, c.b, value); }
	}

	public float scaleX {
		get { return transform.localScale.x; }
		set { Vector3 s = transform.localScale; s.x = value; transform.localScale = s; }
	}
	public float scaleY {
		get { return transform.localScale.y; }
		set { Vector3 s = transform.localScale; s.y = value; transform.localScale = s; }
	}

	public float rotation {
		get { return transform.eulerAngles.z; }
		set { Vector3 e = transform.eulerAngles; e.z = value; transform.eulerAngles = e; }
	}
}
