/*
 * Registers the old menu scene and its screen builders with Host, then builds them from Make's
 * primitives. The scene builder lays out the camera, the music and the five-button navigator. Each
 * screen builder returns a root object, which Host builds and caches the first time that path is
 * loaded. OldButton wires every Button2 to a receiver object, OldDigits gives five-cell rows of
 * text meshes for score fields, and OldScreen gives every screen its HUD-layer root and title.
 */
using UnityEngine;

/// <summary>
/// The old-style menu: Menu with its Navigator of Button2s under a FingerGod camera, and the screens it loads
/// from "Menu/": Main, GameOver, HighScores, Settings (on/off pairs, the volume Slider with its Meter), About and
/// LevelSelect. Nothing loads this scene by name; start it from the command line ("Menu"), or "MenuGameOver"
/// for the state a finished game leaves (Game.finishedGame), which opens the game-over screen.
/// </summary>
public static partial class Scenes
{
	/// <summary>
	/// The iPad_ and iPhone_ paths for Main and GameOver share one builder each; the other screens
	/// are registered only under iPad_.
	/// </summary>
	static partial void RegisterOldMenu()
	{
		Host.RegisterScene("Menu", OldMenu);
		// The flag is set before OldMenu builds anything, so it is already true when Host wakes
		// the new scripts after the build returns.
		Host.RegisterScene("MenuGameOver", () => { Game.finishedGame = true; OldMenu(); });
		foreach (var device in new[] { "iPad_", "iPhone_" }) {
			Host.RegisterResource("Menu/" + device + "Main", () => OldScreen("Main"));
			Host.RegisterResource("Menu/" + device + "GameOver", OldGameOver);
		}
		Host.RegisterResource("Menu/iPad_HighScores", OldHighScores);
		Host.RegisterResource("Menu/iPad_Settings", OldSettings);
		Host.RegisterResource("Menu/iPad_About", () => OldScreen("About"));
		Host.RegisterResource("Menu/iPad_LevelSelect", OldLevelSelect);
	}

	static void OldMenu()
	{
		// This runs inside Host's scene load, which holds Awake and OnEnable until the build
		// returns, so every field set below is in place when each script wakes.
		var init = Make.Obj("Init", null);
		init.AddComponent<GameInit>();
		init.AddComponent<Stats>();
		var camera = Make.Obj("MenuCamera", null, new Vector3(0, 0, -10));
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>().cullingMask = (1 << FINGER_LAYER) | (1 << HUD_LAYER);
		camera.AddComponent<FingerGod>().precision = 0.05f;
		Make.Text("Director", null, new Vector3(0, 4.5f, 0), "Director");
		var go = Make.Obj("Menu", null);
		// This is set before any child is made, because Make.Obj copies the parent's layer only at
		// creation; the Navigator, the buttons and their labels all inherit HUD_LAYER, which the
		// camera's mask draws.
		go.layer = HUD_LAYER;
		go.AddComponent<AudioSource>().clip = Make.Clip("MenuMusic");
		var menu = go.AddComponent<Menu>();
		var navigator = Make.Obj("Navigator", go.transform, new Vector3(0, -4, 0));
		// All five buttons send to the Menu object itself and sit 2.5 units apart along x, from -5
		// to 5, under the Navigator at y = -4.
		menu.newGameButton = OldButton("NewGameButton", navigator.transform, new Vector3(-5, 0, 0), go);
		menu.continueButton = OldButton("ContinueButton", navigator.transform, new Vector3(-2.5f, 0, 0), go);
		menu.highScoresButton = OldButton("HighScoresButton", navigator.transform, new Vector3(0, 0, 0), go);
		menu.settingsButton = OldButton("SettingsButton", navigator.transform, new Vector3(2.5f, 0, 0), go);
		menu.aboutButton = OldButton("AboutButton", navigator.transform, new Vector3(5, 0, 0), go);
	}

	/// <summary>A Button2 quad with its collider, label and (hidden) on look, sending to the receiver.</summary>
	static Button2 OldButton(string name, Transform parent, Vector3 position, GameObject receiver)
	{
		// The 2 by 0.8 by 1 collider, centred on the quad, is the area that takes the touch; the
		// label repeats the object name.
		var g = Make.Quad(name, parent, position);
		Make.Box(g, new Vector3(2, 0.8f, 1));
		Make.Text("Label", g.transform, Vector3.zero, name);
		var button = g.AddComponent<Button2>();
		button.receiver = receiver;
		button.onLook = Make.Quad("On", g.transform, Vector3.zero);
		button.onLook.SetActive(false);
		return button;
	}

	/// <summary>A screen prefab's root on the HUD layer, with its title.</summary>
	static GameObject OldScreen(string name)
	{
		// When Host builds a screen as a resource, Host.assetBuilds is above zero, so these
		// objects join no scene and their scripts are neither woken nor run.
		var g = Make.Obj(name, null);
		g.layer = HUD_LAYER;
		Make.Text("Title", g.transform, new Vector3(0, 3.5f, 0), name);
		return g;
	}

