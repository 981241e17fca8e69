using UnityEngine;

/// <summary>
/// The new-style menu "iPad_Menu" (SceneLoader loads it for every device) and the start-up scene's achievements.
/// The menu lies about x = 1000 in the XY plane on the UI layer, in screen-pixel units (its camera's orthographic
/// size is 384), everything under the UIManager's root, since Continue closes a menu opened over a game by
/// destroying that root. The main menu's buttons stay on the left; the states controller's screens fill the right.
/// </summary>
public static partial class Scenes
{
	public const string MENU = "iPad_Menu";

	/// <summary>The achievements, one of each kind: English and Russian names; the id is "ach" + number (from 1),
	/// which the banner takes its icon by, the Google Play id "CgkI" + the id, held by the Google Play stand-in as by
	/// its console (a counted one with its count as steps).</summary>
	public static readonly string[,] achievementNames = {
		{ "Long day", "Долгий день" }, { "Giant", "Гигант" }, { "Mechanic", "Механик" }, { "Dispatcher", "Диспетчер" },
		{ "No mistakes", "Без ошибок" }, { "Busy apron", "Полный перрон" }, { "Rush hour", "Час пик" },
		{ "Veteran", "Ветеран" }, { "Storm rider", "Сквозь бурю" } };

	static partial void AddAchievements(GameObject holder)
	{
		Achievement<GameLengthAchivement>(holder, 1, 0).targetTime = 3;
		Achievement<A380Landed>(holder, 2, 1).count = 1;
		Achievement<AircraftRepaired>(holder, 3, 1).count = 1;
		Achievement<AircraftsSentOff>(holder, 4, 2).count = 2;
		Achievement<NoMistakesInService>(holder, 5, 0).targetTime = 2;
		Achievement<LandedCount>(holder, 6, 3).targetCount = 3;
		var rush = Achievement<ServicePerTime>(holder, 7, 0);
		rush.servicedCount = 3;
		rush.servicedTime = 60;
		var veteran = Achievement<SucessGameCounter>(holder, 8, 2);
		veteran.successGameLength = 2;
		veteran.targetGameCount = 2;
		var storm = Achievement<SurviveWeather>(holder, 9, 1);
		storm.count = 1;
		storm.surviveWinter = storm.surviveNight = true;
	}

	static T Achievement<T>(GameObject holder, int number, int steps) where T : Achivement
	{
		var a = holder.AddComponent<T>();
		a.id = "ach" + number;
		a.androidID = "CgkI" + a.id;
		a.engName = achievementNames[number - 1, 0];
		a.rusName = achievementNames[number - 1, 1];
		PlayGameServices.AddAchievement(a.androidID, steps);
		return a;
	}

	static partial void RegisterMenu()
	{
		Host.RegisterScene(MENU, BuildMenu);
	}

