using System.IO;
using UnityEngine;

/// <summary>Starts the example from its command line on a clean engine, with prefs in a file of the test's own (or
/// the given one, to read back what an earlier start kept).</summary>
static class World
{
	public static void Start(params string[] args)
	{
		StartKeeping(Path.GetTempFileName(), args);
	}

	public static void StartKeeping(string prefs, params string[] args)
	{
		Host.Reset();
		Host.PlayerPrefsPath = prefs;
		UnityEngine.Random.InitState(1);
		Node.allTargetNodes = null;
		Stats.Reset();
		Host.LoadScene(Program.Configure(args));
		Host.Step();
	}

	public static void Click(string name, int index = 0)
	{
		Program.Click(Program.Find(name, index));
	}
}
