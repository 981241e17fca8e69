/*
 * Connects achievements and a leaderboard to the Android play games service through events. Init
 * authenticates and, if already signed in, reloads achievement and leaderboard data. Each reload
 * success is dispatched by key: achievement metadata runs SyncAchievements, and leaderboard
 * metadata submits the score. A successful submit loads the all-time scores. The loaded scores
 * fill users, are passed to worldScores as LeaderboardPlayer entries, and set loaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AndroidGPGS : GameServices {
    public override void Init() {
        PlayGameServices.enableDebugLog(true);
        PlayGameServices.authenticate();
        if (PlayGameServices.isSignedIn()) {
            PlayGameServices.reloadAchievementAndLeaderboardData();
        }
    }

    public override void ShowLeaderboard() {
        PlayGameServices.showLeaderboard(leaderBoardID, GPGLeaderboardTimeScope.AllTime);
    }

    /// <summary>
    /// The handlers are attached only while the component is enabled; OnDisable removes the same
    /// set.
    /// </summary>
    void OnEnable() {
        GPGManager.authenticationSucceededEvent += authenticationSucceededEvent;
        GPGManager.authenticationFailedEvent += authenticationFailedEvent;
        GPGManager.reloadDataForKeyFailedEvent += reloadDataForKeyFailedEvent;
        GPGManager.reloadDataForKeySucceededEvent += reloadDataForKeySucceededEvent;
        GPGManager.submitScoreFailedEvent += submitScoreFailedEvent;
        GPGManager.submitScoreSucceededEvent += submitScoreSucceededEvent;
        GPGManager.loadScoresFailedEvent += loadScoresFailedEvent;
        GPGManager.loadScoresSucceededEvent += loadScoresSucceededEvent;
    }

    void OnDisable() {
        GPGManager.authenticationSucceededEvent -= authenticationSucceededEvent;
        GPGManager.authenticationFailedEvent -= authenticationFailedEvent;
        GPGManager.reloadDataForKeyFailedEvent -= reloadDataForKeyFailedEvent;
        GPGManager.reloadDataForKeySucceededEvent -= reloadDataForKeySucceededEvent;
        GPGManager.submitScoreFailedEvent -= submitScoreFailedEvent;
        GPGManager.submitScoreSucceededEvent -= submitScoreSucceededEvent;
        GPGManager.loadScoresFailedEvent -= loadScoresFailedEvent;
        GPGManager.loadScoresSucceededEvent -= loadScoresSucceededEvent;
    }

    void SyncAchievements() {
        Debug.Log("AndroidGPGS -> SyncAchievements");
        // The map is rebuilt from scratch, keyed by androidID; when two achievements share an
        // androidID, the first one found wins.
        localAchivements.Clear();

        // Find local achivements.
        var go = GameObject.FindGameObjectWithTag("Achivement");
        if (go) {
            var achivements = go.GetComponents<Achivement>();
            foreach (var item in achivements) {
                if (!localAchivements.ContainsKey(item.androidID)) {
                    localAchivements.Add(item.androidID, item);
                }
            }
        }

        // Sync local and global achivements.
        var allMetadata = PlayGameServices.getAllAchievementMetadata();

        foreach (var item in allMetadata) {
            // Stepped achievements get a fractional progress, for example 3 of 10 steps gives 0.3.
            // Other achievements count as 0 when lastUpdatedTimestamp is -1 and as 1 otherwise.
            var hasSteps = item.numberOfSteps > 0;
            double progress = 0;
            if (hasSteps) {
                progress = (double)item.completedSteps / item.numberOfSteps;
            } else {
                progress = item.lastUpdatedTimestamp == -1 ? 0 : 1;
            }
            Achivement ach;
            // Metadata with no matching local achievement is skipped.
            if (localAchivements.TryGetValue(item.achievementId, out ach)) {
                // Remote progress is higher, take it over locally.
                if (progress > ach.progress) {
                    ach.progress = (float)progress;
                }
                // Local progress is higher, push it to the service.
                else if ((float)progress < ach.progress) {
                    if (hasSteps) {
                        // The local lead is converted to whole steps: local 0.8 against remote 0.3
                        // on 10 steps increments by 5.
                        var add = Mathf.RoundToInt((ach.progress - (float)progress) * item.numberOfSteps);
                        PlayGameServices.incrementAchievement(item.achievementId, add);
                    }
                    else if (ach.complete) {
                        PlayGameServices.unlockAchievement(item.achievementId, true);
                    }
                }
            }
        }
    }

    public void PostScore() {
        PlayGameServices.submitScore(leaderBoardID, Stats.score);
    }

    public void GetScores() {
        PlayGameServices.loadScoresForLeaderboard(leaderBoardID, GPGLeaderboardTimeScope.AllTime, false, false);
    }

    void authenticationSucceededEvent(string param) {
    }

    void authenticationFailedEvent(string error) {
    }

    void reloadDataForKeySucceededEvent(string param) {
        // Both keys are checked separately, so each reload notification triggers at most its own
        // follow-up.
        if (param.Equals("GPGModelAllAchievementMetadataKey")) {
            SyncAchievements();
        }
        if (param.Equals("GPGModelAllLeaderboardMetadataKey")) {
            PostScore();
        }
    }

    void reloadDataForKeyFailedEvent(string error) {
    }

    void submitScoreSucceededEvent(string leaderboardId, Dictionary<string, object> scoreReport) {
        GetScores();
    }

    void submitScoreFailedEvent(string leaderboardId, string error) {

    }

    void loadScoresSucceededEvent(List<GPGScore> scores) {
        // users and the players passed to worldScores are built from the same scores in the same
        // order.
        users.Clear();
        var players = new List<LeaderboardPlayer>();
        foreach (var item in scores) {
            users.Add(item.displayName);
            players.Add(new LeaderboardPlayer(item.playerId, item.displayName, (long)item.value));
        }
        // loaded is set only after users has been refilled.
        loaded = true;
        if (worldScores) {
            StartCoroutine(worldScores.SetLeaders(this, players.ToArray()));
        }
    }

    void loadScoresFailedEvent(string leaderboardId, string error) {
    }
}
