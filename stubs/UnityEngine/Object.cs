// Stand-in for Unity's UnityEngine object model (Object, GameObject, Component, Behaviour, MonoBehaviour, coroutines): keeps state only, written for this game's scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	public class Object
	{
		[NonSerialized] string nm;
		[NonSerialized] internal bool dead;

		public string name
		{
			get { return this is Component c ? c.gameObject.name : nm; }
			set { if (this is Component c) c.gameObject.name = value; else nm = value; }
		}

		// Like Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			bool an = (object)a == null || a.dead, bn = (object)b == null || b.dead;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => (o == null || o is Object) && this == (Object)o;
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name + " (" + GetType().FullName + ")";

		public static Object Instantiate(Object original) => Host.Clone(original, null, Quaternion.identity);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Host.Clone(original, position, rotation);
		public static void Destroy(Object obj) => Host.Destroy(obj);
		public static void DestroyImmediate(Object obj) => Host.DestroyNow(obj);
		public static void DontDestroyOnLoad(Object target)
		{
			var g = target is Component c ? c.gameObject : target as GameObject;
			if (g != null) g.transform.root.go.keep = true;
		}
		public static T FindObjectOfType<T>() where T : Object => Host.Components().OfType<T>().FirstOrDefault();
	}

	public sealed class GameObject : Object
	{
		[NonSerialized] internal List<Component> comps = new List<Component>();
		[NonSerialized] internal bool asset, keep, active = true;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			asset = Host.assetMode > 0;
			Attach(new Transform());
			if (!asset) Host.roots.Add(this);
		}

		/// <summary>
		/// Any string is accepted as a tag here, unlike Unity, which throws when the tag is not
		/// defined in the project's tag list.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public Transform transform => (Transform)comps[0];
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.par == null || transform.par.go.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			if (!asset && was != activeInHierarchy) Host.Activate(this, value, true);
		}

		internal T Attach<T>(T c) where T : Component { c.go = this; comps.Add(c); return c; }

		public T AddComponent<T>() where T : Component
		{
			if (typeof(Transform).IsAssignableFrom(typeof(T)))
			{
				if (!(transform is RectTransform)) transform.Replace(new RectTransform());
				return transform as T;
			}
			var c = Attach((T)Activator.CreateInstance(typeof(T), true));
			if (c is UI.Graphic) AddComponent<RectTransform>();
			Host.Awaken(new List<Component> { c });
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (var c in comps) if (c is T t) return t;
			return default(T);
		}

		public T[] GetComponents<T>() => comps.OfType<T>().ToArray();

		public T GetComponentInChildren<T>() => Host.Tree(this).Where(g => g.activeInHierarchy).SelectMany(g => g.comps).OfType<T>().FirstOrDefault();

		// Calls the named method (any visibility, no argument or the one given) on every script of this object.
		public void SendMessage(string methodName, object value = null)
		{
			bool any = false;
			foreach (var b in comps.OfType<MonoBehaviour>().ToList())
			{
				var m = Host.Method(b.GetType(), methodName, -1);
				if (m == null) continue;
				any = true;
				try { m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value }); }
				catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
			}
			if (!any) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name) => Host.Scene().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject go;
		public GameObject gameObject => go;
		public Transform transform => go.transform;
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public T GetComponent<T>() => go.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		bool on = true;
		[NonSerialized] internal bool awoken, started;
		public bool enabled
		{
			get { return on; }
			set
			{
				if (on == value) return;
				on = value;
				if (awoken && go.activeInHierarchy) Host.Call(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);
		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator it;
		internal bool done;
		internal int frame;
		internal double until;
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
