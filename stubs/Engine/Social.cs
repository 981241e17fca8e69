// Stand-in for the Unity engine: Social and GameCenterPlatform over one in-memory local platform (one local player).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine {
    public static class Social {
        internal static readonly Dictionary<string, double> achievements = new Dictionary<string, double>();
        internal static readonly Dictionary<string, List<IScore>> boards = new Dictionary<string, List<IScore>>();
        static LocalUser user = new LocalUser();

        public static ILocalUser localUser => user;

        public static void LoadAchievements(Action<IAchievement[]> callback) {
            callback(user.authenticated ? achievements.Select(a => (IAchievement)new Achievement { id = a.Key, percentCompleted = a.Value }).ToArray() : new IAchievement[0]);
        }

        // Like Game Center, a lower report never takes progress back.
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) {
            if (user.authenticated)
                achievements[achievementID] = achievements.TryGetValue(achievementID, out var old) ? Math.Max(old, progress) : progress;
            callback?.Invoke(user.authenticated);
        }

        internal static void ResetState() {
            achievements.Clear();
            boards.Clear();
            user = new LocalUser();
        }
    }
}

namespace UnityEngine.SocialPlatforms {
    public interface IUserProfile {
        string id { get; }
        string userName { get; }
    }

    public interface ILocalUser : IUserProfile {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface IAchievement {
        string id { get; set; }
        double percentCompleted { get; set; }
    }

    public interface IScore {
        string userID { get; }
        long value { get; }
        string formattedValue { get; }
        DateTime date { get; }
    }

    public interface ILeaderboard {
        string id { get; set; }
        IScore[] scores { get; }
        void LoadScores(Action<bool> callback);
    }

    public interface ISocialPlatform {
        void Authenticate(ILocalUser user, Action<bool> callback);
        void ReportScore(long score, string board, Action<bool> callback);
        void LoadScores(string board, Action<IScore[]> callback);
        ILeaderboard CreateLeaderboard();
        void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback);
        void ShowLeaderboardUI();
    }

    class LocalUser : ILocalUser {
        public string id => "local";
        public string userName => "Local player";
        public bool authenticated { get; private set; }
        public void Authenticate(Action<bool> callback) {
            authenticated = true;
            // Sign-in here always succeeds at once without asking the player, whereas Game Center
            // sign-in can fail.
            callback?.Invoke(true);
        }
    }

    class Achievement : IAchievement {
        public string id { get; set; }
        public double percentCompleted { get; set; }
    }

    class Score : IScore {
        public string userID { get; set; }
        public long value { get; set; }
        /// <summary>
        /// This is just the number as text, whereas Game Center formats a score by its
        /// leaderboard's own format.
        /// </summary>
        public string formattedValue => value.ToString();
        public DateTime date { get; set; }
    }

    class Leaderboard : ILeaderboard {
        public ISocialPlatform platform;
        public string id { get; set; }
        public IScore[] scores { get; private set; } = new IScore[0];
        public void LoadScores(Action<bool> callback) {
            platform.LoadScores(id, s => scores = s);
            callback?.Invoke(Social.localUser.authenticated);
        }
    }
}

namespace UnityEngine.SocialPlatforms.GameCenter {
    public class GameCenterPlatform : ISocialPlatform {
        public void Authenticate(ILocalUser user, Action<bool> callback) => user.Authenticate(callback);

        public void ReportScore(long score, string board, Action<bool> callback) {
            var user = Social.localUser;
            if (user.authenticated) {
                // One score a player, their best.
                if (!Social.boards.TryGetValue(board, out var list)) Social.boards[board] = list = new List<IScore>();
                var kept = list.FirstOrDefault(s => s.userID == user.id);
                if (kept == null || kept.value < score) {
                    list.Remove(kept);
                    list.Add(new Score { userID = user.id, value = score, date = DateTime.Now });
                }
            }
            callback?.Invoke(user.authenticated);
        }

        public void LoadScores(string board, Action<IScore[]> callback) {
            callback(Social.localUser.authenticated && Social.boards.TryGetValue(board, out var list) ? list.OrderByDescending(s => s.value).ToArray() : new IScore[0]);
        }

        public ILeaderboard CreateLeaderboard() => new Leaderboard { platform = this };

        public void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback) {
            var user = Social.localUser;
            callback(userIDs.Where(id => user.authenticated && id == user.id).Select(id => (IUserProfile)user).ToArray());
        }

        /// <summary>
        /// This writes the boards to the log instead of opening Game Center's leaderboard view, and
        /// puts the local player's name on every line.
        /// </summary>
        public void ShowLeaderboardUI() {
            if (Social.boards.Count == 0) Debug.Log("Leaderboard: no scores");
            foreach (var board in Social.boards.Keys) {
                var s = "Leaderboard " + board + ":";
                LoadScores(board, scores => {
                    for (var i = 0; i < scores.Length; i++) s += "\n" + (i + 1) + ". " + Social.localUser.userName + " " + scores[i].formattedValue;
                });
                Debug.Log(s);
            }
        }
    }
}
