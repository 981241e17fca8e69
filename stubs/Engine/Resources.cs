// Stand-in for the Unity engine: Resources, the assets the host registered by path.
namespace UnityEngine {
    public static class Resources {
        public static Object Load(string path) => Host.LoadResource(path);
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { isDone = true };
    }
}
