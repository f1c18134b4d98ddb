/// <summary>
/// A pressable sprite: onDown on the press, onClick on the release. A disabled button ignores both.
/// </summary>
public class MButton : MSprite {
	public delegate void Func (MButton target);
	public Func onDown;
	public Func onClick;
	public bool enable = true;

	void OnMouseDown () {
		if (enable && onDown != null) onDown (this);
	}

	void OnMouseUp () {
		if (enable && onClick != null) onClick (this);
	}
}
