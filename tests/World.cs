using System.IO;
using UnityEngine;

/// <summary>Starts the example's scenes on a clean engine, with prefs in a file of the test's own (or the given
/// one, to read back what an earlier start kept).</summary>
static class World
{
	public static void Start(string scene, int width = 1024, int height = 768, string prefs = null)
	{
		Host.Reset();
		Host.PlayerPrefsPath = prefs ?? Path.GetTempFileName();
		Screen.width = width;
		Screen.height = height;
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
