// The host: plays Unity's part for the game. It boots scene 0, runs the frame loop and reads
// commands from standard input, one a line (see README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		// Parsing and printing use the invariant culture, so "wait 0.5" reads as half a second on
		// any machine locale.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		string prefs = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "KartGame", "prefs.json");
		// A value is needed after --prefs, so a trailing --prefs is ignored; if it is given twice,
		// the last one wins.
		for (int i = 0; i + 1 < args.Length; i++)
		{
			if (args[i] == "--prefs") prefs = args[i + 1];
		}
		string baseDir = AppContext.BaseDirectory;
		Resources.root = Path.Combine(baseDir, "Resources");
		Settings.Load(Path.Combine(baseDir, "ProjectSettings.json"));
		PlayerPrefs.Open(prefs);
		// The builder is set before the first load; for level 0, Scenes.Build makes the menu.
		Engine.SceneBuilder = Scenes.Build;
		Engine.LoadLevelNow(0);

		string line;
		while (!Application.quitRequested && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0) continue;
			// The echo marks which command produced the output lines that follow.
			Console.WriteLine("> " + line);
			// Empty entries are dropped, so repeated spaces between words are harmless. The
			// trimmed line is non-empty, so cmd[0] exists.
			Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
		}
		// When input runs out, the game is still quit; a quit request from a command skips this
		// call.
		if (!Application.quitRequested) Application.Quit();
		return 0;
	}

	static void Run(string[] cmd)
	{
		switch (cmd[0])
		{
			case "wait":
				// Seconds become whole frames, so a FrameTime of 0.02 turns "wait 1" into 50
				// frames. The loop stops early once a frame requests a quit.
				int frames = (int)Math.Round(float.Parse(cmd[1]) / Engine.FrameTime);
				for (int i = 0; i < frames && !Application.quitRequested; i++) Engine.RunFrame();
				break;
			case "show":
				Display.Show();
				break;
			case "click":
				// Names match what show prints, including the NAME#2 suffixes for duplicates.
				GameObject target = Display.Find(cmd[1]);
				if (target == null) Console.WriteLine("nothing named " + cmd[1] + " takes a click");
				else target.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
				break;
			case "drag":
				Drag(cmd[1], float.Parse(cmd[2]));
				break;
			case "key":
				// Escape is the only named key; any other key name still runs one frame.
				if (cmd[1] == "escape") Input.PressKey(KeyCode.Escape);
				Engine.RunFrame();
				break;
			case "steer":
				Steer(float.Parse(cmd[1]));
				break;
			case "background":
				// Only a pause of true is broadcast; nothing here resumes the game.
				Engine.Broadcast("OnApplicationPause", true);
				break;
			case "quit":
				Application.Quit();
				break;
			default:
				Console.WriteLine("unknown command " + cmd[0]);
				break;
		}
	}

	/// <summary>Press, drag start, the drag spread over five frames, drag end, release.</summary>
	static void Drag(string name, float dx)
	{
		GameObject target = Display.Find(name);
		if (target == null)
		{
			Console.WriteLine("nothing named " + name + " takes a drag");
			return;
		}
		target.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		target.SendMessage("OnDragStart", null, SendMessageOptions.DontRequireReceiver);
		// The distance is split into five equal steps: "drag X 100" sends five OnDrag calls of
		// (20, 0), each after a frame.
		for (int i = 0; i < 5; i++)
		{
			Engine.RunFrame();
			target.SendMessage("OnDrag", new Vector2(dx / 5f, 0f), SendMessageOptions.DontRequireReceiver);
		}
		target.SendMessage("OnDragEnd", null, SendMessageOptions.DontRequireReceiver);
		target.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>The tilt, and a touch held on the side the steering points to, as far from the middle as X says.</summary>
	static void Steer(float x)
	{
		Input.acceleration = new Vector3(x, 0f, 0f);
		Input.heldTouches.Clear();
		if (x != 0f)
		{
			// This maps x from -1..1 across the screen width: on an 800-pixel screen, x = 0.5
			// touches at 600. An x of 0 leaves no touch held.
			float px = Screen.width * (x + 1f) / 2f;
			Input.heldTouches.Add(new Touch { position = new Vector2(px, Screen.height * 0.5f) });
		}
	}
}
