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

	/// <summary>
	/// A player's hand leaves the screen or the key a moment before the next touch: the game runs
	/// that long after each tap and key press, so screens finish coming and going.
	/// </summary>
	const float Settle = 0.5f;

	public static int Main(string[] args)
	{
		Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
		string data = Path.Combine(Directory.GetCurrentDirectory(), "save");
		for (int i = 0; i < args.Length - 1; i++)
		{
			if (args[i] == "--data")
				data = args[i + 1];
		}

		Start(data, !args.Contains("--offline"));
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
	public static void Start(string dataPath, bool online = true)
	{
		EngineLoop.Reset();
		EngineLoop.PersistentDataPath = dataPath;
		if (!online)
			Application.internetReachability = NetworkReachability.NotReachable;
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
	/// Holds the keys down for that long (at least one frame), then lets them go; a plain key press
	/// settles like a tap.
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
		if (seconds > 0)
			EngineLoop.Frame();
		else
			EngineLoop.RunSeconds(Settle);
	}

	/// <summary>
	/// A mouse press and release on the collider of the named active object, at its centre as the
	/// camera that draws it sees it.
	/// </summary>
	public static string Tap(string name)
	{
		// Of several buttons of that name, the one a tap at its centre really reaches.
		BoxCollider2D target = null;
		Vector3 screen = Vector3.zero;
		foreach (BoxCollider2D box in UnityEngine.Object.FindObjectsOfType<BoxCollider2D>())
		{
			if (!box.enabled || !Matches(box.transform, name))
				continue;
			Camera cam = CameraFor(box.gameObject);
			Vector3 center = box.transform.TransformPoint(new Vector3(box.offset.x, box.offset.y, 0));
			if (target == null || Physics2D.OverlapPoint(center) == box)
			{
				target = box;
				screen = cam.WorldToScreenPoint(center);
			}
		}
		if (target == null)
			return "no button named " + name + " on screen";

		EngineLoop.SetMousePosition(screen);
		EngineLoop.SetMouseButton(0, true);
		EngineLoop.Frame();
		EngineLoop.SetMouseButton(0, false);
		EngineLoop.RunSeconds(Settle);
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

	/// <summary>
	/// "a/b/btn" names the button btn with an a and, below it, a b among its parents.
	/// </summary>
	static bool Matches(Transform tr, string name)
	{
		string[] parts = name.Split('/');
		if (tr.name != parts[parts.Length - 1])
			return false;
		int i = parts.Length - 2;
		for (Transform p = tr.parent; p != null && i >= 0; p = p.parent)
		{
			if (p.name == parts[i])
				i--;
		}
		return i < 0;
	}

	static string PathOf(Transform tr)
	{
		return tr.parent == null ? tr.name : PathOf(tr.parent) + "/" + tr.name;
	}

	/// <summary>
	/// The texts of the active labels that are drawn, grouped by the screen (the child of the scene
	/// root) they sit on, top to bottom; a label on a button is followed by the button's name in
	/// brackets, and a button without a label shows its name. Then the GUI labels of the last frame.
	/// </summary>
	public static string ScreenText()
	{
		var groups = new SortedDictionary<string, List<KeyValuePair<Vector3, string>>>();
		foreach (TextMesh label in UnityEngine.Object.FindObjectsOfType<TextMesh>())
		{
			MeshRenderer renderer = label.GetComponent<MeshRenderer>();
			if (string.IsNullOrEmpty(label.text) || (renderer != null && !renderer.enabled) || label.name == "TextShadow")
				continue;
			BoxCollider2D button = label.GetComponentInParent<BoxCollider2D>();
			string text = label.text.Replace("\n", " ");
			AddTo(groups, label.transform, button != null && button.enabled ? text + " (" + button.name + ")" : text);
		}
		foreach (BoxCollider2D button in UnityEngine.Object.FindObjectsOfType<BoxCollider2D>())
		{
			if (button.enabled && button.name != "input_eater" && button.GetComponentInChildren<TextMesh>() == null)
				AddTo(groups, button.transform, "(" + button.name + ")");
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

	static void AddTo(SortedDictionary<string, List<KeyValuePair<Vector3, string>>> groups, Transform tr, string text)
	{
		// Parked off the screen counts as hidden.
		Camera cam = CameraFor(tr.gameObject);
		Vector3 view = cam != null ? cam.WorldToViewportPoint(tr.position) : new Vector3(0.5f, 0.5f, 1);
		if (view.x < -0.01f || view.x > 1.01f || view.y < -0.01f || view.y > 1.01f || view.z < 0)
			return;
		Transform screen = tr;
		while (screen.parent != null && screen.parent.parent != null)
			screen = screen.parent;
		if (!groups.ContainsKey(screen.name))
			groups[screen.name] = new List<KeyValuePair<Vector3, string>>();
		groups[screen.name].Add(new KeyValuePair<Vector3, string>(tr.position, text));
	}
}
