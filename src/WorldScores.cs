/*
 * Fills the leaderboard panel with up to seven rows from either a GameCenter or an AndroidGPGS
 * source. Each coroutine first yields one frame at a time until the source reports loaded, then
 * writes names from the source's users list and scores capped at 99999.
 */
using UnityEngine;
using System.Collections;

public class WorldScores : MonoBehaviour 
{
    public UITextRenderer[] leadersLables;
    string[] leaders = new string[8];
    public TextHelper[] records;

    public IEnumerator SetLeaders(GameCenter gameCenter, UnityEngine.SocialPlatforms.IScore[] scores)
    {
        // Rows are capped at seven, so 10 scores fill seven rows and 3 scores fill three. The loop
        // also stops at the label count, and records needs an entry for every row filled.
        int array_len = scores.Length < 7 ? scores.Length : 7, i = 0;
        leaders = new string[array_len];
        string[] names = new string[7];
        // CHECK FOR GC LOAD
        while (!gameCenter.loaded)
        {
            yield return 0;
        }
        while (i < leadersLables.Length && i < leaders.Length)
        {
            names[i] = gameCenter.GetUserName(scores[i].userID);
            // The name comes from gameCenter.users[i] by index, so that list must be in the same
            // order as scores.
            leadersLables[i].text = gameCenter.users[i];
            leadersLables[i].Render();
            SetValue(records[i], (int)scores[i].value);
            i++;
        }
        yield return 0;
    }


    public IEnumerator SetLeaders(AndroidGPGS androidGPGS, LeaderboardPlayer[] players)
    {
		leaders = new string[players.Length < 7 ? players.Length : 7];
				
		while (!androidGPGS.loaded)
        {
            yield return 0;
        }
        for (int i = 0; i < leadersLables.Length && i < leaders.Length; i++)
        {
            // As with GameCenter, names are taken by index from androidGPGS.users, which must
            // match the order of players.
            leadersLables[i].text = androidGPGS.users[i];
            leadersLables[i].Render();
            SetValue(records[i], (int)players[i].score);
        }
        yield return 0;
    }

    private void SetValue(TextHelper text, int val)
    {
        if (val > 99999)
        {
            val = 99999;
        }
        text.text = val.ToString();
        text.ApplyHelper();
    }
}
