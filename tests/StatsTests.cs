using System.IO;
using UnityEngine;
using Xunit;

public class StatsTests
{
	[Fact]
	public void SaveStatsKeepsTheRunningAverageAndTheHighScore()
	{
		Host.Reset();
		Host.PlayerPrefsPath = Path.GetTempFileName();
		PlayerPrefs.SetInt("GamesCount", 2);
		PlayerPrefs.SetInt("AverageScore", 10);
		PlayerPrefs.SetInt("HighScore", 20);
		Host.RegisterScene("stats", () => new GameObject("Stats").AddComponent<Stats>());
		Host.LoadScene("stats");
		Host.Step();

		Stats.Reset();
		Stats.score = 15;
		Stats.SaveStats();

		Assert.Equal(3, PlayerPrefs.GetInt("GamesCount"));
		Assert.Equal(11, PlayerPrefs.GetInt("AverageScore"));
		Assert.Equal(20, Stats.highScore);
		Stats.score = 21;
		Stats.SaveStats();
		Assert.Equal(21, PlayerPrefs.GetInt("HighScore"));
	}
}
