/*
 * Connects the game to Game Center on iPhone builds. It signs in the user, merges server and local
 * achievement progress, and reports achievements and the score. It also loads leaderboard user
 * names. On other platforms the component disables itself, and its button opens the in-game high
 * score screen.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms.GameCenter;
using UnityEngine.SocialPlatforms;

public class GameCenterController : MonoBehaviour {

    ISocialPlatform platform;
    public string leaderbordID = "GlobalLB";
    public UIButton gcButton;
    public UIStatesController uiCtrl;

    readonly Dictionary<string, Achivement> localAchivements = new Dictionary<string, Achivement>();
    readonly IAchievement[] globalAchivements = null;
    public HighScoresPartsController hsParts;
    public WorldScores worldScores;
    public string[] users = null;
	public bool loaded;
	
    void Awake() {
		if(Application.platform == RuntimePlatform.IPhonePlayer) {
			// Only iPhone players get a platform. Everywhere else platform stays null, and every
			// method that needs it does nothing.
			platform = new GameCenterPlatform();
		}
	
        if(platform == null) {
            // Disabling does not stop this method, so the button handler below is still attached.
            enabled = false;
        } else {
		    Social.localUser.Authenticate(OnAuthenticated);

            // Should be same as upper line, but anyway
            platform.Authenticate(Social.localUser, (bool success) => {
                // Order matters: local achievements must be gathered before ReportAchivements,
                // which only walks localAchivements.
                if (success) { 
                    GetAchivements();
                    ReportAchivements();
                    PostScore();
                    GetScores ();  
                }
            });
        }
		
        gcButton.onClicked += OnPressed;
    }

    /// <summary>
    /// With Game Center this shows the native leaderboard. Otherwise it switches the high score
    /// panel to its achievements part before showing the "HighScores" state.
    /// </summary>
    void OnPressed(object sender) {
        if (platform != null) {
            platform.ShowLeaderboardUI();
        } else {
            // Global pressed
            if (!(hsParts.achivements.gameObject.active)) {
                hsParts.achivements.gameObject.SetActive(true);
                hsParts.local.gameObject.SetActive(false);
                hsParts.UpdateButtonState();
            }
            uiCtrl.Show("HighScores");
        }
    }

    void OnAuthenticated(bool status) {
        Debug.Log(Social.localUser.userName + " authenticated!");
        
    }

    public void GetScores() {
        if(platform != null) {
            ILeaderboard lb = platform.CreateLeaderboard();
            lb.id = leaderbordID;
            lb.LoadScores(load => {
                OnScoresLoad(lb.scores);
            });
        }
    }

    void OnScoresLoad(IScore[] scores) {
        // loaded drops to false here and only becomes true once GetUserNames' LoadUsers callback
        // has run.
        loaded = false;
        if(scores.Length > 0) {
            string leaderboard = "Leaderboard:\n";

		
            List<string> userIds = new List<string>();
            foreach (IScore score in scores) {
                userIds.Add(score.userID);
                leaderboard += "\t" + score.userID + " " + score.formattedValue + " " + score.date + "\n";
            }
		
		
            users = GetUserNames(userIds.ToArray());
        } else
            Debug.Log("No scores loaded");
    }

    /// <summary>
    /// The returned array has one slot per id. The slots are filled later by the callback, so its
    /// entries are only meaningful once loaded is true. Without a platform they stay null.
    /// </summary>
    public string[] GetUserNames(string[] userID) {
        string[] names = new string[userID.Length];
        if (platform != null) {
            platform.LoadUsers(userID, (users) => {
                Debug.Log(users.Length);
                for(int i = 0; i < users.Length; i++) {
                    names[i] = users[i].userName;
                }
                loaded = true;
            });
        }
            
        return names;
    }

    public string GetUserName(string userID) {
        Debug.Log("Getting User With id: " + userID);
        string[] ids = {userID};

        string name = "none";

        lock (name) {

            if (platform != null)
                platform.LoadUsers(ids, (users) => {
                    Debug.Log(users[0].userName);
                    name = users[0].userName;
                });
		
            Debug.Log("Getted name: " + name);

            return name;
        }
    }

    void OnLoadUsers(IUserProfile[] user) {

    }

    public void PostScore() {
        if(platform != null) {
            platform.ReportScore(Stats.score, leaderbordID, succees => {
                Debug.Log(succees ? "Reported score successfully" : "Failed to report score");
            });
        }
    }

    public void GetAchivements() {

        // Only the first object with the tag is read. Every Achivement component on it is indexed
        // by id, and repeated ids keep the first.
        GameObject go = GameObject.FindGameObjectWithTag("Achivement");
        if (go) {
            Achivement[] achs = go.GetComponents<Achivement>();
            foreach (Achivement a in achs) {
                if (!localAchivements.ContainsKey(a.id)) {
                    localAchivements.Add(a.id, a);
                }
            }
		
            Social.LoadAchievements(OnLoadAchivements);
        }
    }

    void OnLoadAchivements(IAchievement[] achivements) {
        foreach (IAchievement a in achivements) {
            // The server reports 0–100, so 50 becomes 0.5. The larger value wins: server 50 and
            // local 0.8 leave 0.8, so local progress never moves backwards.
            localAchivements[a.id].progress = Mathf.Max((float) a.percentCompleted / 100, localAchivements[a.id].progress);
        }
    }

    public void ReportAchivements() {
        foreach (Achivement a in localAchivements.Values) {
            // Progress is converted back to percent, so 0.25 is reported as 25.
            Social.ReportProgress(a.id, a.progress * 100, null);
        }
    }


}
