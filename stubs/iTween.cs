// Replacement for the iTween plug-in, written from the scripts' calls: MoveTo, RotateTo and
// ScaleTo run as a component on the tweened object, in scaled time.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { linear, easeOutSine }
	public enum LoopType { none, loop, pingPong }

	char kind;
	Hashtable args;
	Vector3 from, to;
	float duration, elapsed, delay;
	bool begun, local;

	public static Hashtable Hash (params object[] args) {
		var h = new Hashtable ();
		for (int i = 0; i < args.Length; i += 2) h [args [i].ToString ().ToLower ()] = args [i + 1];
		return h;
	}

	public static void MoveTo (GameObject target, Hashtable args) { Launch (target, args, 'm'); }
	public static void RotateTo (GameObject target, Hashtable args) { Launch (target, args, 'r'); }
	public static void ScaleTo (GameObject target, Hashtable args) { Launch (target, args, 's'); }

	static void Launch (GameObject target, Hashtable args, char kind) {
		var t = target.AddComponent<iTween> ();
		t.kind = kind;
		t.args = args;
		t.delay = t.Number ("delay", 0);
		t.local = args ["islocal"] is bool b && b;
	}

	float Number (string key, float otherwise) { return args.ContainsKey (key) ? Convert.ToSingle (args [key]) : otherwise; }

	Vector3 value {
		get {
			if (kind == 'm') return local ? transform.localPosition : transform.position;
			if (kind == 'r') return local ? transform.localEulerAngles : transform.eulerAngles;
			return transform.localScale;
		}
		set {
			if (kind == 'm' && local) transform.localPosition = value;
			else if (kind == 'm') transform.position = value;
			else if (kind == 'r' && local) transform.localEulerAngles = value;
			else if (kind == 'r') transform.eulerAngles = value;
			else transform.localScale = value;
		}
	}

	void Update () {
		if ((delay -= Time.deltaTime) > 0) return;
		if (!begun) {
			begun = true;
			from = value;
			to = args ["position"] is Vector3 p ? p : new Vector3 (Number ("x", from.x), Number ("y", from.y), Number ("z", from.z));
			// Without a time, the duration is distance over speed, with a speed of 1 by default;
			// iTween uses one second when neither is given.
			duration = args.ContainsKey ("time") ? Number ("time", 0) : Vector3.Distance (from, to) / Number ("speed", 1);
		}
		elapsed += Time.deltaTime;
		float t = duration > 0 ? Math.Min (1, elapsed / duration) : 1;
		// Ease types other than easeOutSine run linear here; iTween's default is easeOutExpo.
		if (args ["easetype"] is EaseType e && e == EaseType.easeOutSine) t = (float)Math.Sin (t * Math.PI / 2);
		value = from + (to - from) * t;
		if (elapsed < duration) return;
		var loop = args ["looptype"] is LoopType l ? l : LoopType.none;
		if (loop == LoopType.none) {
			gameObject.comps.Remove (this);
			if (args ["oncomplete"] is string m) ((args ["oncompletetarget"] as GameObject) ?? gameObject).SendMessage (m);
			return;
		}
		elapsed -= duration;
		if (loop == LoopType.pingPong) (from, to) = (to, from);
	}
}
