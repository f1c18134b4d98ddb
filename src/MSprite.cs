/// <summary>
/// A UI component that shows a sprite.
/// </summary>
public class MSprite : MUIComponent {
}
