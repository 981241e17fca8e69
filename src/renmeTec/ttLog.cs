/*
 * Logging wrappers over Unity's Debug; the Conditional attribute removes every call unless the
 * LOG_ENABLED symbol is defined when compiling.
 */
namespace renmeTec {
    internal static class ttLog {
        [System.Diagnostics.Conditional("LOG_ENABLED")]
        public static void Log(string s) {
            UnityEngine.Debug.Log(s);
        }

        [System.Diagnostics.Conditional("LOG_ENABLED")]
        public static void LogWarning(string s) {
            UnityEngine.Debug.LogWarning(s);
        }

        [System.Diagnostics.Conditional("LOG_ENABLED")]
        public static void LogError(string s) {
            UnityEngine.Debug.LogError(s);
        }
    }
}
