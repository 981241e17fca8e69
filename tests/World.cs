using System.IO;
using UnityEngine;

/// <summary>Starts the example's scenes on a clean engine, with prefs in a file of the test's own.</summary>
static class World
{
	public static void Start(string scene)
	{
		Host.Reset();
		Host.PlayerPrefsPath = Path.GetTempFileName();
		Screen.width = 1024;
		Screen.height = 768;
		UnityEngine.Random.InitState(1);
		Node.allTargetNodes = null;
		Stats.Reset();
		Scenes.Register();
		Host.LoadScene(scene);
		Host.Step();
	}

	public static void Click(string name, int index = 0)
	{
		Program.Click(Program.Find(name, index));
	}
}
