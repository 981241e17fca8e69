/// <summary>
/// A UIElement with nothing added, so it hides and shows like any other element.
/// </summary>
public class UIView : UIElement {
}
