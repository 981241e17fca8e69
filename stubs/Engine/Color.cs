// Stand-in for the Unity engine: Color (RGBA floats 0..1) with the named colours and grayscale.
namespace UnityEngine {
    public struct Color {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public Color(float r, float g, float b) : this(r, g, b, 1) { }

        public static Color red => new Color(1, 0, 0);
        public static Color blue => new Color(0, 0, 1);
        public static Color white => new Color(1, 1, 1);

        public float grayscale => 0.299f * r + 0.587f * g + 0.114f * b;
    }
}
