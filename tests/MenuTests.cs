/*
 * Drives the menu scene through the test host: World starts scenes and clicks named objects, Host
 * steps frames and runs simulated time, and Program finds and drags objects. Each test covers one
 * screen or rule: navigation, settings, high-score panes, game over, language, list scrolling,
 * achievements and the platform game services. Player prefs live in a file, so a test reusing one
 * path across Host.Stop and a second Menu call checks what was kept. Many tests set static Game,
 * Stats or NodeStateCounter state directly instead of playing a case out.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Xunit;

/// <summary>The new-style menu "iPad_Menu", the achievements and the game services.</summary>
public class MenuTests
{
	/// <summary>
	/// FindObjectOfType gives null when no such object exists, which lets tests assert a component
	/// is absent.
	/// </summary>
	static T Find<T>() where T : UnityEngine.Object => (T)UnityEngine.Object.FindObjectOfType(typeof(T));
	static GameObject Obj(string name) => Program.Find(name, 0);
	static string Text(string name) => Obj(name).GetComponent<TextMesh>().text;
	/// <summary>
	/// All achievement kinds are read from the one object tagged "Achivement", so they must all sit
	/// on it.
	/// </summary>
	static T Kind<T>() => GameObject.FindGameObjectWithTag("Achivement").GetComponent<T>();

	/// <summary>
	/// Single throws unless exactly one state shows, so this also checks no two screens are visible
	/// together.
	/// </summary>
	static bool Showing(string screen) =>
		Find<UIStatesController>().states.Single(s => s.show).name == screen;

	/// <summary>The start-up scene, on to the menu, its Start run.</summary>
	static void Menu(string prefs = null, params string[] host)
	{
		// Without a path each call gets a fresh temporary prefs file, so settings never leak
		// between tests.
		World.StartKeeping(prefs ?? Path.GetTempFileName(), host);
		Host.Step();
	}

	/// <summary>From the menu, New game and Novice, the game scene running.</summary>
	static void NewGame(string prefs = null, params string[] host)
	{
		Menu(prefs, host);
		Host.frameTime = 0.1f;
		World.Click("NewGameButton");
		World.Click("Novice");
		Host.Run(0.5f);
	}

	static string Output(Action action)
	{
		// The finally restores the old writer even when the action throws, so later output is not
		// swallowed.
		var old = Console.Out;
		var text = new StringWriter();
		Console.SetOut(text);
		try {
			action();
		} finally {
			Console.SetOut(old);
		}
		return text.ToString();
	}

	[Fact]
	public void MainMenuOpensItsScreensStartsALevelAndContinuesThePausedGame()
	{
		Menu();
		var menu = Find<NewMenu>();
		// No game exists yet, so Continue starts disabled and clicking it leaves Main showing.
		Assert.Equal(UIButton.State.Disabled, menu.continueButton.state);
		World.Click("ContinueButton");
		Assert.True(Showing("Main"));
		foreach (var (button, screen) in new[] { ("HighScoresButton", "HighScores"), ("SettingsButton", "Settings"),
				("AboutButton", "About"), ("NewGameButton", "NewGame") }) {
			World.Click(button);
			Assert.True(Showing(screen));
		}
		Host.frameTime = 0.1f;
		World.Click("Professional");
		Host.Run(0.5f);
		// The Professional button maps to the medium level, and the menu's UIManager is gone once
		// the game runs.
		Assert.Equal(Game.Level.medium, Game.gameLevel);
		Assert.True(Game.isPlaying);
		Assert.NotNull(Game.instance);
		Assert.Null(Find<UIManager>());

		// Over a game (the game tests' HUD test continues it), Continue is on and the menu's listener off.
		World.Click("MenuButton");
		Host.Step();
		menu = Find<NewMenu>();
		Assert.Equal(UIButton.State.Normal, menu.continueButton.state);
		Assert.False(menu.GetComponent<AudioListener>().enabled);
		Game.gameLevel = Game.Level.hard;
	}

	[Fact]
	public void SettingsAreKeptInPlayerPrefsAndReadBackAfterARestart()
	{
		string prefs = Path.GetTempFileName();
		Menu(prefs);
		World.Click("SettingsButton");
		var settings = Find<NewSettinsMenu>();
		Assert.True(settings.musicToggle.state);
		World.Click("Music");
		World.Click("FX");
		Assert.False(Game.musicEnabled);
		Assert.False(settings.audioSource.enabled);
		Assert.False(Game.soundFxEnabled);
		// The bar is 300 units wide (see the slider test), so dragging the full-volume handle 150
		// units left gives 0.5.
		Program.Drag(Obj("VolumeSlider"), new Vector2(-150, 0));
		Assert.Equal(0.5f, Game.volume, 2);
		Assert.Equal(0.5f, settings.audioSource.volume, 2);
		Assert.Equal(0.5f, settings.progressBar.progress, 2);
		Host.Stop();

		// Resetting the statics first makes the asserts below prove the values come back from the
		// prefs file.
		Game.musicEnabled = Game.soundFxEnabled = true;
		Game.volume = 1;
		Menu(prefs);
		Assert.False(Game.musicEnabled);
		Assert.False(Game.soundFxEnabled);
		Assert.True(Game.ambientNoiseEnabled);
		Assert.Equal(0.5f, Game.volume, 2);
		World.Click("SettingsButton");
		settings = Find<NewSettinsMenu>();
		Assert.False(settings.musicToggle.state);
		Assert.True(settings.soundsToggle.state);
		Assert.Equal(0.5f, settings.volumeSlider.barProgress, 2);
	}

	[Fact]
	public void HighScoresShowTheLocalWorldAndAchievementPanes()
	{
		World.Start(Scenes.START);
		// The score exceeds five digits and is shown capped at 99999 with no zeros; 42 gets three
		// padding zeros.
		Stats.score = 123456;
		Stats.aircraftSentOff = 42;
		Stats.gameLength = 3725;
		Stats.SaveStats();
		// Written before the first Host.Step, so the menu finds them when it starts.
		PlayerPrefs.SetFloat("ach1", 1);
		PlayerPrefs.SetFloat("ach2", 0.5f);
		Host.Step();
		World.Click("HighScoresButton");
		Assert.Equal("", Text("HighScore/Zeros"));
		Assert.Equal("99999", Text("HighScore/Value"));
		Assert.Equal("000", Text("Local/SentOff/Zeros"));
		Assert.Equal("42", Text("Local/SentOff/Value"));
		// 3725 seconds is 1 h, 2 min, 5 s.
		Assert.Equal("01:02:05", Text("LongestGame"));
		var parts = Find<HighScoresPartsController>();
		// Local is the starting tab, so its button is disabled; on the default platform the Game
		// Center button is off and its placeholder shows.
		Assert.True(parts.localBtn.disable);
		Assert.True(Obj("GCSoon").activeSelf);
		Assert.False(parts.transform.Find("GameCenterButton").GetComponent<UIButton>().enabled);

		World.Click("WorldTab");
		Assert.False(parts.local.gameObject.activeSelf);
		Assert.True(parts.worldBtn.disable);
		Assert.Equal("Local player", Text("Leader0"));
		Assert.Equal("99999", Text("Record0/Value"));

		World.Click("AchievementsTab");
		Assert.False(parts.world.gameObject.activeSelf);
		// ach1 at 1 marks Row1 done with back alpha 0.9; ach2 at 0.5 shows Row2 in progress with
		// bar and alpha both 0.5.
		Assert.True(Obj("Row1/Done").activeSelf);
		Assert.Equal(0.9f, Obj("Row1/Back").GetComponent<PlaneEditor>().alpha, 3);
		Assert.True(Obj("Row2/InProgress").activeSelf);
		Assert.Equal(0.5f, Obj("Row2/InProgress/Progress").GetComponent<UIProgressBar>().progress, 3);
		Assert.Equal(0.5f, Obj("Row2/Back").GetComponent<PlaneEditor>().alpha, 3);
		World.Click("LocalTab");
		Assert.True(parts.local.gameObject.activeSelf);
		Assert.False(parts.achivements.gameObject.activeSelf);

		// With the world and achievements panes unassigned, the tabs still switch.
		parts.world = null;
		parts.achivements = null;
		World.Click("WorldTab");
		Assert.False(parts.local.gameObject.activeSelf);
		Assert.False(parts.localBtn.disable);
		World.Click("LocalTab");
		Assert.True(parts.localBtn.disable);
	}

	[Fact]
	public void AGameOverOpensTheGameOverScreenAndSavesTheStats()
	{
		NewGame();
		Game.instance.score = 150;
		Host.Step();
		Host.ClickGuiButton("GAMEOVER!!!!!!");
		Host.Run(0.5f);
		// Half a second after the game-over button time stops; the screen is up three seconds in.
		Assert.Equal(0, Time.timeScale);
		Host.Run(2.5f);
		Assert.True(Showing("GameOver"));
		var over = Find<NewGameOverMenu>();
		Assert.True(over.highScoreLabel.activeSelf);
		Assert.False(over.lostTitle.show);
		Assert.Equal("00150", Text("GameOver/Score/Zeros") + Text("GameOver/Score/Value"));
		Assert.Equal(1, PlayerPrefs.GetInt("GamesCount"));
		Assert.Equal(150, PlayerPrefs.GetInt("HighScore"));

		// No new high score: the lost title instead, the high score kept, the average running (truncated).
		Game.finishedGame = true;
		Stats.score = 51;
		Host.LoadScene(Scenes.MENU);
		Host.Step();
		over = Find<NewGameOverMenu>();
		Assert.False(over.highScoreLabel.activeSelf);
		Assert.True(over.lostTitle.show);
		Assert.Equal(2, PlayerPrefs.GetInt("GamesCount"));
		Assert.Equal(150, PlayerPrefs.GetInt("HighScore"));
		// (150 + 51) / 2 = 100.5, kept as 100.
		Assert.Equal(100, PlayerPrefs.GetInt("AverageScore"));
	}

	[Fact]
	public void AboutLinksToTheStoreAndTheAdvertisementShowsOnce()
	{
		string prefs = Path.GetTempFileName(), store = "OpenURL: market://details?id=com.example.sampleapp";
		Menu(prefs);
		var advert = Find<AdvertismentDialog>();
		// Both the advert's Go and the About store button print the same store line to the
		// console.
		Assert.Contains(store, Output(() => World.Click("AdvertGo")));
		World.Click("AdvertClose");
		Assert.False(advert.gameObject.activeSelf);
		World.Click("AboutButton");
		var about = Find<AboutMenu>();
		Assert.True(about.en.activeSelf);
		Assert.False(about.ru.activeSelf);
		Assert.Contains(store, Output(() => World.Click("StoreButton")));
		Host.Stop();
		Menu(prefs);
		// Reusing the prefs after a restart, the advert is not created again.
		Assert.Null(Find<AdvertismentDialog>());
	}

	[Fact]
	public void TextsImagesAndUITextsFollowTheLanguage()
	{
		Menu();
		Assert.Equal("Airport", Text("Title"));
		Time.timeScale = 0;   // as a game over leaves it: no physics steps
		World.Click("SettingsButton");
		// The toggle switches to Russian and stores the choice as the string "True".
		World.Click("Language");
		Assert.True(Game.localized);
		Assert.Equal("True", PlayerPrefs.GetString("GameLanguage"));
		Assert.Equal("Язык", Text("LanguageLabel"));
		var title = Obj("SettingsTitle");
		Assert.Equal("Настройки", title.GetComponent<TextMesh>().text);
		// Localised texts also switch to the Cyrillic font and its material.
		Assert.Equal("ArialCyr", title.GetComponent<UITextRenderer>().font.name);
		Assert.Equal("ArialCyrMat", title.GetComponent<Renderer>().material.name);
		Assert.Equal("Аэропорт", Text("Title"));
		Assert.True(Obj("Logo/Rus").activeSelf);
		// GameObject.Find gives null for inactive or absent objects, so the English logo is not
		// active.
		Assert.Null(GameObject.Find("Logo/Eng"));
		Assert.Equal("Рекорды", Text("HighScoresTitle"));
		World.Click("AboutButton");
		Assert.True(Find<AboutMenu>().ru.activeSelf);
	}

	[Fact]
	public void TheAchievementListScrollsByDragWheelAndBarAndIsClipped()
	{
		Menu();
		World.Click("HighScoresButton");
		World.Click("AchievementsTab");
		Host.Step();
		var scroller = Find<UITouchScroller>();
		var items = scroller.elements;
		var thumb = Find<UIScrollBar>().barPoint;
		Func<string, Vector2> uv = row => Obj(row + "/Back").GetComponent<MeshFilter>().mesh.uv2[0];
		// A row fully inside the list keeps the uv2 (0.33333, 0.33333); Row4, half outside, gets a
		// smaller y.
		Assert.Equal(new Vector2(0.33333f, 0.33333f), uv("Row1"));
		Assert.True(uv("Row4").y < 0.3f, "a row half out of the list is clipped");

		Program.Drag(Obj("List"), new Vector2(0, 60));
		float dragged = items.localPosition.y;
		Assert.InRange(dragged, 59, 90);
		Host.Run(2);
		Assert.True(items.localPosition.y > dragged + 50, "the list coasts on after the release");
		Assert.True(uv("Row1").y > 0.34f);
		Assert.True(thumb.localPosition.y < 130);

		// A large wheel scroll clamps the list at yBoundsMax; the thumb reaches its end, -130, one
		// step later.
		Host.Scroll(new Vector2(0, 1000));
		Host.Step();
		Assert.Equal(scroller.yBoundsMax, items.localPosition.y);
		Host.Step();
		Assert.Equal(-130, thumb.localPosition.y, 3);
		Host.Scroll(new Vector2(0, -20));
		Host.Step();
		// A wheel scroll of -20 moves the list 100 units, five per wheel unit.
		Assert.Equal(scroller.yBoundsMax - 100, items.localPosition.y, 3);

		Host.Step();
		float before = items.localPosition.y;
		World.Click("ScrollBar");
		Assert.True(items.localPosition.y < before - 50, "a touch off the thumb jumps the list toward it");
	}

	[Fact]
	public void AnAchievementCompletedInAGameIsBanneredInTheCurrentLanguageAndKept()
	{
		string prefs = Path.GetTempFileName();
		NewGame(prefs, "--language", "Russian");
		// This button completes the game-length achievement, the first banner checked below.
		Host.ClickGuiButton("DO BUG!!!!!!11111");
		Host.Step();
		// A second completion while the first banner shows waits its turn, with its own icon.
		Kind<AircraftRepaired>().progress = 1;
		Host.Step();
		var banner = Obj("HUD/Banner").GetComponent<AchivementBanner>();
		Assert.True(banner.layer.show);
		Assert.Equal("Долгий день", banner.text.text);
		Assert.Equal("Icon1", banner.icon.sharedMaterial.mainTexture.name);
		Host.frameTime = 0.5f;
		// With half-second frames, showTime plus 0.5 outlasts the first banner and the queued one
		// follows; another period hides the banner.
		Host.Run(banner.showTime + 0.5f);
		Assert.Equal("Механик", banner.text.text);
		Assert.Equal("Icon3", banner.icon.sharedMaterial.mainTexture.name);
		Host.Run(banner.showTime + 0.5f);
		Assert.False(banner.layer.show);
		Host.Stop();
		Menu(prefs);
		// After a restart with the same prefs the completed achievement is kept and the untouched
		// A380 one is not.
		Assert.True(Kind<GameLengthAchivement>().complete);
		Assert.False(Kind<A380Landed>().complete);
	}

	[Fact]
	public void EachAchievementKindCompletesOnItsRule()
	{
		Menu();
		var plane = new GameObject("Plane").AddComponent<Airplane>();
		// Disabled components get no Update from Unity, so only the events called here move the
		// achievements.
		plane.enabled = false;
		Airplane.onParked(plane);
		Assert.Equal(0, Kind<A380Landed>().progress);
		plane.planeType = "A380";
		// A parked plane counts only once its type is "A380".
		Airplane.onParked(plane);
		Assert.True(Kind<A380Landed>().complete);
		Stats.aircraftServiced = 1;
		Game.onService(plane);
		Assert.True(Kind<AircraftRepaired>().complete);
		Game.onPlaneServed(plane);
		// AircraftsSentOff needs two served planes, half each.
		Assert.Equal(0.5f, Kind<AircraftsSentOff>().progress);
		Game.onPlaneServed(plane);
		Assert.True(Kind<AircraftsSentOff>().complete);

		var storm = Kind<SurviveWeather>();
		storm.count = 2;
		Game.onWeaterNormalize(false, false);
		Game.onWeaterNormalize(false, true);
		// The two calls with a false first argument leave it at half of its count of 2.
		Assert.Equal(0.5f, storm.progress);
		Game.started = true;
		// Loading the menu while a game had started clears the storm progress to 0.
		Host.LoadScene(Scenes.MENU);
		Assert.Equal(0, storm.progress);
		Game.started = false;
		Game.onWeaterNormalize(true, false);
		Game.onWeaterNormalize(true, true);
		Assert.True(storm.complete);

		var game = new GameObject("Game").AddComponent<Game>();
		game.enabled = false;
		Game.isPlaying = true;
		// Each value sits just under its threshold, so nothing moves; 180 s, 120 s and 3 busy
		// complete the first three kinds.
		Stats.gameLength = 119;
		game.secondsWithoutMistakes = 119;
		NodeStateCounter.busy = 2;
		Host.Step();
		Assert.Equal(0, Kind<GameLengthAchivement>().progress + Kind<NoMistakesInService>().progress +
			Kind<LandedCount>().progress + Kind<SucessGameCounter>().progress);
		Stats.gameLength = 180;
		game.secondsWithoutMistakes = 120;
		NodeStateCounter.busy = 3;
		Host.Step();
		Host.Step();
		Assert.True(Kind<GameLengthAchivement>().complete);
		Assert.True(Kind<NoMistakesInService>().complete);
		Assert.True(Kind<LandedCount>().complete);
		// One game is half of SucessGameCounter; dropping isPlaying and raising it again counts a
		// second, stored as 1 under ach8.
		Assert.Equal(0.5f, Kind<SucessGameCounter>().progress, 3);
		Game.isPlaying = false;
		Host.Step();
		Game.isPlaying = true;
		Host.Step();
		Assert.True(Kind<SucessGameCounter>().complete);
		Assert.Equal(1, PlayerPrefs.GetFloat("ach8"));
		// Statics are reset so later tests do not start inside a game.
		Game.isPlaying = false;
		NodeStateCounter.busy = 0;
		Game.instance = null;
	}

	[Fact]
	public void ServicePerTimeCountsTheServicesWithinItsWindowOfOneGame()
	{
		Menu();
		var rush = Kind<ServicePerTime>();
		Action<int> serve = time => {
			Stats.gameLength = time;
			Game.onServed();
			Host.Step();
		};
		serve(50);
		serve(50);
		// gameLength back to 0 with a step starts another game, so the two services at 50 are not
		// counted with later ones.
		Stats.gameLength = 0;
		Host.Step();
		serve(60);
		serve(125);
		serve(130);
		// 60, 125 and 130 do not complete it, but 125, 130 and 185 do: the span ending at 130
		// leaves out 60, the one ending at 185 still holds 125.
		Assert.False(rush.complete);
		serve(185);
		Assert.True(rush.complete);
	}

	[Fact]
	public void GooglePlaySyncsAchievementsBothWaysAndShowsTheLeaderboard()
	{
		World.Start("--platform", "Android");
		// The service's achievement list keyed by id; entries seeded here and local prefs seeded
		// below sync in opposite directions over the next two steps.
		var console = PlayGameServices.getAllAchievementMetadata().ToDictionary(a => a.achievementId);
		console["CgkIach4"].completedSteps = 1;
		PlayerPrefs.SetFloat("ach8", 0.5f);
		console["CgkIach1"].lastUpdatedTimestamp = 1;
		PlayerPrefs.SetFloat("ach5", 1);
		Stats.score = 777;
		Host.Step();
		Host.Step();
		Assert.True(PlayGameServices.isSignedIn());
		Assert.Equal(0.5f, Kind<AircraftsSentOff>().progress);
		Assert.Equal(1, console["CgkIach8"].completedSteps);
		Assert.True(Kind<GameLengthAchivement>().complete);
		// A completion pulled from the service raises the English banner too.
		Assert.Equal("Long day", Find<AchivementBanner>().text.text);
		Assert.NotEqual(-1, console["CgkIach5"].lastUpdatedTimestamp);

		World.Click("HighScoresButton");
		World.Click("WorldTab");
		Assert.Equal("Local player", Text("Leader0"));
		Assert.Equal("777", Text("Record0/Value"));
		// On this platform the world pane's placeholder is hidden.
		Assert.False(Find<GameCenterAddictedButton>().soonBaner.activeSelf);
		// Carriage returns are stripped so the expected line breaks match on any platform.
		Assert.Contains("Leaderboard CgkIboard:\n1. Local player 777", Output(() => World.Click("GameServicesButton")).Replace("\r", ""));
	}

	[Fact]
	public void GameCenterSyncsReportsAndShowsTheLeaderboardOnTheIPhone()
	{
		World.Start("--platform", "IPhonePlayer");
		Social.ReportProgress("ach2", 50, null);
		PlayerPrefs.SetFloat("ach1", 0.25f);
		Stats.score = 900;
		Host.LoadScene(Scenes.MENU);
		Host.Step();
		// Progress reported to Social before the menu loads arrives as 0.5, and the local 0.25 for
		// ach1 is reported back as 25 percent.
		Assert.Equal(0.5f, Kind<A380Landed>().progress);
		IAchievement[] reported = null;
		Social.LoadAchievements(a => reported = a);
		Assert.Equal(25, reported.Single(a => a.id == "ach1").percentCompleted);
		var controller = Find<GameCenterController>();
		Assert.True(controller.loaded);
		Assert.Equal("Local player", controller.users[0]);
		Assert.True(controller.gcButton.enabled);
		// Once loaded, the Game Center button is on and the high-scores placeholder is hidden.
		Assert.False(controller.transform.parent.Find("States/HighScores/GCSoon").gameObject.activeSelf);

		World.Click("HighScoresButton");
		World.Click("WorldTab");
		Assert.Equal("Local player", Text("Leader0"));
		Assert.Equal("900", Text("Record0/Value"));
		// GameCenter and the controller have both posted: one row.
		string board = Output(() => World.Click("GameCenterButton"));
		Assert.Contains("1. Local player 900", board);
		Assert.DoesNotContain("2. ", board);
		Assert.Contains("Leaderboard GlobalLB:", Output(() => World.Click("GameServicesButton")));
	}

	[Fact]
	public void TheVolumeSliderTakesTheTouchOverTheBarsWidth()
	{
		Menu();
		World.Click("SettingsButton");
		var slider = Find<UISlider>();
		float left = slider.progressBar.position.x;
		int pressed = 0;
		slider.onPressed += s => pressed++;
		Func<TouchPhase, float, UITouch> touch = (phase, x) => new UITouch(phase, new Ray(new Vector3(x, -120, -10), Vector3.forward));
		slider.SetEvent(touch(TouchPhase.Began, left + 300));
		slider.SetEvent(touch(TouchPhase.Moved, left + 75));
		// The touch began 300 units right, but moving to 75 past the left edge gives 0.25: the
		// 300-unit bar follows the touch.
		Assert.Equal(0.25f, slider.barProgress, 3);
		Assert.Equal(left + 75, slider.position.x, 3);
		Assert.Equal(0.25f, Game.volume, 3);
		slider.SetEvent(touch(TouchPhase.Moved, left + 900));
		// Touches past either end clamp the progress to 1 and 0.
		Assert.Equal(1, slider.barProgress);
		slider.SetEvent(touch(TouchPhase.Moved, left - 50));
		Assert.Equal(0, slider.barProgress);
		slider.SetEvent(touch(TouchPhase.Ended, left + 200));
		Assert.Equal(0, pressed);
		slider.SetEvent(touch(TouchPhase.Began, left));
		slider.SetEvent(touch(TouchPhase.Canceled, left + 200));
		Assert.Equal(1, pressed);
	}

	[Fact]
	public void ClipOverhangIsMeasuredPerAxisAsAFractionOfTheSize()
	{
		var clip = new Rect(0, 0, 10, 10);
		Assert.Equal(Vector2.zero, ClipElement.GetRectInterection(clip, new Rect(2, 2, 4, 4), 4, 4));
		// Left and bottom overhangs are negative: 2 over the left edge of size 4 gives -0.5.
		Assert.Equal(new Vector2(-0.5f, 0), ClipElement.GetRectInterection(clip, new Rect(-2, 3, 4, 4), 4, 4));
		// Two over the right edge is 0.5; one below the bottom is -0.25.
		Assert.Equal(new Vector2(0.5f, -0.25f), ClipElement.GetRectInterection(clip, new Rect(8, -1, 4, 4), 4, 4));
		// Overhang is divided by the passed size 4, not the rect's width 12; with 1 over on each
		// side the right side's 0.25 is returned.
		Assert.Equal(new Vector2(0.25f, 0), ClipElement.GetRectInterection(clip, new Rect(-1, 0, 12, 10), 4, 4));
	}
}
