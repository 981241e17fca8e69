// Stand-in for the Google Play games plugin: an in-memory sign-in service with one local player, achievements and best scores.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public enum GPGLeaderboardTimeScope { AllTime }

public class GPGAchievementMetadata {
    public string achievementId;
    public float numberOfSteps;
    public float completedSteps;
    public long lastUpdatedTimestamp = -1;
}

public class GPGScore {
    public string playerId;
    public string displayName;
    public long value;
}

public static class PlayGameServices {
    const string PlayerId = "local", PlayerName = "Local player", NotSignedIn = "not signed in";
    static bool debug, signedIn;
    static readonly List<GPGAchievementMetadata> achievements = new List<GPGAchievementMetadata>();
    static readonly Dictionary<string, long> best = new Dictionary<string, long>();

    public static GPGAchievementMetadata AddAchievement(string achievementId, float numberOfSteps) {
        var a = new GPGAchievementMetadata { achievementId = achievementId, numberOfSteps = numberOfSteps };
        achievements.Add(a);
        return a;
    }

    public static void ResetState() {
        debug = signedIn = false;
        achievements.Clear();
        best.Clear();
        GPGManager.ResetEvents();
    }

    static void Log(string s) {
        if (debug) Debug.Log("PlayGameServices: " + s);
    }

    public static void enableDebugLog(bool enabled) => debug = enabled;

    public static void authenticate() {
        signedIn = true;
        Log(PlayerName + " signed in");
        // Sign-in succeeds at once, and the success event fires before authenticate returns. The
        // real plugin signs in through Google Play over the network and can fail.
        GPGManager.Authenticated(PlayerId);
    }

    public static bool isSignedIn() => signedIn;

    public static void reloadAchievementAndLeaderboardData() {
        Log("reload data");
        if (!signedIn) {
            GPGManager.ReloadFailed(NotSignedIn);
            return;
        }
        GPGManager.Reloaded("GPGModelAllAchievementMetadataKey");
        GPGManager.Reloaded("GPGModelAllLeaderboardMetadataKey");
    }

    public static List<GPGAchievementMetadata> getAllAchievementMetadata() => achievements.ToList();

    static GPGAchievementMetadata Find(string achievementId) => signedIn ? achievements.FirstOrDefault(m => m.achievementId == achievementId) : null;

    static void SetSteps(GPGAchievementMetadata a, float steps) {
        a.completedSteps = Math.Min(a.numberOfSteps, steps);
        a.lastUpdatedTimestamp = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        Log(a.achievementId + " at " + a.completedSteps + "/" + a.numberOfSteps);
    }

    public static void incrementAchievement(string achievementId, int numSteps) {
        var a = Find(achievementId);
        if (a != null && a.numberOfSteps > 0) SetSteps(a, a.completedSteps + numSteps);
    }

    public static void unlockAchievement(string achievementId, bool showsCompletionNotification) {
        var a = Find(achievementId);
        if (a == null) return;
        SetSteps(a, a.numberOfSteps);
        if (showsCompletionNotification) Debug.Log("Achievement unlocked: " + achievementId);
    }

    public static void submitScore(string leaderboardId, long score) {
        Log("submit " + score + " to " + leaderboardId);
        if (!signedIn) {
            GPGManager.SubmitFailed(leaderboardId, NotSignedIn);
            return;
        }
        var newBest = !best.TryGetValue(leaderboardId, out var old) || score > old;
        if (newBest) best[leaderboardId] = score;
        GPGManager.ScoreSubmitted(leaderboardId, new Dictionary<string, object> { { "score", score }, { "newBest", newBest } });
    }

    static List<GPGScore> Scores(string leaderboardId) =>
        best.TryGetValue(leaderboardId, out var v) ? new List<GPGScore> { new GPGScore { playerId = PlayerId, displayName = PlayerName, value = v } } : new List<GPGScore>();

    public static void loadScoresForLeaderboard(string leaderboardId, GPGLeaderboardTimeScope timeScope, bool isSocial, bool personalWindow) {
        Log("load scores of " + leaderboardId);
        if (!signedIn) GPGManager.LoadFailed(leaderboardId, NotSignedIn);
        else GPGManager.ScoresLoaded(Scores(leaderboardId));
    }

    /// <summary>
    /// This writes the local best to the log instead of opening Google Play's leaderboard screen,
    /// and it runs even when the player is not signed in.
    /// </summary>
    public static void showLeaderboard(string leaderboardId, GPGLeaderboardTimeScope timeScope) {
        var s = "Leaderboard " + leaderboardId + ":";
        var scores = Scores(leaderboardId);
        for (var i = 0; i < scores.Count; i++) s += "\n" + (i + 1) + ". " + scores[i].displayName + " " + scores[i].value;
        Debug.Log(s);
    }
}
