// The host's part: sets the device, registers the scenes and resources, starts a scene, steps the frames and
// passes typed commands on as the user's input. README.md lists its options and commands.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		Host.PlayerPrefsPath = "PlayerPrefs.txt";
		Host.LoadScene(Configure(args));
		Host.Run(0.2f);
		string line;
		while ((line = Console.ReadLine()) != null) {
			try {
				if (!Run(line)) break;
			} catch (Exception e) {
				Console.WriteLine("error: " + e.Message);
			}
		}
		Host.Stop();
	}

	/// <summary>Sets the device as the engine would, registers the scenes, and returns the scene to start.</summary>
	public static string Configure(params string[] args)
	{
		string scene = Scenes.START;
		for (int i = 0; i < args.Length; i++) {
			switch (args[i]) {
			case "--platform":
				Application.platform = Enum.Parse<RuntimePlatform>(args[++i]);
				break;
			case "--screen":
				var size = args[++i].Split('x');
				Screen.width = int.Parse(size[0]);
				Screen.height = int.Parse(size[1]);
				break;
			case "--language":
				Application.systemLanguage = Enum.Parse<SystemLanguage>(args[++i]);
				break;
			default:
				scene = args[i];
				break;
			}
		}
		Scenes.Register();
		return scene;
	}

	/// <summary>Runs one command; false on quit.</summary>
	public static bool Run(string line)
	{
		var words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return true;
		string rest = line.Trim().Substring(words[0].Length).Trim();
		switch (words[0]) {
		case "click":
			Click(Find(words[1], words.Length > 2 ? int.Parse(words[2]) : 0));
			break;
		case "drag":
			Drag(Find(words[1], 0), new Vector2(Number(words[2]), Number(words[3])));
			break;
		case "scroll":
			Host.Scroll(new Vector2(0, Number(words[1])));
			Host.Step();
			break;
		case "gui":
			Host.ClickGuiButton(rest);
			Host.Step();
			break;
		case "wait":
			Host.Run(Number(words[1]));
			break;
		case "show":
			Console.Write(Show());
			break;
		case "quit":
			return false;
		default:
			Console.WriteLine("unknown command: " + words[0]);
			break;
		}
		return true;
	}

	static float Number(string word)
	{
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	/// <summary>The index-th active object whose name or path (whole from the root, or its end) is the given name.</summary>
	public static GameObject Find(string name, int index)
	{
		var found = ((Transform[])UnityEngine.Object.FindObjectsOfType(typeof(Transform)))
			.Where(t => ("/" + Path(t)).EndsWith("/" + name)).Select(t => t.gameObject).ToArray();
		if (index >= found.Length) throw new ArgumentException("no active object " + name + " #" + index);
		return found[index];
	}

	static string Path(Transform t)
	{
		return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
	}

	/// <summary>Where the object is on the screen, through the first camera (by depth) that sees its layer.</summary>
	public static Vector2 ScreenPoint(GameObject target)
	{
		var collider = target.GetComponent<Collider>();
		var point = collider != null ? collider.bounds.center : target.transform.position;
		var camera = Camera.allCameras.OrderByDescending(c => c.depth).First(c => (c.cullingMask & (1 << target.layer)) != 0);
		return camera.WorldToScreenPoint(point);
	}

	public static void Click(GameObject target)
	{
		Drag(target, Vector2.zero);
	}

	public static void Drag(GameObject target, Vector2 offset)
	{
		var start = ScreenPoint(target);
		Host.SetMouse(start, true);
		Host.Step();
		const int STEPS = 5;
		for (int i = 1; i <= STEPS && offset != Vector2.zero; i++) {
			Host.SetMouse(start + offset * ((float)i / STEPS), true);
			Host.Step();
		}
		Host.SetMouse(start + offset, false);
		Host.Step();
		// One more frame, so that what the release loaded has started.
		Host.Step();
	}

	/// <summary>Each active object with an enabled renderer, by path, with its text if it has one.</summary>
	public static string Show()
	{
		var text = new System.Text.StringBuilder();
		foreach (Renderer renderer in UnityEngine.Object.FindObjectsOfType(typeof(Renderer))) {
			if (!renderer.enabled) continue;
			var mesh = renderer.GetComponent<TextMesh>();
			text.AppendLine(Path(renderer.transform) + (mesh != null ? ": " + mesh.text : ""));
		}
		return text.ToString();
	}
}
