// Stand-in for the Google Play games plugin: the static events that PlayGameServices raises.
using System;
using System.Collections.Generic;

public static class GPGManager {
    public static event Action<string> authenticationSucceededEvent;
    /// <summary>
    /// No method in this stub ever raises this event, because sign-in here always succeeds.
    /// </summary>
    public static event Action<string> authenticationFailedEvent;
    public static event Action<string> reloadDataForKeySucceededEvent;
    public static event Action<string> reloadDataForKeyFailedEvent;
    public static event Action<string, Dictionary<string, object>> submitScoreSucceededEvent;
    public static event Action<string, string> submitScoreFailedEvent;
    public static event Action<List<GPGScore>> loadScoresSucceededEvent;
    public static event Action<string, string> loadScoresFailedEvent;

    internal static void Authenticated(string playerId) => authenticationSucceededEvent?.Invoke(playerId);
    internal static void Reloaded(string key) => reloadDataForKeySucceededEvent?.Invoke(key);
    internal static void ReloadFailed(string error) => reloadDataForKeyFailedEvent?.Invoke(error);
    internal static void ScoreSubmitted(string board, Dictionary<string, object> report) => submitScoreSucceededEvent?.Invoke(board, report);
    internal static void SubmitFailed(string board, string error) => submitScoreFailedEvent?.Invoke(board, error);
    internal static void ScoresLoaded(List<GPGScore> scores) => loadScoresSucceededEvent?.Invoke(scores);
    internal static void LoadFailed(string board, string error) => loadScoresFailedEvent?.Invoke(board, error);

    internal static void ResetEvents() {
        authenticationSucceededEvent = null;
        authenticationFailedEvent = null;
        reloadDataForKeySucceededEvent = null;
        reloadDataForKeyFailedEvent = null;
        submitScoreSucceededEvent = null;
        submitScoreFailedEvent = null;
        loadScoresSucceededEvent = null;
        loadScoresFailedEvent = null;
    }
}