	static void BuildMenu()
	{
		var root = Make.Obj("Menu", null, new Vector3(1000, 0, 0));
		root.layer = UI_LAYER;
		var t = root.transform;
		var manager = root.AddComponent<UIManager>();
		manager.uiCamera = Make.Obj("MenuCamera", t, new Vector3(0, 0, -10)).AddComponent<Camera>();
		manager.uiCamera.orthographicSize = 384;
		manager.uiCamera.cullingMask = 1 << UI_LAYER;
		manager.uiCamera.depth = 10;

		// The screens, by the names NewMenu shows them; the game-over screen at index 5.
		var statesObject = Make.Obj("States", t, new Vector3(120, 0, 0));
		var screens = new UIElement[6];
		string[] names = { "Main", "NewGame", "Settings", "HighScores", "About", "GameOver" };
		for (int i = 0; i < screens.Length; i++) screens[i] = Layer(names[i], statesObject.transform, 0, 0, 700, 600);
		BuildSettings((UILayer)screens[2]);
		Make.Text("Welcome", screens[0].transform, Vector3.zero, "Welcome");
		var levels = screens[1].gameObject.AddComponent<NewGameMenu>();
		levels.noviceButton = Button("Novice", screens[1].transform, 0, 120, "Novice");
		levels.professionalButton = Button("Professional", screens[1].transform, 0, 40, "Professional");
		levels.expertButton = Button("Expert", screens[1].transform, 0, -40, "Expert");
		var hsParts = BuildHighScores((UILayer)screens[3]);
		var about = screens[4].gameObject.AddComponent<AboutMenu>();
		about.en = Make.Text("En", about.transform, Vector3.zero, "Airport, an airport game. Rate it in the store!").gameObject;
		about.ru = Make.Text("Ru", about.transform, Vector3.zero, "Аэропорт, игра об аэропорте. Оцените её в магазине!").gameObject;
		about.gotoButton = Button("StoreButton", about.transform, 0, -100, "Store");
		BuildGameOver((UILayer)screens[5]);
		// After the game-over screen's Start, which compares the score with the high score before it is saved.
		var states = statesObject.AddComponent<UIStatesController>();
		states.states = screens;
		Localized(Make.Text("Title", t, new Vector3(-380, 330, 0), ""), "Airport", "Аэропорт");
		var logo = Make.Obj("Logo", t, new Vector3(-380, 260, 0)).AddComponent<LocalizationImageClient>();
		logo.localizationToggle = language;
		logo.englishObject = Make.Quad("Eng", logo.transform, Vector3.zero);
		logo.russianObject = Make.Quad("Rus", logo.transform, Vector3.zero);

		var menu = Make.Obj("NewMenu", t).AddComponent<NewMenu>();
		menu.gameObject.AddComponent<AudioListener>();
		menu.manager = manager;
		menu.controller = states;
		menu.continueButton = Button("ContinueButton", t, -380, 150, "Continue");
		menu.newButton = Button("NewGameButton", t, -380, 90, "New game");
		menu.hightScoresButton = Button("HighScoresButton", t, -380, 30, "High scores");
		menu.settingsButton = Button("SettingsButton", t, -380, -30, "Settings");
		menu.aboutButton = Button("AboutButton", t, -380, -90, "About");

		var advert = Make.Obj("Advert", t, new Vector3(150, -340, 0)).AddComponent<AdvertismentDialog>();
		Make.Text("AdvertText", advert.transform, Vector3.zero, "Like the game? Rate it!");
		advert.gotoButton = Button("AdvertGo", advert.transform, 150, 0, "Rate");
		advert.closeButton = Button("AdvertClose", advert.transform, 320, 0, "Close");

		// The banner subscribes in Start, before the services' Start can complete an achievement by a sync.
		Banner(t, new Vector3(150, 340, 0));

		var services = Make.Obj("Services", t).AddComponent<GameServicesController>();
		var gpgs = Make.Obj("GPGS", services.transform).AddComponent<AndroidGPGS>();
		var gameCenter = Make.Obj("GameCenter", services.transform).AddComponent<GameCenter>();
		gpgs.leaderBoardID = "CgkIboard";
		gameCenter.leaderBoardID = "GlobalLB";
		gpgs.worldScores = gameCenter.worldScores = hsParts.world;
		services.androidGameServices = gpgs;
		services.iosGameServices = gameCenter;
		services.gsButton = hsParts.transform.Find("GameServicesButton").GetComponent<UIButton>();
		services.hsParts = hsParts;
		services.uiCtrl = states;
		var gc = Make.Obj("GameCenterController", t).AddComponent<GameCenterController>();
		gc.gcButton = hsParts.transform.Find("GameCenterButton").GetComponent<UIButton>();
		gc.uiCtrl = states;
		gc.hsParts = hsParts;
		gc.worldScores = hsParts.world;
		var available = gc.gameObject.AddComponent<GCAvailable>();
		available.gcController = gc;
		available.button = new[] { gc.gcButton };
		available.soon = new[] { hsParts.transform.Find("GCSoon").gameObject };
		var addicted = gc.gameObject.AddComponent<GameCenterAddictedButton>();
		addicted.btn = services.gsButton;
		addicted.soonBaner = hsParts.transform.Find("GSSoon").gameObject;
		addicted.btn.enabled = false;
	}

