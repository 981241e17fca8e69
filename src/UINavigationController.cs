/// <summary>
/// Adds no members to UIController, so it behaves exactly as that class does.
/// </summary>
public class UINavigationController : UIController {
}
