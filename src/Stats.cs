/*
 * Tracks scores and aircraft counts in two layers: public static counters for the game in
 * progress, and private lifetime totals and records mirrored in PlayerPrefs. Start seeds any
 * missing keys with zero and loads the lifetime values; SaveStats folds the current counters into
 * them and writes each changed value back; Reset clears only the current counters. The lifetime
 * values live in static fields, so SaveStats must run after Start has loaded them, or it would
 * overwrite the stored totals with this game's numbers alone.
 */
using UnityEngine;

public class Stats : MonoBehaviour
{
	/// <summary>
	/// Per-game counters; aircraftLanded is reset but never added to any saved total.
	/// </summary>
	public static int score = 0;

	public static int aircraftLanded = 0;

	public static int aircraftSentOff = 0;

	public static int maxAircraftLanded = 0;

	public static int aircraftServiced = 0;

	public static int aircraftDeiced = 0;

	public static int gameLength = 0;

	private static int _gamesCount;

	private static int _highScore;

	private static int _recentScore;

	private static int _averageScore;

	private static int _totalAircraftSentOff;

	private static int _totalAircraftServiced;

	private static int _totalAircraftDeiced;

	private static int _mostAircraft;

	private static int _longestGame;

	public static int gamesCount
	{
		get
		{
			return _gamesCount;
		}
	}

	public static int highScore
	{
		get
		{
			return _highScore;
		}
	}

	public static int recentScore
	{
		get
		{
			return _recentScore;
		}
	}

	public static int averageScore
	{
		get
		{
			return _averageScore;
		}
	}

	public static int totalAircraftSentOff
	{
		get
		{
			return _totalAircraftSentOff;
		}
	}

	public static int totalAircraftServiced
	{
		get
		{
			return _totalAircraftServiced;
		}
	}

	public static int totalAircraftDeiced
	{
		get
		{
			return _totalAircraftDeiced;
		}
	}

	public static int mostAircraft
	{
		get
		{
			return _mostAircraft;
		}
	}

	public static int longestGame
	{
		get
		{
			return _longestGame;
		}
	}

	private void Start()
	{
		if (!PlayerPrefs.HasKey("GamesCount"))
		{
			PlayerPrefs.SetInt("GamesCount", 0);
		}
		if (!PlayerPrefs.HasKey("HighScore"))
		{
			PlayerPrefs.SetInt("HighScore", 0);
		}
		if (!PlayerPrefs.HasKey("RecentScore"))
		{
			PlayerPrefs.SetInt("RecentScore", 0);
		}
		if (!PlayerPrefs.HasKey("AverageScore"))
		{
			PlayerPrefs.SetInt("AverageScore", 0);
		}
		if (!PlayerPrefs.HasKey("AircraftSentOff"))
		{
			PlayerPrefs.SetInt("AircraftSentOff", 0);
		}
		if (!PlayerPrefs.HasKey("AircraftServiced"))
		{
			PlayerPrefs.SetInt("AircraftServiced", 0);
		}
		if (!PlayerPrefs.HasKey("AircraftDeiced"))
		{
			PlayerPrefs.SetInt("AircraftDeiced", 0);
		}
		if (!PlayerPrefs.HasKey("MostAircraft"))
		{
			PlayerPrefs.SetInt("MostAircraft", 0);
		}
		if (!PlayerPrefs.HasKey("LongestGame"))
		{
			PlayerPrefs.SetInt("LongestGame", 0);
		}
		ReadValues();
	}

	public static void SaveStats()
	{
		// The count is raised first, so the average below never divides by zero.
		_gamesCount++;
		WriteValue("GamesCount", _gamesCount);
		// A tie with the stored high score writes nothing; the same holds for most aircraft and
		// longest game.
		if (score > highScore)
		{
			_highScore = score;
			WriteValue("HighScore", _highScore);
		}
		_recentScore = score;
		WriteValue("RecentScore", _recentScore);
		// Running mean in integer arithmetic, so each game truncates: a previous average of 10
		// over one game and a score of 15 gives (15 + 10 * 1) / 2 = 12, not 12.5.
		_averageScore = (score + _averageScore * (_gamesCount - 1)) / _gamesCount;
		WriteValue("AverageScore", _averageScore);
		_totalAircraftSentOff += aircraftSentOff;
		WriteValue("AircraftSentOff", _totalAircraftSentOff);
		_totalAircraftServiced += aircraftServiced;
		WriteValue("AircraftServiced", _totalAircraftServiced);
		_totalAircraftDeiced += aircraftDeiced;
		WriteValue("AircraftDeiced", _totalAircraftDeiced);
		if (maxAircraftLanded > mostAircraft)
		{
			_mostAircraft = maxAircraftLanded;
			WriteValue("MostAircraft", _mostAircraft);
		}
		if (gameLength > _longestGame)
		{
			_longestGame = gameLength;
			WriteValue("LongestGame", _longestGame);
		}
	}

	/// <summary>
	/// Leaves lifetime values and PlayerPrefs untouched; calling it before SaveStats would record
	/// an empty game.
	/// </summary>
	public static void Reset()
	{
		score = 0;
		aircraftLanded = 0;
		aircraftSentOff = 0;
		maxAircraftLanded = 0;
		aircraftServiced = 0;
		aircraftDeiced = 0;
		gameLength = 0;
	}

	private static void ReadValues()
	{
		_gamesCount = PlayerPrefs.GetInt("GamesCount");
		_highScore = PlayerPrefs.GetInt("HighScore");
		_recentScore = PlayerPrefs.GetInt("RecentScore");
		_averageScore = PlayerPrefs.GetInt("AverageScore");
		_totalAircraftSentOff = PlayerPrefs.GetInt("AircraftSentOff");
		_totalAircraftServiced = PlayerPrefs.GetInt("AircraftServiced");
		_totalAircraftDeiced = PlayerPrefs.GetInt("AircraftDeiced");
		_mostAircraft = PlayerPrefs.GetInt("MostAircraft");
		_longestGame = PlayerPrefs.GetInt("LongestGame");
	}

	private static void WriteValue(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
	}
}