	/// <summary>The achievement banner, in the menu and on the game's HUD: its layer, icon and name.</summary>
	static void Banner(Transform parent, Vector3 position)
	{
		var banner = Make.Obj("Banner", parent, position).AddComponent<AchivementBanner>();
		banner.layer = banner.gameObject.AddComponent<UILayer>();
		banner.layer.size = new Vector2(500, 60);
		banner.icon = Make.Quad("BannerIcon", banner.transform, new Vector3(-220, 0, 0)).GetComponent<Renderer>();
		banner.text = Make.Text("BannerText", banner.transform, Vector3.zero, "");
		banner.icons = new Texture[achievementNames.GetLength(0)];
		for (int i = 0; i < banner.icons.Length; i++) banner.icons[i] = new Texture2D(64, 64) { name = "Icon" + (i + 1) };
	}

	/// <summary>Settings: four sound toggles and the language toggle (each ToggleElement with its UIButton and a
	/// UIIndicator of two children, off and on), the volume slider over its progress bar, localized labels.</summary>
	static void BuildSettings(UILayer screen)
	{
		var t = screen.transform;
		var settings = screen.gameObject.AddComponent<NewSettinsMenu>();
		settings.audioSource = screen.gameObject.AddComponent<AudioSource>();
		settings.audioSource.clip = Make.Clip("MenuMusic");
		settings.musicToggle = Toggle("Music", t, 200);
		settings.ambientToggle = Toggle("Ambient", t, 140);
		settings.fXToggle = Toggle("FX", t, 80);
		settings.soundsToggle = Toggle("Sounds", t, 20);
		language = settings.languageToggle = Toggle("Language", t, -40, "English", "Русский");
		language.tag = "LocalizationToggle";
		Localized(Make.Text("LanguageLabel", t, new Vector3(-220, -40, 0), ""), "Language", "Язык");
		var title = Make.Text("SettingsTitle", t, new Vector3(0, 270, 0), "").gameObject.AddComponent<UITextRenderer>();
		LocalizedUI(title, "Settings", "Настройки");
		Make.Text("VolumeLabel", t, new Vector3(-220, -120, 0), "Volume");
		// The bar's pivot is its left edge (uvAnchor 0): the slider's handle runs right from it as the volume grows.
		var bar = Make.Quad("VolumeBar", t, new Vector3(-150, -120, 0));
		settings.progressBar = bar.AddComponent<UIProgressBar>();
		bar.AddComponent<MutablePlaneEditor>().size = new Vector2(300, 20);
		settings.volumeSlider = Make.Quad("VolumeSlider", t, new Vector3(-150, -120, 0)).AddComponent<UISlider>();
		settings.volumeSlider.progressBar = settings.progressBar;
		settings.volumeSlider.size = new Vector2(40, 40);
		settings.volumeSlider.depth = 2;
	}

	static ToggleElement Toggle(string name, Transform parent, float y, string off = "off", string on = "on")
	{
		var g = Make.Quad(name, parent, new Vector3(0, y, 0));
		var toggle = g.AddComponent<ToggleElement>();
		toggle.button = g.AddComponent<UIButton>();
		toggle.button.size = new Vector2(200, 50);
		toggle.button.depth = 1;
		toggle.indicator = g.AddComponent<UIIndicator>();
		Make.Text("Off", g.transform, Vector3.zero, name + ": " + off);
		Make.Text("On", g.transform, Vector3.zero, name + ": " + on);
		return toggle;
	}

