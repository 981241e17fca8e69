/*
 * Base for platform game services. Subclasses implement Init and ShowLeaderboard and share the
 * local achievement map, leaderboard id, loaded flag, user names and score view.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class GameServices : MonoBehaviour {
    protected Dictionary<string, Achivement> localAchivements = new Dictionary<string, Achivement>();
    public string leaderBoardID;
    public bool loaded;
    public List<string> users;
    public WorldScores worldScores;

    public abstract void ShowLeaderboard();

    public abstract void Init();
}
