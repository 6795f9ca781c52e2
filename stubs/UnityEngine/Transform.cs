// Stand-in for Unity's UnityEngine Transform and RectTransform: hierarchy, position, rotation and scale, and a screen rect for UI; written for this game's scripts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Transform : Component
	{
		[NonSerialized] internal Transform par;
		[NonSerialized] internal List<Transform> kids = new List<Transform>();
		internal Vector3 lp, ls = Vector3.one;
		internal Quaternion lr = Quaternion.identity;

		public Transform parent { get { return par; } set { SetParent(value); } }
		internal Transform root => par == null ? this : par.root;
		public int childCount => kids.Count;
		public Transform GetChild(int index) => kids[index];

		public Transform Find(string name)
		{
			var t = this;
			foreach (var part in name.Split('/'))
				if ((t = t.kids.FirstOrDefault(k => k.name == part)) == null) break;
			return t;
		}
		public Transform FindChild(string name) => Find(name);

		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }
		public Vector3 localEulerAngles { get { return lr.eulerAngles; } set { lr = Quaternion.Euler(value); } }
		public Vector3 position { get { return par == null ? lp : par.Point(lp); } set { lp = par == null ? value : par.InversePoint(value); } }
		public Quaternion rotation
		{
			get { return par == null ? lr : par.rotation * lr; }
			set { lr = par == null ? value : Quaternion.Inverse(par.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public void Rotate(Vector3 eulers) { lr = lr * Quaternion.Euler(eulers); }

		internal Vector3 lossy => par == null ? ls : Vector3.Scale(par.lossy, ls);
		internal Vector3 Point(Vector3 v) { var p = lp + lr * Vector3.Scale(ls, v); return par == null ? p : par.Point(p); }
		internal Vector3 InversePoint(Vector3 w) => Vector3.Unscale(Quaternion.Inverse(lr) * ((par == null ? w : par.InversePoint(w)) - lp), ls);

		public void SetParent(Transform parent) => SetParent(parent, true);
		public void SetParent(Transform parent, bool worldPositionStays)
		{
			Vector3 pos = position, scale = lossy;
			var rot = rotation;
			if (par != null) par.kids.Remove(this); else Host.roots.Remove(go);
			par = parent;
			if (parent != null) parent.kids.Add(this); else if (!go.asset) Host.roots.Add(go);
			if (!worldPositionStays) return;
			position = pos;
			rotation = rot;
			ls = parent == null ? scale : Vector3.Unscale(scale, parent.lossy);
		}

		// Puts a RectTransform in this one's place (AddComponent<RectTransform>).
		internal void Replace(Transform n)
		{
			n.go = go; n.lp = lp; n.lr = lr; n.ls = ls; n.par = par; n.kids = kids;
			foreach (var k in kids) k.par = n;
			if (par != null) par.kids[par.kids.IndexOf(this)] = n;
			go.comps[0] = n;
			dead = true;
		}
	}

	public sealed class RectTransform : Transform
	{
		Vector2 min, max;
		bool stretched;
		public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
		/// <summary>
		/// Unlike Unity, which works offsetMin and offsetMax out from anchoredPosition, sizeDelta
		/// and pivot (-50,-50 and 50,50 for a centred 100 by 100 rect), these return stored values
		/// that stay zero until set, and setting either leaves sizeDelta alone and only switches
		/// ScreenRect to filling the parent.
		/// </summary>
		public Vector2 offsetMin { get { return min; } set { min = value; stretched = true; } }
		public Vector2 offsetMax { get { return max; } set { max = value; stretched = true; } }

		Vector2 Scale => par is RectTransform p ? new Vector2(p.Scale.x * ls.x, p.Scale.y * ls.y) : new Vector2(1, 1);

		// A root covers the screen; a child sits at parent centre + localPosition with sizeDelta, or once
		// offsets are set, fills the parent inset by them; the scale of the object and its ancestors applies.
		internal Rect ScreenRect()
		{
			var p = par as RectTransform;
			if (p == null) return new Rect(0, 0, Host.ScreenWidth, Host.ScreenHeight);
			Rect r = p.ScreenRect();
			Vector2 s = p.Scale, c = r.center;
			float w, h;
			if (stretched)
			{
				c = new Vector2(c.x + (min.x + max.x) / 2 * s.x, c.y + (min.y + max.y) / 2 * s.y);
				w = r.width + (max.x - min.x) * s.x;
				h = r.height + (max.y - min.y) * s.y;
			}
			else
			{
				c = new Vector2(c.x + lp.x * s.x, c.y + lp.y * s.y);
				w = sizeDelta.x * s.x;
				h = sizeDelta.y * s.y;
			}
			w *= ls.x;
			h *= ls.y;
			return new Rect(c.x - w / 2, c.y - h / 2, w, h);
		}
	}
}
