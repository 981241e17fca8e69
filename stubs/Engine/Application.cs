// Stand-in for the Unity engine: Application (level loads through Host, platform and language set by the host, OpenURL printed).
using System;

namespace UnityEngine {
    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, IPhonePlayer, Android }

    public enum SystemLanguage { English, Russian }

    public static class Application {
        public static RuntimePlatform platform = RuntimePlatform.WindowsPlayer;
        public static SystemLanguage systemLanguage = SystemLanguage.English;

        public static void LoadLevel(string name) => Host.QueueLoad(name, false);
        public static AsyncOperation LoadLevelAsync(string name) => Host.QueueLoad(name, false);
        public static AsyncOperation LoadLevelAdditiveAsync(string name) => Host.QueueLoad(name, true);
        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
    }
}
