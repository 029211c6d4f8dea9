using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;

/// <summary>
/// The start: plays Unity's part for the game. It registers the game's scenes and prefabs, loads
/// scene 0 and runs frames of 1/60 s, reading typed commands from standard input.
/// </summary>
public static class Program
{
	public const string Help =
		"commands: wait SECONDS | frames N | tap NAME (or PATH/TO/NAME) | key KEY | hold KEY[+KEY...] SECONDS |\n" +
		"          drag DX DY | screen | offline | online | pause | resume | help | quit";

	public static int Main(string[] args)
	{
		Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
		string data = Path.Combine(Directory.GetCurrentDirectory(), "save");
		for (int i = 0; i < args.Length - 1; i++)
		{
			if (args[i] == "--data")
				data = args[i + 1];
		}

		Start(data);
		Console.WriteLine(Help);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#"))
				continue;
			if (line == "quit" || line == "exit")
				break;
			Console.WriteLine("> " + line);
			Console.Out.Flush();
			try
			{
				Console.WriteLine(Run(line));
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + e.Message);
			}
			Console.Out.Flush();
		}
		return 0;
	}

	/// <summary>
	/// Resets the engine stand-in onto that save folder, registers the game and loads scene 0.
	/// </summary>
	public static void Start(string dataPath)
	{
		EngineLoop.Reset();
		EngineLoop.PersistentDataPath = dataPath;
		Scenes.Register();
		EngineLoop.LoadLevelNow(0);
		EngineLoop.Frame();
	}

	/// <summary>
	/// Runs one typed command and returns what it prints.
	/// </summary>
	public static string Run(string line)
	{
		string[] parts = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		string arg = parts.Length > 1 ? parts[1] : null;
		switch (parts[0])
		{
		case "wait":
			EngineLoop.RunSeconds(float.Parse(arg, CultureInfo.InvariantCulture));
			return string.Empty;
		case "frames":
			EngineLoop.Frames(int.Parse(arg));
			return string.Empty;
		case "tap":
			return Tap(line.Substring(line.IndexOf(' ') + 1).Trim());
		case "key":
			Press(ParseKeys(arg), 0);
			return string.Empty;
		case "hold":
			Press(ParseKeys(arg), float.Parse(parts[2], CultureInfo.InvariantCulture));
			return string.Empty;
		case "drag":
			return Drag(float.Parse(arg, CultureInfo.InvariantCulture), float.Parse(parts[2], CultureInfo.InvariantCulture));
		case "screen":
			return ScreenText();
		case "offline":
			Application.internetReachability = NetworkReachability.NotReachable;
			EngineLoop.Frame();
			return "offline";
		case "online":
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			EngineLoop.Frame();
			return "online";
		case "pause":
			EngineLoop.SendApplicationPause(true);
			return string.Empty;
		case "resume":
			EngineLoop.SendApplicationPause(false);
			return string.Empty;
		case "help":
			return Help;
		}
		return "unknown command: " + parts[0] + "\n" + Help;
	}

	static KeyCode[] ParseKeys(string keys)
	{
		return keys.Split('+').Select(k => (KeyCode)Enum.Parse(typeof(KeyCode), k, true)).ToArray();
	}

	/// <summary>
	/// Holds the keys down for that long (at least one frame), then lets them go.
	/// </summary>
	static void Press(KeyCode[] keys, float seconds)
	{
		foreach (KeyCode key in keys)
			EngineLoop.SetKey(key, true);
		EngineLoop.Frame();
		if (seconds > 0)
			EngineLoop.RunSeconds(seconds);
		foreach (KeyCode key in keys)
			EngineLoop.SetKey(key, false);
		EngineLoop.Frame();
	}

	/// <summary>
	/// A mouse press and release on the collider of the named active object, at its centre as the
	/// camera that draws it sees it.
	/// </summary>
	public static string Tap(string name)
	{
		BoxCollider2D target = null;
		foreach (BoxCollider2D box in UnityEngine.Object.FindObjectsOfType<BoxCollider2D>())
		{
			if (box.enabled && (box.name == name || PathOf(box.transform).EndsWith("/" + name)))
			{
				target = box;
				break;
			}
		}
		if (target == null)
			return "no button named " + name + " on screen";

		Camera cam = CameraFor(target.gameObject);
		Vector3 center = target.transform.TransformPoint(new Vector3(target.offset.x, target.offset.y, 0));
		Vector3 screen = cam.WorldToScreenPoint(center);
		EngineLoop.SetMousePosition(screen);
		EngineLoop.SetMouseButton(0, true);
		EngineLoop.Frame();
		EngineLoop.SetMouseButton(0, false);
		EngineLoop.Frame();
		return "tapped " + PathOf(target.transform);
	}

	/// <summary>
	/// Presses the mouse at the screen's centre and moves it by DX, DY pixels over half a second.
	/// </summary>
	static string Drag(float dx, float dy)
	{
		Vector3 start = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
		EngineLoop.SetMousePosition(start);
		EngineLoop.SetMouseButton(0, true);
		EngineLoop.Frame();
		for (int i = 1; i <= 30; i++)
		{
			EngineLoop.SetMousePosition(start + new Vector3(dx, dy, 0) * (i / 30f));
			EngineLoop.Frame();
		}
		EngineLoop.SetMouseButton(0, false);
		EngineLoop.Frame();
		return "dragged";
	}

	static Camera CameraFor(GameObject go)
	{
		Camera best = null;
		foreach (Camera cam in Camera.allCameras)
		{
			if ((cam.cullingMask & (1 << go.layer)) != 0 && (best == null || cam.orthographic))
				best = cam;
		}
		return best ?? Camera.main;
	}

	static string PathOf(Transform tr)
	{
		return tr.parent == null ? tr.name : PathOf(tr.parent) + "/" + tr.name;
	}

	/// <summary>
	/// The texts of the active labels that are drawn, grouped by the screen (the child of the scene
	/// root) they sit on, top to bottom, then the GUI labels of the last frame.
	/// </summary>
	public static string ScreenText()
	{
		var groups = new SortedDictionary<string, List<KeyValuePair<Vector3, string>>>();
		foreach (TextMesh label in UnityEngine.Object.FindObjectsOfType<TextMesh>())
		{
			MeshRenderer renderer = label.GetComponent<MeshRenderer>();
			if (string.IsNullOrEmpty(label.text) || (renderer != null && !renderer.enabled) || label.name == "TextShadow")
				continue;
			Transform screen = label.transform;
			while (screen.parent != null && screen.parent.parent != null)
				screen = screen.parent;
			if (!groups.ContainsKey(screen.name))
				groups[screen.name] = new List<KeyValuePair<Vector3, string>>();
			groups[screen.name].Add(new KeyValuePair<Vector3, string>(label.transform.position, label.text.Replace("\n", " ")));
		}
		var lines = new List<string>();
		lines.Add("scene " + Application.loadedLevel + " (" + Application.loadedLevelName + ")");
		foreach (var group in groups)
		{
			var texts = group.Value.OrderByDescending(p => Math.Round(p.Key.y)).ThenBy(p => p.Key.x).Select(p => p.Value);
			lines.Add("[" + group.Key + "] " + string.Join(" | ", texts));
		}
		foreach (string label in EngineLoop.GuiLabels)
			lines.Add("[GUI] " + label);
		return string.Join("\n", lines);
	}
}
