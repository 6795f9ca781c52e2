// Stand-in for Unity's UnityEngine static services (Time, Input, Application, Debug, PlayerPrefs, Resources), written for this game's scripts.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	// One pointer (mouse button 0); Host.SetMouse gives the state of the next frame.
	public static class Input
	{
		static Vector3 next, pos;
		static bool nextDown, down, was;
		internal static void Set(float x, float y, bool pressed) { next = new Vector3(x, y, 0); nextDown = pressed; }
		internal static void Step() { pos = next; was = down; down = nextDown; }
		internal static void Reset() { next = pos = Vector3.zero; nextDown = down = was = false; }
		public static Vector3 mousePosition => pos;
		public static bool GetMouseButtonDown(int button) => button == 0 && down && !was;
		public static bool GetMouseButtonUp(int button) => button == 0 && !down && was;
	}

	public static class Application
	{
		public static int targetFrameRate { get; set; } = -1;

		// From PANEL_DATA_PATH, else ~/.panel-data; created when missing.
		public static string persistentDataPath
		{
			get
			{
				var p = Environment.GetEnvironmentVariable("PANEL_DATA_PATH");
				if (string.IsNullOrEmpty(p)) p = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".panel-data");
				Directory.CreateDirectory(p);
				return p;
			}
		}

		public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
		public static void CaptureScreenshot(string filename) => File.WriteAllBytes(Path.Combine(persistentDataPath, filename), Texture2D.Blank);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
	}

	// A string store kept in memory, written by Save (and at quit) to a file in persistentDataPath,
	// one "key value" line each (URL-escaped); read at first use after start or Host.Reset.
	public static class PlayerPrefs
	{
		static Dictionary<string, string> d;
		static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
		static Dictionary<string, string> D
		{
			get
			{
				if (d != null) return d;
				d = new Dictionary<string, string>();
				if (File.Exists(FilePath))
					foreach (var kv in File.ReadAllLines(FilePath).Select(l => l.Split(' ')).Where(kv => kv.Length == 2))
						d[Uri.UnescapeDataString(kv[0])] = Uri.UnescapeDataString(kv[1]);
				return d;
			}
		}
		internal static void Forget() => d = null;
		public static bool HasKey(string key) => D.ContainsKey(key);
		public static string GetString(string key) { string v; return D.TryGetValue(key, out v) ? v : ""; }
		public static void SetString(string key, string value) => D[key] = value;
		public static void DeleteAll() => D.Clear();
		public static void Save() => File.WriteAllLines(FilePath, D.Select(p => Uri.EscapeDataString(p.Key) + " " + Uri.EscapeDataString(p.Value)));
	}

	// Serves what the start registered; each asset is built once, at its first Load, in asset mode
	// (GameObjects made then are prefabs: outside any scene, never awake).
	public static class Resources
	{
		static Dictionary<string, Func<Object>> builds = new Dictionary<string, Func<Object>>();
		static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static void Register(string path, Func<Object> build) { builds[path] = build; loaded.Remove(path); }

		public static Object Load(string path)
		{
			Object o;
			Func<Object> build;
			if (loaded.TryGetValue(path, out o)) return o;
			if (!builds.TryGetValue(path, out build)) return null;
			Host.assetMode++;
			try { o = build(); } finally { Host.assetMode--; }
			return loaded[path] = o;
		}

		internal static void Forget()
		{
			foreach (var o in loaded.Values.Where(o => o != null))
				if (o is GameObject g) foreach (var x in Host.Tree(g)) Host.Kill(x);
				else o.dead = true;
			builds.Clear();
			loaded.Clear();
		}
	}
}
