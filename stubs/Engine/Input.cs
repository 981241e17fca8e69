// Stand-in for the Unity engine: mouse, touch, GUI events and screen size, all fed by the host each frame.
using System.Linq;

namespace UnityEngine {
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input {
        internal static Vector2 pendingMouse;
        internal static bool pendingHeld;
        internal static Touch[] pendingTouches = new Touch[0];
        internal static Vector2? pendingScroll;
        internal static string pendingLabel, clickedLabel;
        static bool held, wasHeld;
        static Touch[] touches = new Touch[0];

        public static Vector3 mousePosition { get; private set; }
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonDown(int button) => button == 0 && held && !wasHeld;
        public static bool GetMouseButtonUp(int button) => button == 0 && !held && wasHeld;
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];

        internal static void BeginFrame() {
            mousePosition = pendingMouse;
            wasHeld = held;
            held = pendingHeld;
            touches = pendingTouches;
            pendingTouches = new Touch[0];
            clickedLabel = pendingLabel;
            pendingLabel = null;
            Event.current = pendingScroll is Vector2 d
                ? new Event { type = EventType.ScrollWheel, delta = d } : new Event { type = EventType.Repaint };
            pendingScroll = null;
        }

        // Unity's OnMouseDown: the first collider under the mouse, through cameras by depth, highest first.
        internal static void SendMouseEvents() {
            if (!GetMouseButtonDown(0)) return;
            foreach (Camera cam in Camera.allCameras.OrderByDescending(c => c.depth))
                if (Physics.Raycast(cam.ScreenPointToRay(mousePosition), out RaycastHit hit,
                        float.PositiveInfinity, cam.cullingMask)) {
                    hit.collider.gameObject.SendMessage("OnMouseDown", null, SendMessageOptions.DontRequireReceiver);
                    return;
                }
        }

        internal static void EndFrame() {
            clickedLabel = null;
            Event.current = new Event { type = EventType.Layout };
        }

        internal static void ResetState() {
            pendingMouse = Vector2.zero;
            mousePosition = Vector3.zero;
            pendingHeld = held = wasHeld = false;
            pendingTouches = touches = new Touch[0];
            pendingScroll = null;
            pendingLabel = clickedLabel = null;
            Event.current = new Event { type = EventType.Layout };
            PlayerPrefs.Forget();
        }
    }

    public enum EventType { ScrollWheel, Repaint, Layout }

    public class Event {
        public static Event current = new Event { type = EventType.Layout };
        public EventType type;
        public Vector2 delta;
    }

    public static class GUILayout {
        public static bool Button(string text) => text == Input.clickedLabel;
    }

    public static class Screen {
        public static int width = 1024, height = 768;
    }
}
