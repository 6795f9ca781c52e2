// Stand-in for iTween (the tween kit): RotateTo and ScaleTo move the value linearly over "time" seconds of frames,
// then SendMessage "oncomplete" to "oncompletetarget" (default: the tweened object). Written for this game's scripts.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	bool rotate, local, begun;
	Hashtable args;
	Vector3 from, to;
	float time = 1, elapsed;

	public static Hashtable Hash(params object[] args)
	{
		var h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	/// <summary>
	/// Does nothing in this stub, unlike iTween, which starts a zero-length tween on the target.
	/// </summary>
	public static void Init(GameObject target) { }
	public static void Stop(GameObject target) { foreach (var t in target.comps.OfType<iTween>().ToList()) End(t); }
	public static void RotateTo(GameObject target, Hashtable args) => Add(target, args, true);
	public static void ScaleTo(GameObject target, Hashtable args) => Add(target, args, false);

	// A new tween of the same kind replaces the running one.
	static void Add(GameObject target, Hashtable args, bool rotate)
	{
		foreach (var t in target.comps.OfType<iTween>().Where(t => t.rotate == rotate).ToList()) End(t);
		var n = target.AddComponent<iTween>();
		n.rotate = rotate;
		n.args = args;
		n.local = args["islocal"] is bool b && b;
		if (args.ContainsKey("time")) n.time = Convert.ToSingle(args["time"]);
	}

	static void End(iTween t) { t.enabled = false; Destroy(t); }

	Vector3 Value
	{
		get { return !rotate ? transform.localScale : local ? transform.localEulerAngles : transform.eulerAngles; }
		set { if (!rotate) transform.localScale = value; else if (local) transform.localEulerAngles = value; else transform.eulerAngles = value; }
	}

	float Arg(string key, float current) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : current;

	static float Angle(float a, float b, float p) => a + (((b - a) % 360 + 540) % 360 - 180) * p;

	void Update()
	{
		if (!begun)
		{
			begun = true;
			from = Value;
			to = new Vector3(Arg("x", from.x), Arg("y", from.y), Arg("z", from.z));
		}
		elapsed += Time.deltaTime;
		// Progress is linear and any easetype is ignored, unlike iTween, whose default ease is
		// easeOutExpo.
		float p = time > 0 ? Mathf.Clamp01(elapsed / time) : 1;
		Value = rotate ? new Vector3(Angle(from.x, to.x, p), Angle(from.y, to.y, p), Angle(from.z, to.z, p)) : Vector3.Lerp(from, to, p);
		if (p < 1) return;
		End(this);
		var target = args["oncompletetarget"] as GameObject ?? gameObject;
		if (args["oncomplete"] is string method && target != null) target.SendMessage(method);
	}
}