	static TextMesh[] OldDigits(string name, Transform parent, float y)
	{
		// This makes five empty text meshes named name0 to name4, stepping 0.5 to the right from x
		// = 0 at height y; for "RecentScore" at y = 2 the last one is RecentScore4 at (2, 2, 0).
		var digits = new TextMesh[5];
		for (int i = 0; i < 5; i++) digits[i] = Make.Text(name + i, parent, new Vector3(i * 0.5f, y, 0), "");
		return digits;
	}

	static GameObject OldGameOver()
	{
		var g = OldScreen("GameOver");
		var over = g.AddComponent<GameOver>();
		over.greenMaterial = new Material { name = "Green" };
		over.recentScoreText = OldDigits("RecentScore", g.transform, 2);
		over.mostAircraftText = OldDigits("MostAircraft", g.transform, 1);
		over.gameLengthText = Make.Text("GameLength", g.transform, new Vector3(0, 0, 0), "");
		over.highScoreLabel = Make.Text("HighScoreLabel", g.transform, new Vector3(0, -1, 0), "New high score").gameObject;
		// The won and lost titles are both made active at the same spot, (0, 3, 0).
		over.wonTitle = Make.Text("WonTitle", g.transform, new Vector3(0, 3, 0), "You won").gameObject;
		over.lostTitle = Make.Text("LostTitle", g.transform, new Vector3(0, 3, 0), "Game over").gameObject;
		return g;
	}

	static GameObject OldHighScores()
	{
		var g = OldScreen("HighScores");
		var scores = g.AddComponent<HighScores>();
		scores.greenMaterial = new Material { name = "Green" };
		// The seven digit rows step down one unit each, from y = 3 to y = -3, while LongestGame
		// sits apart at (3, 3).
		scores.highScoreText = OldDigits("HighScore", g.transform, 3);
		scores.recentScoreText = OldDigits("RecentScore", g.transform, 2);
		scores.averageScoreText = OldDigits("AverageScore", g.transform, 1);
		scores.aircraftSentOffText = OldDigits("AircraftSentOff", g.transform, 0);
		scores.aircraftServicedText = OldDigits("AircraftServiced", g.transform, -1);
		scores.aircraftDeicedText = OldDigits("AircraftDeiced", g.transform, -2);
		scores.mostAircraftsText = OldDigits("MostAircraft", g.transform, -3);
		scores.longestGameText = Make.Text("LongestGame", g.transform, new Vector3(3, 3, 0), "");
		return g;
	}

	static GameObject OldSettings()
	{
		var g = OldScreen("Settings");
		var settings = g.AddComponent<Settings>();
		var t = g.transform;
		// Each setting has an On button at x = -1.2 and an Off button at x = 1.2, one row per unit
		// from y = 2.5 down to -0.5; all eight send to the Settings root g.
		settings.musicButtonOn = OldButton("MusicOn", t, new Vector3(-1.2f, 2.5f, 0), g);
		settings.musicButtonOff = OldButton("MusicOff", t, new Vector3(1.2f, 2.5f, 0), g);
		settings.ambientNoiseButtonOn = OldButton("AmbientNoiseOn", t, new Vector3(-1.2f, 1.5f, 0), g);
		settings.ambientNoiseButtonOff = OldButton("AmbientNoiseOff", t, new Vector3(1.2f, 1.5f, 0), g);
		settings.soundFxButtonOn = OldButton("SoundFxOn", t, new Vector3(-1.2f, 0.5f, 0), g);
		settings.soundFxButtonOff = OldButton("SoundFxOff", t, new Vector3(1.2f, 0.5f, 0), g);
		settings.buttonsSoundButtonOn = OldButton("ButtonsSoundOn", t, new Vector3(-1.2f, -0.5f, 0), g);
		settings.buttonsSoundButtonOff = OldButton("ButtonsSoundOff", t, new Vector3(1.2f, -0.5f, 0), g);
		// The slider's ends are empty objects 3 units either side of its centre, so its track runs
		// 6 units along x at y = -2. The indicator starts at the centre, and its Button2 sends to
		// the slider object rather than to the settings root.
		var sliderObject = Make.Obj("VolumeSlider", t, new Vector3(0, -2, 0));
		var slider = sliderObject.AddComponent<Slider>();
		slider.minPoint = Make.Obj("Min", sliderObject.transform, new Vector3(-3, 0, 0)).transform;
		slider.maxPoint = Make.Obj("Max", sliderObject.transform, new Vector3(3, 0, 0)).transform;
		var indicator = Make.Quad("Indicator", sliderObject.transform, Vector3.zero);
		Make.Box(indicator, new Vector3(0.5f, 0.5f, 1));
		indicator.AddComponent<Button2>().receiver = sliderObject;
		slider.indicator = indicator.transform;
		Make.Quad("Meter", sliderObject.transform, new Vector3(0, -0.6f, 0)).AddComponent<Meter>();
		settings.volumeSlider = slider;
		return g;
	}

	static GameObject OldLevelSelect()
	{
		var g = OldScreen("LevelSelect");
		OldButton("NoviceLevelButton", g.transform, new Vector3(0, 1.5f, 0), null);
		OldButton("ProfessionalLevelButton", g.transform, new Vector3(0, 0, 0), null);
		OldButton("ExpertLevelButton", g.transform, new Vector3(0, -1.5f, 0), null);
		return g;
	}
}
