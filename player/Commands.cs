// The player's commands (see README.md), one a line; tests can run them too.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Panel.Player
{
	public static class Commands
	{
		public static TextWriter Out = Console.Out;
		public const float Step = 1f / 60f;
		public const int DragFrames = 6;

		/// <summary>Registers the scenes and loads the first one (one frame).</summary>
		public static void Start(string scene = "Title")
		{
			Scenes.Register();
			SceneManager.LoadScene(scene);
			Host.Frame(Step);
		}

		/// <summary>Runs one command line; false once the program should end (quit).</summary>
		public static bool Run(string line)
		{
			var a = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (a.Length == 0 || a[0].StartsWith("#")) return true;
			try
			{
				switch (a[0])
				{
				case "tap": Tap(F(a[1]), F(a[2])); break;
				case "drag": Drag(F(a[1]), F(a[2]), F(a[3]), F(a[4])); break;
				case "click":
					var name = string.Join(" ", a.Skip(1));
					var go = Find(name);
					if (go == null) Out.WriteLine("no active object named " + name);
					else { var p = Host.ScreenPosition(go); Tap(p.x, p.y); }
					break;
				case "wait": Wait(F(a[1])); break;
				case "show": Out.Write(Show()); break;
				case "send":
					var target = GameObject.Find(a[1]);
					if (target == null) Out.WriteLine("no object named " + a[1]);
					else target.SendMessage(a[2]);
					break;
				case "pause": Host.Pause(true); break;
				case "resume": Host.Pause(false); break;
				case "quit": Host.Quit(); return false;
				default: Out.WriteLine("unknown command: " + a[0] + " (tap X Y, drag X1 Y1 X2 Y2, click NAME, wait S, show, send OBJECT METHOD, pause, resume, quit)"); break;
				}
			}
			catch (IndexOutOfRangeException) { Out.WriteLine("missing argument: " + line); }
			catch (FormatException) { Out.WriteLine("bad number: " + line); }
			catch (Exception e) { Out.WriteLine("error: " + e); }
			return true;
		}

		static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

		public static void Tap(float x, float y)
		{
			Host.SetMouse(x, y, true);
			Host.Frame(Step);
			Host.SetMouse(x, y, false);
			Host.Frame(Step);
		}

		public static void Drag(float x1, float y1, float x2, float y2)
		{
			Host.SetMouse(x1, y1, true);
			Host.Frame(Step);
			for (int i = 1; i <= DragFrames; i++)
			{
				float t = (float)i / DragFrames;
				Host.SetMouse(x1 + (x2 - x1) * t, y1 + (y2 - y1) * t, true);
				Host.Frame(Step);
			}
			Host.SetMouse(x2, y2, false);
			Host.Frame(Step);
		}

		public static void Wait(float seconds)
		{
			for (int n = Mathf.RoundToInt(seconds / Step); n > 0; n--) Host.Frame(Step);
		}

		/// <summary>The active object of that name, UI first (the topmost), else any with a screen position.</summary>
		public static GameObject Find(string name)
		{
			var all = Active().Where(g => g.name == name).ToList();
			return all.LastOrDefault(g => g.GetComponent<RectTransform>() != null) ?? all.FirstOrDefault();
		}

		static IEnumerable<GameObject> Active()
		{
			var stack = new Stack<Transform>(Host.Roots.Reverse().Select(g => g.transform));
			while (stack.Count > 0)
			{
				var t = stack.Pop();
				if (!t.gameObject.activeSelf) continue;
				yield return t.gameObject;
				for (int i = t.childCount - 1; i >= 0; i--) stack.Push(t.GetChild(i));
			}
		}

		/// <summary>The screen: scene name, then each active object that shows something, indented by depth.</summary>
		public static string Show()
		{
			var sb = new StringBuilder("scene " + SceneManager.GetActiveScene().name + "\n");
			foreach (var r in Host.Roots) Show(sb, r.transform, 1);
			return sb.ToString();
		}

		static bool Show(StringBuilder sb, Transform t, int depth)
		{
			var g = t.gameObject;
			if (!g.activeSelf) return false;
			var what = new List<string>();
			bool ui = g.GetComponent<RectTransform>() != null;
			bool world = false;
			foreach (var gr in g.GetComponents<Graphic>())
			{
				var img = gr as Image;
				var txt = gr as Text;
				if (img != null) what.Add("sprite=" + (img.sprite != null ? img.sprite.name : "none"));
				else if (txt != null) what.Add("text=\"" + txt.text.Replace("\n", "\\n") + "\"");
				else what.Add(gr.GetType().Name);
				if (gr.color != Color.white) what.Add("color=" + C(gr.color));
				if (!gr.enabled) what.Add("(off)");
			}
			var b = g.GetComponent<Button>();
			if (b != null) what.Add("button=" + (b.enabled ? "on" : "off"));
			var sr = g.GetComponent<SpriteRenderer>();
			if (sr != null && sr.enabled)
			{
				world = true;
				what.Add("sprite=" + (sr.sprite != null ? sr.sprite.name : "none"));
				if (sr.color != Color.white) what.Add("color=" + C(sr.color));
			}
			var mr = g.GetComponent<MeshRenderer>();
			if (mr != null && mr.sharedMaterial != null) { world = true; what.Add("material=" + mr.sharedMaterial.name); }
			var mf = g.GetComponent<MeshFilter>();
			if (mf != null && mf.mesh != null && Connected(mf.mesh.uv2)) { world = true; what.Add("connected"); }
			var ps = g.GetComponent<ParticleSystem>();
			if (ps != null && ps.isPlaying) { world = true; what.Add("particles"); }
			int shots = 0;
			foreach (var au in g.GetComponents<AudioSource>())
				if (!au.isPlaying) continue;
				else if (au.clip == null) shots++;
				else what.Add("playing " + au.clip.name + (au.loop ? " (loop)" : ""));
			if (shots > 0) what.Add("+" + shots + " short sound" + (shots > 1 ? "s" : ""));
			var sb2 = new StringBuilder();
			bool children = false;
			for (int i = 0; i < t.childCount; i++) children |= Show(sb2, t.GetChild(i), depth + 1);
			if (!ui && what.Count == 0 && !children) return false;
			sb.Append(' ', depth * 2 - 2).Append(g.name);
			if (ui || world)
			{
				var p = Host.ScreenPosition(g);
				sb.AppendFormat(CultureInfo.InvariantCulture, " ({0:0},{1:0})", p.x, p.y);
			}
			float z = t.localEulerAngles.z % 360f;
			if (z < 0) z += 360f;
			if (z > 0.5f && z < 359.5f) what.Add("rot=" + z.ToString("0", CultureInfo.InvariantCulture));
			if (ui && t.localScale.x != 1f) what.Add("scale=" + t.localScale.x.ToString("0.##", CultureInfo.InvariantCulture));
			foreach (var w in what) sb.Append(' ').Append(w);
			sb.Append('\n').Append(sb2);
			return true;
		}

		static bool Connected(Vector2[] uv)
		{
			return uv != null && uv.Length > 0 && !uv.SequenceEqual(ConnectUV.None);
		}

		static string C(Color c)
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:0.##},{1:0.##},{2:0.##},{3:0.##})", c.r, c.g, c.b, c.a);
		}
	}
}