	/// <summary>High scores: the local, world and achievements panes with their tabs, the game services' buttons.</summary>
	static HighScoresPartsController BuildHighScores(UILayer screen)
	{
		var t = screen.transform;
		var scores = screen.gameObject.AddComponent<NewHighScores>();
		var parts = screen.gameObject.AddComponent<HighScoresPartsController>();
		LocalizedUI(Make.Text("HighScoresTitle", t, new Vector3(0, 290, 0), "").gameObject.AddComponent<UITextRenderer>(),
			"High scores", "Рекорды");
		parts.localBtn = Button("LocalTab", t, -200, 240, "Local");
		parts.worldBtn = Button("WorldTab", t, 0, 240, "World");
		parts.achivementsBtn = Button("AchievementsTab", t, 200, 240, "Achievements");
		Button("GameServicesButton", t, -200, -270, "Google Play");
		Make.Text("GSSoon", t, new Vector3(-200, -230, 0), "Soon");
		Button("GameCenterButton", t, 200, -270, "Game Center");
		Make.Text("GCSoon", t, new Vector3(200, -230, 0), "Soon");

		parts.local = Layer("Local", t, 0, 0, 680, 440);
		scores.highScoreText = Digits("HighScore", parts.local.transform, 150);
		scores.recentScoreText = Digits("RecentScore", parts.local.transform, 100);
		scores.averageScoreText = Digits("AverageScore", parts.local.transform, 50);
		scores.aircraftSentOffText = Digits("SentOff", parts.local.transform, 0);
		scores.aircraftServicedText = Digits("Serviced", parts.local.transform, -50);
		scores.mostAircraftsText = Digits("MostAircraft", parts.local.transform, -100);
		Make.Text("LongestGameLabel", parts.local.transform, new Vector3(-100, -150, 0), "Longest game");
		scores.longestGameText = Label("LongestGame", parts.local.transform, 150, -150, "00:00:00");

		var world = Layer("World", t, 0, 0, 680, 440);
		parts.world = world.gameObject.AddComponent<WorldScores>();
		parts.world.leadersLables = new UITextRenderer[3];
		parts.world.records = new TextHelper[3];
		for (int i = 0; i < 3; i++) {
			parts.world.records[i] = Digits("Record" + i, world.transform, 150 - 60 * i);
			parts.world.leadersLables[i] = Make.Text("Leader" + i, parts.world.records[i].transform, new Vector3(-250, 0, 0), "")
				.gameObject.AddComponent<UITextRenderer>();
		}
		world.gameObject.SetActive(false);

		parts.achivements = Layer("Achievements", t, 0, 0, 680, 440);
		BuildAchievementList(parts.achivements.transform);
		parts.achivements.gameObject.SetActive(false);
		return parts;
	}

	/// <summary>The achievements as a scrolling list: a row per achievement (AchivementVIew, its background clipped
	/// to the list), a scroll bar on the right.</summary>
	static void BuildAchievementList(Transform pane)
	{
		var scroller = Make.Obj("List", pane, new Vector3(0, -20, 0)).AddComponent<UITouchScroller>();
		scroller.size = new Vector2(560, 300);
		scroller.depth = 1;
		scroller.yScale = -1;
		var camera = scroller.gameObject.AddComponent<Camera>();
		camera.orthographicSize = 150;
		camera.cullingMask = 1 << UI_LAYER;
		camera.depth = 5;
		scroller.gameObject.AddComponent<ScrollView>().enableClip = true;
		scroller.elements = Make.Obj("Items", scroller.transform).transform;
		int rows = achievementNames.GetLength(0);
		scroller.yBoundsMax = 80 * rows - scroller.size.y;
		for (int i = 0; i < rows; i++) {
			var row = Make.Obj("Row" + (i + 1), scroller.elements, new Vector3(0, 110 - 80 * i, 0)).AddComponent<AchivementVIew>();
			row.achivementID = "ach" + (i + 1);
			var back = Make.Quad("Back", row.transform, Vector3.zero);
			back.transform.localScale = new Vector3(540, 70, 1);
			back.AddComponent<PlaneEditor>().size = new Vector2(540, 70);
			back.AddComponent<ClipElement>();
			row.planeEditors = new[] { back.GetComponent<PlaneEditor>() };
			Localized(Make.Text("Name", row.transform, new Vector3(-150, 0, 0), ""), achievementNames[i, 0], achievementNames[i, 1]);
			row.iconDone = Make.Text("Done", row.transform, new Vector3(200, 0, 0), "Done").gameObject;
			row.iconProgress = Make.Quad("InProgress", row.transform, new Vector3(200, 0, 0));
			row.progressBar = Make.Quad("Progress", row.iconProgress.transform, new Vector3(-50, 0, 0)).AddComponent<UIProgressBar>();
		}
		var bar = Make.Obj("ScrollBar", pane, new Vector3(300, 0, 0)).AddComponent<UIScrollBar>();
		bar.size = new Vector2(30, 300);
		bar.depth = 2;
		bar.scroler = scroller;
		bar.scrollElement = Make.Quad("Thumb", bar.transform, new Vector3(0, 130, 0)).AddComponent<UIView>();
		bar.barPoint = bar.scrollElement.transform;
		bar.yMin = -130;
		bar.yMax = 130;
		bar.deltaFactor = scroller.yBoundsMax / (bar.yMax - bar.yMin);
		scroller.scrollBar = bar;
	}

