// Stand-in for Unity's UnityEngine value types (Vector2, Vector3, Quaternion, Color, Rect, Ray), Mathf and Random: plain math, written for this game's scripts.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero => new Vector2(0, 0);
		public static float Distance(Vector2 a, Vector2 b) => (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
		public override string ToString() => string.Format("({0:F1}, {1:F1})", x, y);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { t = Mathf.Clamp01(t); return a + (b - a) * t; }
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		internal static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		internal static Vector3 Unscale(Vector3 a, Vector3 b) => new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
		public override string ToString() => string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z);
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		// Unity's order: z first, then x, then y.
		public static Quaternion Euler(float x, float y, float z) => Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z);
		public static Quaternion Euler(Vector3 e) => Euler(e.x, e.y, e.z);
		static Quaternion Axis(float ax, float ay, float az, float deg)
		{
			double h = deg * Math.PI / 360, s = Math.Sin(h);
			return new Quaternion((float)(ax * s), (float)(ay * s), (float)(az * s), (float)Math.Cos(h));
		}

		public Vector3 eulerAngles
		{
			get
			{
				double m12 = 2 * (y * z - w * x), m02 = 2 * (x * z + w * y), m22 = 1 - 2 * (x * x + y * y);
				double m10 = 2 * (x * y + w * z), m11 = 1 - 2 * (x * x + z * z);
				double ex = Math.Asin(Math.Max(-1, Math.Min(1, -m12))), ey = Math.Atan2(m02, m22), ez = Math.Atan2(m10, m11);
				return new Vector3(Deg(ex), Deg(ey), Deg(ez));
			}
		}
		static float Deg(double r) { var d = (float)(r * 180 / Math.PI) % 360; if (d < 0) d += 360; return d >= 359.9999f ? 0 : d; }

		internal static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);
		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			var u = new Vector3(q.x, q.y, q.z);
			var t = Cross(u, v) * 2;
			return v + t * q.w + Cross(u, t);
		}
		static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white => new Color(1, 1, 1, 1);
		public static Color black => new Color(0, 0, 0, 1);
		public static Color gray => new Color(.5f, .5f, .5f, 1);
		public static Color clear => new Color(0, 0, 0, 0);
		/// <summary>
		/// Each channel may differ by just under 1e-5 here, unlike Unity, which compares colours as
		/// a Vector4 and needs the length of the whole difference below 1e-5, so four channels each
		/// off by 0.9e-5 are equal here but not in Unity.
		/// </summary>
		public static bool operator ==(Color p, Color q) => Math.Abs(p.r - q.r) < 1e-5f && Math.Abs(p.g - q.g) < 1e-5f && Math.Abs(p.b - q.b) < 1e-5f && Math.Abs(p.a - q.a) < 1e-5f;
		public static bool operator !=(Color p, Color q) => !(p == q);
		public override bool Equals(object o) => o is Color c && this == c;
		public override int GetHashCode() => r.GetHashCode() ^ g.GetHashCode() << 2 ^ b.GetHashCode() >> 2 ^ a.GetHashCode() >> 1;
		public override string ToString() => string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public Vector2 center => new Vector2(x + width / 2, y + height / 2);
		public bool Contains(Vector2 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
		public override string ToString() => string.Format("(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height);
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public static class Mathf
	{
		public static float Clamp(float v, float min, float max) => v < min ? min : v > max ? max : v;
		public static int Clamp(int v, int min, int max) => v < min ? min : v > max ? max : v;
		public static float Clamp01(float v) => Clamp(v, 0f, 1f);
		public static int FloorToInt(float f) => (int)Math.Floor(f);
		public static int RoundToInt(float f) => (int)Math.Round(f);
		public static float Pow(float f, float p) => (float)Math.Pow(f, p);
	}

	public static class Random
	{
		static System.Random rng = new System.Random();
		static int s;
		public static int seed { get { return s; } set { s = value; rng = new System.Random(value); } }
		public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
		/// <summary>
		/// NextDouble stays below 1, so max is never returned, unlike Unity's float Range, which
		/// includes max.
		/// </summary>
		public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
	}
}
