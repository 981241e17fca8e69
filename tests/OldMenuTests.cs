/*
 * Drives the old Menu scene through the World, Host and Program helpers. Each test starts the
 * scene, clicks buttons and steps the host, then checks found objects, digit TextMesh text,
 * material names and PlayerPrefs. Game and Stats are static and shared between tests, so each test
 * sets the flags it needs first and resets them at the end.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The old-style Menu with its Button2 screens from Resources.</summary>
public class OldMenuTests
{
	static T Find<T>() where T : Object => (T)Object.FindObjectOfType(typeof(T));

	/// <summary>
	/// Joins the texts of the five objects name0 to name4, looked up with index 0; for example,
	/// five HighScore digits each showing "0" give "00000".
	/// </summary>
	static string Digits(string name) =>
		string.Concat(Enumerable.Range(0, 5).Select(i => Program.Find(name + i, 0).GetComponent<TextMesh>().text));

	/// <summary>
	/// Counts how many of the five digit objects use the material named "Green"; the assertions
	/// below show that these are the leading padding zeros.
	/// </summary>
	static int Green(string name) =>
		Enumerable.Range(0, 5).Count(i => Program.Find(name + i, 0).GetComponent<Renderer>().sharedMaterial.name == "Green");

	/// <summary>
	/// The host is stepped once after the click so the caller sees the result of the click.
	/// </summary>
	static void Open(string button)
	{
		World.Click(button);
		Host.Step();
	}

	[Fact]
	public void OldMenuOpensItsScreensAndStartsALevel()
	{
		// Both flags are cleared first, because a finished game shows the game-over screen and no
		// Director.
		Game.isPlaying = Game.finishedGame = false;
		World.Start("Menu");
		Assert.NotNull(GameObject.Find("Director"));
		Assert.NotNull(Program.Find("Main(Clone)", 0));
		World.Click("ContinueButton");
		Assert.NotNull(Find<Menu>());
		Open("HighScoresButton");
		Assert.Equal("00000", Digits("HighScore"));
		Open("SettingsButton");
		Assert.NotNull(Find<Settings>());
		Assert.Null(Find<HighScores>());
		Open("AboutButton");
		Assert.NotNull(Program.Find("About(Clone)", 0));
		Open("NewGameButton");
		Assert.Null(GameObject.Find("Navigator"));
		World.Click("NoviceLevelButton");
		Assert.Equal(Game.Level.easy, Game.gameLevel);
		Assert.True(Game.isPlaying);
		Assert.NotNull(Find<Game>());
		Assert.Null(Find<Menu>());
		// Resets the shared statics so that later tests start out not playing and on the hard
		// level.
		Game.isPlaying = false;
		Game.gameLevel = Game.Level.hard;
	}

	[Fact]
	public void GameOverAndHighScoresShowFiveDigitsPaddedGreen()
	{
		World.Start("Menu");
		// A score of 123456 does not fit in five digits, so it shows as "99999" with no green
		// digits, while PlayerPrefs keeps the full value. 42 shows as "00042", with its three
		// padding zeros green.
		Stats.score = 123456;
		Stats.aircraftSentOff = 42;
		Stats.maxAircraftLanded = 7;
		Stats.gameLength = 3700;
		Game.isPlaying = false;
		Game.finishedGame = true;
		// Reloading with finishedGame set brings up the game-over screen instead of the Director.
		Host.LoadScene("Menu");
		Host.Step();
		Assert.Null(GameObject.Find("Director"));
		Assert.Equal("99999", Digits("RecentScore"));
		Assert.Equal(0, Green("RecentScore"));
		Assert.Equal("00042", Digits("MostAircraft"));
		Assert.Equal(3, Green("MostAircraft"));
		Assert.Equal("01:40", Program.Find("GameLength", 0).GetComponent<TextMesh>().text);
		Assert.NotNull(GameObject.Find("WonTitle"));
		Assert.NotNull(GameObject.Find("HighScoreLabel"));
		Assert.Null(GameObject.Find("LostTitle"));
		Assert.Equal(123456, PlayerPrefs.GetInt("HighScore"));

		Open("HighScoresButton");
		Assert.Equal("99999", Digits("HighScore"));
		Assert.Equal("00007", Digits("MostAircraft"));
		// "00007" has four green padding zeros, and "00000" has all five green.
		Assert.Equal(4, Green("MostAircraft"));
		Assert.Equal("00000", Digits("AircraftDeiced"));
		Assert.Equal(5, Green("AircraftDeiced"));
		Assert.Equal("01:40", Program.Find("LongestGame", 0).GetComponent<TextMesh>().text);
		Game.finishedGame = false;
	}

	[Fact]
	public void SettingsKeepTogglesAndVolumeInPlayerPrefs()
	{
		Game.isPlaying = Game.finishedGame = false;
		World.Start("Menu");
		// These are the values a fresh start leaves in PlayerPrefs.
		Assert.Equal(1f, PlayerPrefs.GetFloat("Volume"));
		Assert.Equal("False", PlayerPrefs.GetString("AmbientNoise"));
		Open("SettingsButton");
		var settings = Find<Settings>();
		Assert.True(settings.musicButtonOn.onLook.activeSelf);
		Assert.False(settings.musicButtonOff.onLook.activeSelf);
		World.Click("MusicOff");
		World.Click("AmbientNoiseOn");
		Assert.Equal("False", PlayerPrefs.GetString("Music"));
		Assert.Equal("True", PlayerPrefs.GetString("AmbientNoise"));
		Assert.False(Find<Menu>().GetComponent<AudioSource>().enabled);

		// The track runs from x -3 to 3: its middle is volume 0.5, the meter's offset maps 0..1 to 0.5..1.
		var indicator = Program.Find("Indicator", 0);
		Program.Drag(indicator, Program.ScreenPoint(Program.Find("VolumeSlider", 0)) - Program.ScreenPoint(indicator));
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("Volume"), 3);
		Assert.Equal(0.5f, Find<Menu>().GetComponent<AudioSource>().volume, 3);
		Assert.Equal(0.75f, Program.Find("Meter", 0).GetComponent<Renderer>().sharedMaterial.mainTextureOffset.y, 3);

		// A volume of 0.25 maps to x = -3 + 0.25 × 6 = -1.5 and to a meter offset of 0.5 + 0.25 ×
		// 0.5 = 0.625. The music-off choice must survive the reload.
		PlayerPrefs.SetFloat("Volume", 0.25f);
		Host.LoadScene("Menu");
		Host.Step();
		Assert.False(Find<Menu>().GetComponent<AudioSource>().enabled);
		Open("SettingsButton");
		settings = Find<Settings>();
		Assert.True(settings.musicButtonOff.onLook.activeSelf);
		Assert.True(settings.ambientNoiseButtonOn.onLook.activeSelf);
		Assert.False(settings.ambientNoiseButtonOff.onLook.activeSelf);
		Assert.Equal(-1.5f, settings.volumeSlider.indicator.position.x, 3);
		Assert.Equal(0.625f, Program.Find("Meter", 0).GetComponent<Renderer>().sharedMaterial.mainTextureOffset.y, 3);
	}
}
