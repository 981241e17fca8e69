// Stand-in for the Unity engine: box colliders and ray/sphere casts against their world bounds.
using System.Collections.Generic;

namespace UnityEngine {
    public abstract class Collider : Component {
        public bool enabled = true;
        public abstract Bounds bounds { get; }

        // World axis-aligned box around the 8 corners of a local box.
        internal static Bounds WorldBox(Transform t, Vector3 center, Vector3 size) {
            var b = new Bounds(t.TransformPoint(center - size * 0.5f), Vector3.zero);
            for (int i = 1; i < 8; i++)
                b.Encapsulate(t.TransformPoint(center + Vector3.Scale(size,
                    new Vector3((i & 1) - 0.5f, ((i >> 1) & 1) - 0.5f, ((i >> 2) & 1) - 0.5f))));
            return b;
        }
    }

    public class BoxCollider : Collider {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        public override Bounds bounds => WorldBox(transform, center, size);
    }

    public struct RaycastHit {
        public Collider collider { get; internal set; }
        public Transform transform => collider != null ? collider.transform : null;
    }

    public static class Physics {
        /// <summary>
        /// The default mask -1 takes every layer, including Ignore Raycast, which Unity's default
        /// mask leaves out.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo,
                float maxDistance = float.PositiveInfinity, int layerMask = -1) =>
            Cast(new Ray(origin, direction), 0, out hitInfo, maxDistance, layerMask);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity,
                int layerMask = -1) =>
            Cast(ray, 0, out hitInfo, maxDistance, layerMask);

        public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo,
                float maxDistance = float.PositiveInfinity, int layerMask = -1) =>
            Cast(ray, radius, out hitInfo, maxDistance, layerMask);

        // Nearest enabled collider of an active object in the mask; one holding the origin is skipped.
        static bool Cast(Ray ray, float radius, out RaycastHit hitInfo, float maxDistance, int layerMask) {
            hitInfo = default;
            float best = maxDistance;
            foreach (Collider c in Object.FindObjectsOfType(typeof(Collider))) {
                if (!c.enabled || !c.gameObject.activeInHierarchy || (layerMask & (1 << c.gameObject.layer)) == 0)
                    continue;
                // World axis-aligned bounds are tested, unlike Unity's exact shapes, so a rotated
                // box is hit anywhere in its enclosing box and a sphere cast also hits corners a
                // sphere sweep would miss.
                Bounds b = c.bounds;
                b.size += Vector3.one * (2 * radius);
                if (b.Contains(ray.origin) || !b.IntersectRay(ray, out float d) || d > best) continue;
                best = d;
                hitInfo = new RaycastHit { collider = c };
            }
            return hitInfo.collider != null;
        }
    }

    public struct LayerMask {
        static readonly Dictionary<string, int> layers = new Dictionary<string, int> {
            { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 }
        };

        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };

        public static int NameToLayer(string layerName) => layers.TryGetValue(layerName, out int i) ? i : -1;

        internal static void Define(string name, int index) => layers[name] = index;
    }
}
