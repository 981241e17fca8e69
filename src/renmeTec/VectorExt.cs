using UnityEngine;

namespace renmeTec {
    public static class VectorExt {
        /// <summary>
        /// The XZ plane as 2D: (x, z).
        /// </summary>
        public static Vector2 ToXZ(this Vector3 v) {
            return new Vector2(v.x, v.z);
        }

        /// <summary>
        /// 2D back onto the XZ plane: (x, 0, y).
        /// </summary>
        public static Vector3 ToX0Z(this Vector2 v) {
            return new Vector3(v.x, 0.0F, v.y);
        }
    }
}
