// Stand-in for the Unity engine: an orthographic Camera mapping screen points to world rays and back.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public class Camera : Behaviour {
        public float orthographicSize = 5;
        public float depth;
        public int cullingMask = -1;

        public float aspect => (float)Screen.width / Screen.height;

        public static Camera main => allCameras.FirstOrDefault(c => c.gameObject.tag == "MainCamera");

        public static Camera[] allCameras {
            get {
                var list = new List<Camera>();
                foreach (Camera c in Object.FindObjectsOfType(typeof(Camera)))
                    if (c.enabled && c.gameObject.activeInHierarchy) list.Add(c);
                return list.ToArray();
            }
        }

        // Screen (0..width, 0..height) to the camera's plane; the screen centre is the camera position.
        Vector3 PlanePoint(Vector3 p) => transform.position
            + transform.right * ((p.x / Screen.width * 2 - 1) * orthographicSize * aspect)
            + transform.up * ((p.y / Screen.height * 2 - 1) * orthographicSize);

        /// <summary>
        /// Rays are always orthographic here and leave parallel along forward, whereas a Unity
        /// camera is perspective by default and its rays then spread from the camera position.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 position) => new Ray(PlanePoint(position), transform.forward);

        public Vector3 ScreenToWorldPoint(Vector3 position) => PlanePoint(position) + transform.forward * position.z;

        public Vector3 WorldToScreenPoint(Vector3 position) {
            Vector3 d = position - transform.position;
            return new Vector3(
                (Vector3.Dot(d, transform.right) / (orthographicSize * aspect) + 1) / 2 * Screen.width,
                (Vector3.Dot(d, transform.up) / orthographicSize + 1) / 2 * Screen.height,
                Vector3.Dot(d, transform.forward));
        }
    }
}
