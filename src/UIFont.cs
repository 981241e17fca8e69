// A font asset; UITextRenderer keeps it, LocalizationUITextClient compares it.
public class UIFont : UnityEngine.Object {
}
