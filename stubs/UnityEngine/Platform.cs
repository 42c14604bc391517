// Stand-in for the Unity engine's platform side: Debug, Input, Application, Screen, SystemInfo,
// PlayerPrefs (a plain JSON file) and the project settings (layers, scenes).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public enum KeyCode { Escape }

	public struct Touch
	{
		public Vector2 position;
	}

	/// <summary>Input as the host sets it: keys pressed this frame, the tilt and held touches.</summary>
	public static class Input
	{
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		public static readonly List<Touch> heldTouches = new List<Touch>();
		public static Vector3 acceleration { get; set; }
		public static void PressKey(KeyCode key) { down.Add(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static int touchCount { get { return heldTouches.Count; } }
		public static Touch GetTouch(int index) { return heldTouches[index]; }
		internal static void EndFrame() { down.Clear(); }
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		/// <summary>
		/// Fixed at true, whereas Unity reports false in edit mode.
		/// </summary>
		public static bool isPlaying { get { return true; } }
		public static bool quitRequested { get; private set; }

		public static void LoadLevel(int index) { Engine.pendingLevel = index; }
		public static void LoadLevel(string name) { LoadLevel(Settings.Scene(name)); }
		public static AsyncOperation LoadLevelAsync(int index)
		{
			LoadLevel(index);
			return Engine.pendingAsync = new AsyncOperation();
		}
		public static void Quit()
		{
			quitRequested = true;
			Engine.Broadcast("OnApplicationQuit", null);
			PlayerPrefs.Save();
		}
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	/// <summary>Figures of a mid-range phone unless the host sets others.</summary>
	public static class Screen
	{
		public static int width = 800;
		public static int height = 480;
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	public static class SystemInfo
	{
		public static int systemMemorySize = 1024;
		public static int graphicsMemorySize = 256;
	}

	/// <summary>The project's settings file: layer names and the scene list.</summary>
	public static class Settings
	{
		internal static Dictionary<string, int> layers = new Dictionary<string, int>();
		internal static List<string> scenes = new List<string>();

		public static void Load(string path)
		{
			using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path)))
			{
				layers = doc.RootElement.GetProperty("layers").EnumerateObject().ToDictionary(p => p.Name, p => p.Value.GetInt32());
				scenes = doc.RootElement.GetProperty("scenes").EnumerateArray().Select(e => e.GetString()).ToList();
			}
		}
		public static int Layer(string name)
		{
			int layer;
			return layers.TryGetValue(name, out layer) ? layer : -1;
		}
		public static int Scene(string name) { return scenes.IndexOf(name); }
	}

	/// <summary>Kept in a plain JSON file of ints, floats and strings; written on Save.</summary>
	public static class PlayerPrefs
	{
		static string file;
		static Dictionary<string, int> ints = new Dictionary<string, int>();
		static Dictionary<string, float> floats = new Dictionary<string, float>();
		static Dictionary<string, string> strings = new Dictionary<string, string>();

		class Store
		{
			public Dictionary<string, int> ints { get; set; }
			public Dictionary<string, float> floats { get; set; }
			public Dictionary<string, string> strings { get; set; }
		}

		public static void Open(string path)
		{
			file = path;
			ints.Clear();
			floats.Clear();
			strings.Clear();
			if (!File.Exists(path)) return;
			Store s = JsonSerializer.Deserialize<Store>(File.ReadAllText(path));
			ints = s.ints ?? ints;
			floats = s.floats ?? floats;
			strings = s.strings ?? strings;
		}

		public static void Save()
		{
			// Until Open names a file nothing is written, while Unity persists prefs without being
			// told where.
			if (file == null) return;
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
			File.WriteAllText(file, JsonSerializer.Serialize(new Store { ints = ints, floats = floats, strings = strings },
				new JsonSerializerOptions { WriteIndented = true }));
		}

		public static bool HasKey(string key) { return ints.ContainsKey(key) || floats.ContainsKey(key) || strings.ContainsKey(key); }
		public static void DeleteKey(string key) { ints.Remove(key); floats.Remove(key); strings.Remove(key); }
		public static int GetInt(string key, int defaultValue = 0) { int v; return ints.TryGetValue(key, out v) ? v : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { float v; return floats.TryGetValue(key, out v) ? v : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { string v; return strings.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { DeleteKey(key); ints[key] = value; }
		public static void SetFloat(string key, float value) { DeleteKey(key); floats[key] = value; }
		public static void SetString(string key, string value) { DeleteKey(key); strings[key] = value; }
	}
}
