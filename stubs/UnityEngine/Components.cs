// Stand-in for Unity's UnityEngine components and assets (Camera, Physics, BoxCollider, renderers, Mesh, Material,
// Sprite, Texture2D, Animator, ParticleSystem, AudioSource, AudioClip): keeps state only, written for this game's scripts.
using System;
using System.Linq;

namespace UnityEngine
{
	// Orthographic, looking along +z; orthographicSize is half the screen height in world units.
	public sealed class Camera : Behaviour
	{
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5;
		public static Camera main => Host.Components().OfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera");
		float Unit => 2 * orthographicSize / Host.ScreenHeight;

		/// <summary>
		/// This stub always maps as an unrotated orthographic camera, whatever orthographic is set
		/// to; Unity uses a perspective projection when it is false.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			var c = transform.position;
			return new Vector3(c.x + (p.x - Host.ScreenWidth / 2f) * Unit, c.y + (p.y - Host.ScreenHeight / 2f) * Unit, c.z + p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			var c = transform.position;
			return new Vector3((w.x - c.x) / Unit + Host.ScreenWidth / 2f, (w.y - c.y) / Unit + Host.ScreenHeight / 2f, w.z - c.z);
		}
		public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), Vector3.forward);
	}

	public struct RaycastHit
	{
		public Transform transform { get; internal set; }
	}

	public static class Physics
	{
		// The nearest box collider (position and scale of its object, no rotation) whose x/y extent holds the ray.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			// Unlike Unity, which tests every kind of 3D collider, only BoxColliders count here,
			// and a ray with no z direction never hits.
			hitInfo = default(RaycastHit);
			float best = float.MaxValue;
			if (ray.direction.z == 0) return false;
			foreach (var b in Host.Components().OfType<BoxCollider>())
			{
				var t = b.transform;
				Vector3 s = t.lossy, c = t.position + Vector3.Scale(b.center, s), h = Vector3.Scale(b.size, s) * .5f;
				var p = ray.origin + ray.direction * ((c.z - ray.origin.z) / ray.direction.z);
				float d = (c.z - Math.Abs(h.z) - ray.origin.z) / ray.direction.z;
				if (Math.Abs(p.x - c.x) <= Math.Abs(h.x) && Math.Abs(p.y - c.y) <= Math.Abs(h.y) && d >= 0 && d < best) { best = d; hitInfo.transform = t; }
			}
			return hitInfo.transform != null;
		}
	}

	public sealed class BoxCollider : Component
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public int sortingOrder { get; set; }
		public Material sharedMaterial { get; set; }
	}

	public sealed class MeshRenderer : Renderer { }

	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public sealed class MeshFilter : Component
	{
		Mesh m;
		[NonSerialized] bool own;
		// As in Unity, the first read gives this filter a copy of its own.
		public Mesh mesh
		{
			// This copy keeps only name, uv2 and colors; Unity's copy carries the whole mesh and
			// appends " Instance" to its name.
			get { if (!own) { m = m == null ? new Mesh() : new Mesh { name = m.name, uv2 = m.uv2, colors = m.colors }; own = true; } return m; }
			set { m = value; own = true; }
		}
	}

	public sealed class Mesh : Object
	{
		Vector2[] u;
		Color[] c;
		public Vector2[] uv2 { get { return (Vector2[])u?.Clone(); } set { u = (Vector2[])value?.Clone(); } }
		public Color[] colors { get { return (Color[])c?.Clone(); } set { c = (Color[])value?.Clone(); } }
	}

	public class Material : Object
	{
		public Material(string name) { this.name = name; }
	}

	public sealed class Texture2D : Object
	{
		internal static readonly byte[] Blank = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR42mNgAAIAAAUAAen63NgAAAAASUVORK5CYII=");
		internal Texture2D() { }
		/// <summary>
		/// Every texture gives the same fixed bytes here, while Unity encodes the texture's own
		/// pixels.
		/// </summary>
		public byte[] EncodeToPNG() => (byte[])Blank.Clone();
	}

	public sealed class Sprite : Object
	{
		Sprite() { }
		public Texture2D texture { get; private set; }
		public static Sprite Create(string name) => new Sprite { name = name, texture = new Texture2D { name = name } };
	}

	public sealed class Animator : Behaviour
	{
		[field: NonSerialized] public string stateName { get; private set; }
		public void Play(string stateName, int layer = -1, float normalizedTime = 0) => this.stateName = stateName;
		public void Stop() => stateName = null;
	}

	public sealed class ParticleSystem : Component
	{
		[NonSerialized] bool on;
		public bool isPlaying => on;
		public void Play() => on = true;
		public void Stop() => on = false;
	}

	public sealed class AudioClip : Object
	{
		AudioClip() { }
		public static AudioClip Create(string name) => new AudioClip { name = name };
	}

	// Each clip lasts one second of frames unless it loops; each start prints a line.
	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public bool playOnAwake { get; set; } = true;
		public float volume { get; set; } = 1;
		[NonSerialized] bool on, paused;
		[NonSerialized] float left, shot;

		public bool isPlaying => !paused && (on && (loop || left > 0) || shot > 0);
		public void Play() { if (clip == null) return; on = true; paused = false; left = 1; Console.WriteLine("♪ " + clip.name); }
		public void PlayOneShot(AudioClip clip, float volumeScale = 1) { if (clip == null) return; shot = 1; Console.WriteLine("♪ " + clip.name); }
		public void Stop() { on = paused = false; shot = 0; }
		public void Pause() => paused = true;
		public void UnPause() => paused = false;

		void Awake() { if (playOnAwake) Play(); }
		void Update()
		{
			if (paused) return;
			left -= Time.deltaTime;
			shot -= Time.deltaTime;
			if (!loop && left <= 0) on = false;
		}
	}
}
