// Stand-in for Unity's UnityEngine.SceneManagement: scenes are what the start registers; a load takes effect at the end of the frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static string active = "", pending;

		public static void Register(string name, Action build) => scenes[name] = build;
		public static Scene GetActiveScene() => new Scene { name = active };

		public static void LoadScene(string sceneName)
		{
			if (scenes.ContainsKey(sceneName)) pending = sceneName;
			else Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been registered");
		}

		internal static void Forget() { scenes.Clear(); active = ""; pending = null; }

		// Destroys every object not kept by DontDestroyOnLoad (OnDestroy runs), then builds the new scene.
		internal static void Flush()
		{
			if (pending == null) return;
			var name = pending;
			pending = null;
			foreach (var g in Host.roots.ToList()) if (!g.keep) Host.DestroyNow(g);
			active = name;
			Host.Build(scenes[name]);
			// Kept objects stand after the scene's own, as in Unity's hierarchy, so a fade over them stays on top.
			var kept = Host.roots.Where(g => g.keep).ToList();
			Host.roots.RemoveAll(g => g.keep);
			Host.roots.AddRange(kept);
		}
	}
}
