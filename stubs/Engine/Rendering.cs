// Stand-in for the Unity engine: plain renderers, meshes, materials, textures, text, lights, particles and gizmos (nothing drawn).
using System.Collections.Generic;

namespace UnityEngine {
    public class Renderer : Component {
        public bool enabled = true;
        [SerializeField] Material shared;
        Material own;

        public Material sharedMaterial { get => shared ??= new Material(); set => shared = value; }

        // The renderer's own copy of its shared material, made on first access; it then is the shared one too.
        public Material material {
            get {
                if (own == null || own != shared) own = shared = new Material(sharedMaterial);
                return own;
            }
            set => own = shared = value;
        }

        // A unit box (Unity's quad and cube) placed by the transform.
        public Bounds bounds => Collider.WorldBox(transform, Vector3.zero, Vector3.one);
    }

    public class MeshRenderer : Renderer { }

    public class Mesh : Object {
        public Vector2[] uv2 = new Vector2[0];
    }

    public class MeshFilter : Component {
        public Mesh sharedMesh;
        Mesh own;

        // The filter's own copy of its shared mesh (a new mesh when it has none), made on first access.
        public Mesh mesh {
            get {
                if (own == null || own != sharedMesh)
                    own = sharedMesh = sharedMesh == null ? new Mesh() : new Mesh { name = sharedMesh.name, uv2 = (Vector2[])sharedMesh.uv2.Clone() };
                return own;
            }
            set => own = sharedMesh = value;
        }
    }

    public class Texture : Object {
    }

    public class Texture2D : Texture {
        /// <summary>
        /// The size is ignored: this stub keeps no width or height, unlike Unity's Texture2D.
        /// </summary>
        public Texture2D(int width, int height) { }
    }

    public class Material : Object {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Vector2 mainTextureOffset;

        public Material() { }
        public Material(Material source) {
            name = source.name;
            floats = new Dictionary<string, float>(source.floats);
            textures = new Dictionary<string, Texture>(source.textures);
            colors = new Dictionary<string, Color>(source.colors);
            mainTextureOffset = source.mainTextureOffset;
        }

        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Texture mainTexture { get => textures.TryGetValue("_MainTex", out Texture v) ? v : null; set => SetTexture("_MainTex", value); }

        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out float v) ? v : 0;
        public void SetTexture(string name, Texture value) => textures[name] = value;
        public void SetColor(string name, Color value) => colors[name] = value;
        public Color GetColor(string name) => colors.TryGetValue(name, out Color v) ? v : Color.white;
    }

    public class TextMesh : Component {
        public string text = "";
        public Color color = Color.white;
    }

    public class Light : Behaviour {
        public float intensity = 1;
        public Color color = Color.white;
    }

    public static class RenderSettings {
        public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f);
    }

    public class ParticleEmitter : Component {
        public bool emit = true;
        public float minEmission = 50, maxEmission = 50, minSize = 0.1f, maxSize = 0.1f;
        public Vector3 worldVelocity;
    }

    public static class Gizmos {
        public static Color color = Color.white;
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }
}
