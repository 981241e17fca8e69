using UnityEngine;

/// <summary>
/// The scenes and resources the scripts load, by the names they load them under. Each scene holds just
/// the objects and children the scripts look up, with blank placeholder art.
/// </summary>
public static partial class Scenes
{
	public const string START = "Start";
	public const int FINGER_LAYER = 8, HUD_LAYER = 9, UI_LAYER = 5;

	public static void Register()
	{
		Host.DefineLayer("Finger", FINGER_LAYER);
		Host.DefineLayer("HUD", HUD_LAYER);
		Host.RegisterScene(START, StartUp);
		Host.RegisterScene("GameLoader", () => Loading("Game"));
		Host.RegisterScene("MenuLoader", () => Loading("Menu"));
		RegisterGame();
		RegisterMenu();
		RegisterOldMenu();
	}

	static partial void RegisterGame();
	static partial void RegisterMenu();
	static partial void RegisterOldMenu();
	static partial void AddAchievements(GameObject holder);

	/// <summary>Device suffix, stats, the kept achievements with the debug GUI, then the loading screen on to the menu.</summary>
	static void StartUp()
	{
		var init = Make.Obj("Init", null);
		init.AddComponent<GameInit>();
		init.AddComponent<Stats>();
		init.AddComponent<ResourceHelper>();
		init.AddComponent<GarbageHelper>().time = 30;
		var achievements = Make.Obj("Achivements", null);
		achievements.tag = "Achivement";
		AddAchievements(achievements);
		achievements.AddComponent<GOHelp>();
		init.AddComponent<PlayerPrefsClear>();
		Loading("Menu", true);
	}

	/// <summary>A loading screen, then the scene by name. Only the start-up's has the Loader with its nine balls, as it
	/// clears Game.isPlaying and finishedGame, which Continue and the game-over screen read after the others.</summary>
	static void Loading(string scene, bool startUp = false)
	{
		var camera = Make.Obj("LoaderCamera", null, new Vector3(0, 0, -10));
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		if (startUp) {
			var loader = Make.Obj("Loader", null).AddComponent<Loader>();
			loader.loadingTime = 1;
			loader.loadingBalls = new GameObject[9];
			loader.textures = new Texture[9];
			for (int i = 0; i < 9; i++) {
				loader.loadingBalls[i] = Make.Quad("Ball" + i, loader.transform, new Vector3(i - 4, 0, 0));
				loader.textures[i] = new Texture2D(1, 1) { name = "Ball" + i };
			}
		}
		Make.Obj("Indicator", null).AddComponent<LoadingIndicator>().angle = 5;
		Make.Obj("SceneLoader", null).AddComponent<SceneLoader>().scene = scene;
	}
}
