// Stand-in for the Unity engine: Time, advanced by the host one frame at a time (scaled and unscaled).
namespace UnityEngine {
    public static class Time {
        internal static double now, unscaledNow, fixedNow, levelStart;
        internal static bool inFixed;
        static float frameDelta;

        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        public static int frameCount { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float deltaTime => inFixed ? fixedDeltaTime : frameDelta;
        public static float time => (float)now;
        public static float timeSinceLevelLoad => (float)(now - levelStart);

        internal static void Advance(float frameTime) {
            frameCount++;
            unscaledDeltaTime = frameTime;
            // There is no cap by maximumDeltaTime here, unlike Unity, so a long host frame passes
            // into deltaTime whole.
            frameDelta = frameTime * timeScale;
            now += frameDelta;
            unscaledNow += frameTime;
        }

        internal static void Reset() {
            now = unscaledNow = fixedNow = levelStart = 0;
            frameDelta = unscaledDeltaTime = 0;
            frameCount = 0;
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
            inFixed = false;
        }
    }
}
