namespace renmeTec {
    /// <summary>
    /// Game time; nothing pauses it apart from the engine's own time scale.
    /// </summary>
    public static class GameTime {
        public static float deltaTime {
            get { return UnityEngine.Time.deltaTime; }
        }
    }
}
