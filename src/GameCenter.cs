/*
 * Connects achievements and a leaderboard to Game Center through Unity's social API. Init
 * authenticates the local user, and on success collects the local achievements by id, loads remote
 * progress, reports local progress, posts the score and loads scores. Loaded scores start a
 * user-name lookup, which fills users and sets loaded in its callback. The raw scores go to
 * worldScores.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;

public class GameCenter : GameServices {
    readonly IAchievement[] globalAchivements;
    ISocialPlatform platform;

    public override void Init() {
        platform = new GameCenterPlatform();
        Social.localUser.Authenticate(OnAuthenticated);
        // Everything after sign-in runs only in this callback and only when authentication
        // succeeds.
        platform.Authenticate(Social.localUser, success => {
            if (success) {
                GetAchievements();
                ReportAchivements();
                PostScore();
                GetScores();
            }
        });
    }

    public override void ShowLeaderboard() {
        platform.ShowLeaderboardUI();
    }

    void GetAchievements() {
        var go = GameObject.FindGameObjectWithTag("Achivement");
        if (go) {
            var achivements = go.GetComponents<Achivement>();
            foreach (var item in achivements) {
                // Achievements are keyed by id; for a duplicate id the first one found is kept.
                if (!localAchivements.ContainsKey(item.id)) {
                    localAchivements.Add(item.id, item);
                }
            }
            Social.LoadAchievements(OnLoadAchivements);
        }
    }

    void OnAuthenticated(bool status) {
        Debug.Log(Social.localUser.userName + " authenticated!");
    }

    void OnLoadAchivements(IAchievement[] achivements) {
        foreach (var a in achivements) {
            // Progress never goes down: remote percent is scaled to 0–1 and the larger of it and
            // the local value is kept, so 40% remote against local 0.6 stays 0.6. Every id the
            // service returns must be present in localAchivements, because the indexer is used
            // without a check.
            localAchivements[a.id].progress = Mathf.Max((float)a.percentCompleted / 100f, localAchivements[a.id].progress);
        }
        achivements = globalAchivements;
    }

    public void GetScores() {
        if (platform != null) {
            var lb = platform.CreateLeaderboard();
            lb.id = leaderBoardID;
            lb.LoadScores(load => {
                OnScoresLoad(lb.scores);
            });
        }
    }

    void OnScoresLoad(IScore[] scores) {
        // loaded is cleared here and set again only by the name lookup, which runs only when at
        // least one score arrived.
        loaded = false;
        if (scores.Length > 0) {
            var leaderboard = "Leaderboard:\n";
            var userIds = new List<string>();
            foreach (var item in scores) {
                userIds.Add(item.userID);
                leaderboard += "\t" +
                     item.userID + " " +
                     item.formattedValue + " " +
                     item.date + "\n";
            }
            GetUserNames(userIds.ToArray());
        }
        else {
            Debug.Log("No scores loaded");
        }
        if (worldScores) {
            StartCoroutine(worldScores.SetLeaders(this, scores));
        }
    }

    public string[] GetUserNames(string[] userID) {
        // The array is returned at once, and its entries are filled in when the platform's
        // LoadUsers callback runs.
        var userNames = new string[userID.Length];
        if (platform != null) {
            platform.LoadUsers(userID, users => {
                Debug.Log(users.Length);
                for (var i = 0; i < users.Length; i++) {
                    userNames[i] = users[i].userName;
                }
                // The names reach the users list only once they have arrived.
                this.users.AddRange(userNames);
                loaded = true;
            });
        }
        return userNames;
    }

    public string GetUserName(string userID) {
        Debug.Log("Getting User With id: " + userID);
        var ids = new[] { userID };
        // The method returns whatever userName holds when the return is reached, which is "none"
        // unless the callback has already run.
        var userName = "none";
        lock (userName) {
            if (platform != null) {
                platform.LoadUsers(ids, users => {
                    Debug.Log(users[0].userName);
                    userName = users[0].userName;
                });
            }
            Debug.Log("Getted name: " + userName);
            return userName;
        }
    }

    public void PostScore() {
        if (platform != null) {
            platform.ReportScore(Stats.score, leaderBoardID, succees => {
                Debug.Log(succees ? "Reported score successfully" : "Failed to report score");
            });
        }
    }

    public void ReportAchivements() {
        foreach (var a in localAchivements.Values) {
            // ReportProgress takes a percentage, so progress 0.5 is sent as 50.
            Social.ReportProgress(a.id, a.progress * 100f, null);
        }
    }
}
