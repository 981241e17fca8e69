// Stand-in for the Unity engine: mouse, GUI events and screen size, fed by the host each frame; the host has no touches.
using System.Linq;

namespace UnityEngine {
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch {
        public int fingerId { get; }
        public Vector2 position { get; }
        public TouchPhase phase { get; }
    }

    public static class Input {
        internal static Vector2 pendingMouse;
        internal static bool pendingHeld;
        internal static Vector2? pendingScroll;
        internal static string pendingLabel, clickedLabel;
        static bool held, wasHeld;

        public static Vector3 mousePosition { get; private set; }
        /// <summary>
        /// Only button 0 ever reads as pressed; Unity also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonDown(int button) => button == 0 && held && !wasHeld;
        public static bool GetMouseButtonUp(int button) => button == 0 && !held && wasHeld;
        public static int touchCount => 0;
        public static Touch GetTouch(int index) => throw new System.ArgumentException("Index out of bounds.");

        internal static void BeginFrame() {
            mousePosition = pendingMouse;
            wasHeld = held;
            held = pendingHeld;
            clickedLabel = pendingLabel;
            pendingLabel = null;
            Event.current = pendingScroll is Vector2 d
                ? new Event { type = EventType.ScrollWheel, delta = d } : new Event { type = EventType.Repaint };
            pendingScroll = null;
        }

        // Unity's OnMouseDown: the first collider under the mouse, through cameras by depth, highest first.
        internal static void SendMouseEvents() {
            // Only OnMouseDown is sent; Unity also sends OnMouseUp, OnMouseEnter, OnMouseExit and
            // OnMouseDrag.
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
        /// <summary>
        /// Draws nothing and is true only when the host names this exact text; Unity draws the
        /// button and reports clicks on it.
        /// </summary>
        public static bool Button(string text) => text == Input.clickedLabel;
    }

    public static class Screen {
        public static int width = 1024, height = 768;
    }
}
