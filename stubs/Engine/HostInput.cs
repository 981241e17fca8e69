// Stand-in for the Unity engine: the host's input entry points (mouse, wheel, GUI clicks, layers, prefs file).
namespace UnityEngine {
    public static partial class Host {
        // Setting it forgets prefs held in memory, so the new file is read on next use.
        public static string PlayerPrefsPath {
            get => PlayerPrefs.path;
            set { PlayerPrefs.path = value; PlayerPrefs.Forget(); }
        }

        public static void SetMouse(Vector2 screenPosition, bool buttonHeld) {
            Input.pendingMouse = screenPosition;
            Input.pendingHeld = buttonHeld;
        }

        public static void Scroll(Vector2 delta) => Input.pendingScroll = delta;
        public static void ClickGuiButton(string label) => Input.pendingLabel = label;
        public static void DefineLayer(string name, int index) => LayerMask.Define(name, index);
    }
}