	/// <summary>Game over: the score and aircraft sent off, the game's length, a new-high-score label or the lost title.</summary>
	static void BuildGameOver(UILayer screen)
	{
		var t = screen.transform;
		var over = screen.gameObject.AddComponent<NewGameOverMenu>();
		over.lostTitle = Layer("Lost", t, 0, 220, 400, 60);
		Make.Text("LostText", over.lostTitle.transform, Vector3.zero, "Game over");
		over.highScoreLabel = Make.Text("NewHighScore", t, new Vector3(0, 220, 0), "New high score!").gameObject;
		over.recentScoreText = Digits("Score", t, 100);
		over.mostAircraftText = Digits("SentOff", t, 40);
		Make.Text("GameLengthLabel", t, new Vector3(-100, -20, 0), "Game length");
		over.gameLengthText = Label("GameLength", t, 150, -20, "00:00:00");
	}

	static UILayer Layer(string name, Transform parent, float x, float y, float width, float height)
	{
		var layer = Make.Obj(name, parent, new Vector3(x, y, 0)).AddComponent<UILayer>();
		layer.size = new Vector2(width, height);
		return layer;
	}

	static UIButton Button(string name, Transform parent, float x, float y, string label)
	{
		var g = Make.Quad(name, parent, new Vector3(x, y, 0));
		Make.Text("Label", g.transform, Vector3.zero, label);
		var button = g.AddComponent<UIButton>();
		button.size = new Vector2(160, 50);
		button.depth = 1;
		return button;
	}

	static UIText Label(string name, Transform parent, float x, float y, string text)
	{
		return Make.Text(name, parent, new Vector3(x, y, 0), text).gameObject.AddComponent<UIText>();
	}

	/// <summary>A caption and a number padded with zeros to five digits (left the zeros, right the digits).</summary>
	static TextHelper Digits(string name, Transform parent, float y)
	{
		var helper = Make.Obj(name, parent, new Vector3(0, y, 0)).AddComponent<TextHelper>();
		Make.Text("Caption", helper.transform, new Vector3(-100, 0, 0), name);
		helper.lenght = 5;
		helper.left = Label("Zeros", helper.transform, 100, 0, "");
		helper.right = Label("Value", helper.transform, 160, 0, "0");
		return helper;
	}

	/// <summary>The settings' language toggle (tagged "LocalizationToggle"), which every localization client of the
	/// menu follows, as the clients' "Initial Settings" sets them: at once, also while a game over has left time
	/// stopped (a client without it polls Game.localized in FixedUpdate).</summary>
	static ToggleElement language;

	static void Localized(TextMesh text, string english, string russian)
	{
		text.text = english;
		var client = text.gameObject.AddComponent<LocalizationClient>();
		client.text = text;
		client.localizationToggle = language;
		client.englishText = english;
		client.russianText = russian;
	}

	static void LocalizedUI(UITextRenderer text, string english, string russian)
	{
		var client = text.gameObject.AddComponent<LocalizationUITextClient>();
		client.text = text;
		client.localizationToggle = language;
		client.englishText = english;
		client.russianText = russian;
		client.engFont = new UIFont { name = "Arial" };
		client.rusFont = new UIFont { name = "ArialCyr" };
		client.engMaterial = new Material { name = "ArialMat" };
		client.rusMaterial = new Material { name = "ArialCyrMat" };
	}
}
