/// <summary>
/// Holds one leaderboard entry: player id, display name and score.
/// </summary>
public class LeaderboardPlayer {
    public string id;
    public string name;
    public long score;

    public LeaderboardPlayer(string id, string name, long score) {
        this.id = id;
        this.name = name;
        this.score = score;
    }
}
