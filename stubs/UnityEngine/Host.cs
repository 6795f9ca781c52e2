// Stand-in for the Unity engine's player loop, as the host API that the start (player/) and the tests drive:
// frames, script lifecycle, coroutines, Instantiate, Destroy, scene objects. Written for this game's scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Host
	{
		public const int ScreenWidth = 720, ScreenHeight = 1280;
		internal static List<GameObject> roots = new List<GameObject>();
		internal static int assetMode, frame;
		internal static double time;
		internal static List<Component> deferred;
		static List<Object> doomed = new List<Object>();
		static HashSet<Object> dying = new HashSet<Object>();
		static List<Coroutine> routines = new List<Coroutine>();
		static Dictionary<Tuple<Type, string, int>, MethodInfo> methods = new Dictionary<Tuple<Type, string, int>, MethodInfo>();

		public static IEnumerable<GameObject> Roots => roots.Where(g => !g.dead).ToList();

		public static void Reset()
		{
			// As a scene unload: OnDestroy runs for every live script; anything made meanwhile is dropped.
			foreach (var g in roots.ToList()) DestroyNow(g);
			foreach (var g in roots) foreach (var x in Tree(g)) Kill(x);
			Resources.Forget();
			roots.Clear(); doomed.Clear(); dying.Clear(); routines.Clear();
			deferred = null; assetMode = 0; frame = 0; time = 0;
			Time.deltaTime = 0;
			SceneManager.Forget();
			Input.Reset();
			PlayerPrefs.Forget();
		}

		public static void Frame(float deltaTime = 1f / 60f)
		{
			frame++;
			time += deltaTime;
			Time.deltaTime = deltaTime;
			Input.Step();
			for (bool more = true; more;)
			{
				more = false;
				foreach (var b in Behaviours())
					if (!b.dead && b.awoken && !b.started && b.enabled && b.go.activeInHierarchy) { b.started = more = true; Call(b, "Start"); }
			}
			var es = EventSystem.current;
			// A click goes to whatever is under the pointer on any release of button 0, wherever
			// the press began, unlike Unity's EventSystem, which clicks a Button only when the
			// press and the release both land on it.
			if (es != null && Input.GetMouseButtonUp(0)) es.Click(Input.mousePosition);
			foreach (var b in Behaviours()) if (Running(b)) Call(b, "Update");
			foreach (var c in routines.ToList())
				if (c.done || c.owner.dead || !c.owner.go.activeInHierarchy) c.done = true;
				else if (c.frame < frame && time + 1e-6 >= c.until) Step(c);
			routines.RemoveAll(c => c.done);
			foreach (var b in Behaviours()) if (Running(b)) Call(b, "LateUpdate");
			Flush();
			SceneManager.Flush();
		}

		public static void SetMouse(float x, float y, bool pressed) => Input.Set(x, y, pressed);

		public static Vector2 ScreenPosition(GameObject go)
		{
			var rt = go.transform as RectTransform;
			if (rt != null) return ScreenRect(rt).center;
			var cam = Camera.main;
			return cam != null ? cam.WorldToScreenPoint(go.transform.position) : go.transform.position;
		}

		public static Rect ScreenRect(RectTransform rt) => rt.ScreenRect();

		// As Unity quits: OnApplicationQuit to every script, then every object is destroyed (OnDestroy runs) and PlayerPrefs are saved.
		public static void Quit()
		{
			foreach (var b in Behaviours()) if (b.awoken && b.go.activeInHierarchy) Call(b, "OnApplicationQuit");
			foreach (var g in roots.ToList()) DestroyNow(g);
			PlayerPrefs.Save();
		}

		public static void Pause(bool paused)
		{
			foreach (var b in Behaviours()) if (b.awoken && b.go.activeInHierarchy) Call(b, "OnApplicationPause", paused);
		}

		// --- objects ---

		internal static List<GameObject> Tree(GameObject g, List<GameObject> acc = null)
		{
			acc = acc ?? new List<GameObject>();
			acc.Add(g);
			foreach (var k in g.transform.kids) Tree(k.go, acc);
			return acc;
		}
		internal static List<GameObject> Scene() => roots.ToList().SelectMany(g => Tree(g)).ToList();
		internal static List<Component> Components() => Scene().Where(g => g.activeInHierarchy).SelectMany(g => g.comps).ToList();
		static List<Behaviour> Behaviours() => Scene().SelectMany(g => g.comps).OfType<Behaviour>().ToList();
		static bool Running(Behaviour b) => !b.dead && b.started && b.enabled && b.go.activeInHierarchy;
		internal static void Kill(GameObject g) { g.dead = true; foreach (var c in g.comps) c.dead = true; }

		internal static void Build(Action build)
		{
			var made = deferred = new List<Component>();
			try { build(); } finally { deferred = null; }
			Awaken(made);
		}

		// Awake (then OnEnable) for new scripts of active scene objects; while a scene is built, after it.
		internal static void Awaken(List<Component> made)
		{
			if (deferred != null) { deferred.AddRange(made); return; }
			foreach (var c in made)
				if (c is Behaviour b && !b.dead && !b.awoken && !b.go.asset && b.go.activeInHierarchy) Wake(b);
		}
		static void Wake(Behaviour b)
		{
			b.awoken = true;
			Call(b, "Awake");
			if (b.enabled && !b.dead && b.go.activeInHierarchy) Call(b, "OnEnable");
		}

		internal static void Activate(GameObject g, bool on, bool top)
		{
			if (!top && !g.active) return;
			foreach (var b in g.comps.OfType<Behaviour>().ToList())
			{
				if (g.activeInHierarchy != on) return;
				if (b.dead) continue;
				if (!on) { if (b.awoken && b.enabled) Call(b, "OnDisable"); }
				else if (!b.awoken) { if (deferred == null) Wake(b); }
				else if (b.enabled) Call(b, "OnEnable");
			}
			foreach (var k in g.transform.kids.ToList()) Activate(k.go, on, false);
		}

		internal static Object Clone(Object original, Vector3? position, Quaternion rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			var src = original is Component oc ? oc.go : original as GameObject;
			// Only GameObjects and Components can be copied here; any other Object throws
			// NotSupportedException, unlike Unity, whose Instantiate also copies other engine
			// objects.
			if (src == null) throw new NotSupportedException("Instantiate of " + original.GetType().Name);
			var map = new Dictionary<Object, Object>();
			List<Component> from = new List<Component>(), made = new List<Component>();
			var copy = CopyTree(src, null, map, from, made);
			copy.name = src.name + "(Clone)";
			for (int i = 0; i < made.Count; i++) CopyFields(from[i], made[i], map);
			if (position.HasValue) { copy.transform.position = position.Value; copy.transform.rotation = rotation; }
			Awaken(made);
			return map[original];
		}

		static GameObject CopyTree(GameObject s, Transform parent, Dictionary<Object, Object> map, List<Component> from, List<Component> made)
		{
			var g = new GameObject(s.name) { tag = s.tag, active = s.active };
			if (s.transform is RectTransform) g.transform.Replace(new RectTransform());
			if (parent != null) { roots.Remove(g); g.transform.par = parent; parent.kids.Add(g.transform); }
			map[s] = g;
			for (int i = 0; i < s.comps.Count; i++)
			{
				var c = s.comps[i];
				var n = i == 0 ? g.transform : g.Attach((Component)Activator.CreateInstance(c.GetType(), true));
				map[c] = n;
				from.Add(c);
				made.Add(n);
			}
			foreach (var k in s.transform.kids) CopyTree(k.go, g.transform, map, from, made);
			return g;
		}

		// Copies what Unity serializes: all state of engine types; public and [SerializeField] fields of scripts.
		static void CopyFields(Object s, Object d, Dictionary<Object, Object> map)
		{
			for (var t = s.GetType(); t != typeof(Object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsNotSerialized && !f.IsInitOnly && !typeof(Delegate).IsAssignableFrom(f.FieldType)
						&& (t.Assembly == typeof(Object).Assembly || f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
						f.SetValue(d, Remap(f.GetValue(s), map));
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			Object n;
			if (v is Object o) return map.TryGetValue(o, out n) ? n : o;
			if (v is Events.UnityEvent e) return e.Copy(x => Remap(x, map));
			if (v is Array a)
			{
				var r = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) r.SetValue(Remap(a.GetValue(i), map), i);
				return r;
			}
			if (v is IList l && v.GetType().IsGenericType)
			{
				var r = (IList)Activator.CreateInstance(v.GetType());
				foreach (var x in l) r.Add(Remap(x, map));
				return r;
			}
			// Any other value, such as an instance of a script's own class or a dictionary, is
			// shared by reference between the original and the copy, unlike Unity, which gives the
			// copy its own deserialized instance of a serializable class and does not carry over
			// fields it cannot serialize.
			return v;
		}

		internal static void Destroy(Object o) { if (o != null && !doomed.Contains(o)) doomed.Add(o); }

		static void Flush()
		{
			while (doomed.Count > 0)
			{
				var l = doomed.ToList();
				doomed.Clear();
				foreach (var o in l) DestroyNow(o);
			}
		}

		internal static void DestroyNow(Object o)
		{
			if (o == null || !dying.Add(o)) return;
			try
			{
				var c = o as Component;
				if (o is GameObject g)
				{
					var tree = Tree(g);
					foreach (var x in tree) foreach (var b in x.comps.OfType<Behaviour>().ToList()) Bye(b);
					var t = g.transform;
					if (t.par != null) t.par.kids.Remove(t); else roots.Remove(g);
					foreach (var x in tree) Kill(x);
				}
				else if (o is Transform) Debug.LogError("Destroying the transform component is not permitted.");
				else if (c != null) { if (c is Behaviour b) Bye(b); c.go.comps.Remove(c); c.dead = true; }
				else o.dead = true;
			}
			finally { dying.Remove(o); }
		}

		static void Bye(Behaviour b)
		{
			if (b.dead || !b.awoken) return;
			if (b.enabled && b.go.activeInHierarchy) Call(b, "OnDisable");
			Call(b, "OnDestroy");
		}

		// --- scripts ---

		internal static MethodInfo Method(Type type, string name, int args)
		{
			var key = Tuple.Create(type, name, args);
			MethodInfo m = null;
			if (methods.TryGetValue(key, out m)) return m;
			for (var t = type; m == null && t != typeof(Component); t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && (args < 0 ? x.GetParameters().Length <= 1 : x.GetParameters().Length == args));
			return methods[key] = m;
		}

		// Like Unity, an exception in a script callback is logged and the frame goes on.
		internal static void Call(Behaviour b, string name, object arg = null)
		{
			var m = Method(b.GetType(), name, arg == null ? 0 : 1);
			if (m == null) return;
			try { m.Invoke(b, arg == null ? null : new[] { arg }); }
			catch (TargetInvocationException e) { Log(e.InnerException); }
		}

		internal static void Log(Exception e) => Console.Error.WriteLine(e);

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (!owner.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = owner, it = routine };
			routines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			c.frame = frame;
			bool more = false;
			try { more = c.it.MoveNext(); } catch (Exception e) { Log(e); }
			if (!more) { c.done = true; return; }
			var w = c.it.Current as WaitForSeconds;
			// Any yielded value other than WaitForSeconds, including a nested IEnumerator or
			// another Coroutine, only waits one frame here, unlike Unity, which runs a nested
			// routine and resumes only after it has finished.
			c.until = w == null ? 0 : time + w.seconds;
		}
	}
}
