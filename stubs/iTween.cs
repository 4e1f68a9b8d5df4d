// Stand-in for the iTween tweening library: MoveTo, MoveBy and RotateBy (amounts in full turns) with
// time, delay, easeType (linear, easeInOutExpo, easeInOutBack; linear otherwise), loopType (none, loop,
// pingPong) and oncomplete, a method name called on the object. The tween is a component on the
// object that moves it frame by frame.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	Hashtable args;
	bool rotate, relative, begun, back;
	float elapsed;
	Vector3 from, to;
	Quaternion startRotation;

	public static Hashtable Hash (params object[] args) {
		var hash = new Hashtable ();
		for (int i = 0; i + 1 < args.Length; i += 2) hash [args [i]] = args [i + 1];
		return hash;
	}

	public static void MoveTo (GameObject target, Hashtable args) {
		Launch (target, args, false, false);
	}

	public static void MoveBy (GameObject target, Hashtable args) {
		Launch (target, args, false, true);
	}

	public static void RotateBy (GameObject target, Hashtable args) {
		Launch (target, args, true, true);
	}

	static void Launch (GameObject target, Hashtable args, bool rotate, bool relative) {
		iTween tween = target.AddComponent<iTween> ();
		tween.args = args;
		tween.rotate = rotate;
		tween.relative = relative;
	}

	float Arg (string key, float otherwise) {
		return args.ContainsKey (key) ? Convert.ToSingle (args [key]) : otherwise;
	}

	void Update () {
		elapsed += Time.deltaTime;
		float time = Arg ("time", 1);
		float delay = Arg ("delay", 0);
		if (elapsed < delay) return;
		if (!begun) {
			begun = true;
			startRotation = transform.rotation;
			from = rotate ? Vector3.zero : transform.position;
			Vector3 amount = new Vector3 (Arg ("x", relative ? 0 : from.x), Arg ("y", relative ? 0 : from.y), Arg ("z", relative ? 0 : from.z));
			to = rotate ? amount * 360 : relative ? from + amount : amount;
		}
		float t = Mathf.Clamp ((elapsed - delay) / time, 0, 1);
		float e = Ease (back ? 1 - t : t);
		Vector3 now = from + (to - from) * e;
		if (rotate) transform.rotation = startRotation * Quaternion.Euler (now.x, now.y, now.z);
		else transform.position = now;
		if (t < 1) return;
		string loop = args.ContainsKey ("loopType") ? (string)args ["loopType"] : "none";
		if (loop == "none") {
			Destroy (this);
			if (args.ContainsKey ("oncomplete")) Engine.Send (gameObject, (string)args ["oncomplete"], null);
			return;
		}
		back = loop == "pingPong" && !back;
		elapsed = delay;
	}

	float Ease (float t) {
		// Without an easeType this stub eases linearly, whereas the iTween library defaults to
		// easeOutExpo.
		string ease = args.ContainsKey ("easeType") ? (string)args ["easeType"] : "linear";
		if (ease == "easeInOutExpo") {
			if (t <= 0 || t >= 1) return t;
			return t < 0.5f ? (float)Math.Pow (2, 20 * t - 10) / 2 : (2 - (float)Math.Pow (2, -20 * t + 10)) / 2;
		}
		if (ease == "easeInOutBack") {
			const float s = 1.70158f * 1.525f;
			float u = t * 2;
			if (u < 1) return u * u * ((s + 1) * u - s) / 2;
			u -= 2;
			return (u * u * ((s + 1) * u + s) + 2) / 2;
		}
		return t;
	}
}
