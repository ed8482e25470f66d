// The host: does for the game's scripts what the Unity player does. It loads the build's
// scenes on the stand-in engine, runs frames, and passes on the player's commands, one a line
// from standard input (see README.md).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Host {

	static void Main () {
		Run (Console.In);
	}

	/// <summary>
	/// Start must run before the first command; reading then stops at the end of input or as soon
	/// as a command sets Engine.quit, so lines after a quit are never read.
	/// </summary>
	public static void Run (TextReader input) {
		Start ();
		string line;
		while (!Engine.quit && (line = input.ReadLine ()) != null) Do (line);
	}

	public static void Start () {
		// Invariant culture makes float.Parse in the commands read a dot as the decimal point on
		// any machine, and keeps printed numbers in that form.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// An index in this array is the scene number Engine.Load takes, so 0 is the menu and 3 is
		// gameplay.
		Engine.scenes = new Action[] { Scenes.Menu, Scenes.LevelSelection, Scenes.WeaponShop, Scenes.Gameplay };
		Engine.Load (0);
		Engine.Frame ();
	}

	// One command line; # starts a comment.
	public static void Do (string line) {
		// Everything after the first # is dropped, then the rest splits on single spaces with
		// empty pieces removed: "wait  2 # pause" gives wait and 2.
		var words = line.Split ('#') [0].Split (' ', StringSplitOptions.RemoveEmptyEntries);
		// A blank or comment-only line prints and runs nothing.
		if (words.Length == 0) return;
		Console.WriteLine ("> " + string.Join (" ", words));
		// A missing argument, an unparsable number or an unknown object throws inside Command; the
		// message is printed, no frame runs for that command, and the next line is still read.
		try {
			Command (words);
		} catch (Exception e) {
			Console.WriteLine ("error: " + e.Message);
		}
	}

	static void Command (string[] a) {
		switch (a [0]) {
		case "wait":
			// Seconds become a rounded frame count: with a frame length of 0.02, wait 1 runs 50
			// frames, and a wait under half a frame runs none.
			for (int i = (int)Math.Round (float.Parse (a [1]) / Engine.frameLength); i > 0 && !Engine.quit; i--) Engine.Frame ();
			return;
		case "show":
			if (a.Length > 1) Show (Find (a [1]));
			else Show ();
			return;
		case "prefs":
			foreach (var p in Engine.prefs) Console.WriteLine (p.Key + " = " + p.Value);
			return;
		case "tap":
			Tap (a [1]);
			break;
		case "key":
			Engine.keys.Add (Enum.Parse<KeyCode> (a [1]));
			break;
		case "mouse":
			// Usage is mouse, object, down or up or drag, x, y: the pointer moves first, mouse
			// stays pressed for down and drag, pressed holds the target until up, and drag sends
			// no message.
			var target = Find (a [1]);
			Engine.pointer = new Vector3 (float.Parse (a [3]), float.Parse (a [4]), 0);
			Engine.mouse = a [2] != "up";
			Engine.pressed = Engine.mouse ? target : null;
			if (a [2] != "drag") target.SendMessage (a [2] == "down" ? "OnMouseDown" : "OnMouseUp");
			break;
		case "axis":
			// The axis name is every word between the command and the last, so "axis Mouse X 0.5"
			// sets axes["Mouse X"] to 0.5.
			Engine.axes [string.Join (" ", a [1..^1])] = float.Parse (a [^1]);
			break;
		case "hit":
			// Both the 3D and the 2D trigger message go to the trigger object, each carrying the
			// other object's collider of that kind.
			GameObject trigger = Find (a [1]), other = Find (a [2]);
			trigger.SendMessage ("OnTriggerEnter", other.GetComponent<Collider> ());
			trigger.SendMessage ("OnTriggerEnter2D", other.GetComponent<Collider2D> ());
			break;
		case "state":
			Find (a [1]).GetComponent<Animator> ().Play (a [2]);
			break;
		case "set":
			// Only public fields are found, not properties, and the text is converted to the
			// field's type; an unknown name leaves f null, and the resulting error is printed by
			// Do.
			var f = typeof (GameManager).GetField (a [1]);
			f.SetValue (GameManager.Instance, Convert.ChangeType (a [2], f.FieldType));
			break;
		default:
			Console.WriteLine ("unknown command: " + a [0]);
			return;
		}
		// Commands that change input or state break to here for one frame; wait, show, prefs and
		// unknown words return before it.
		Engine.Frame ();
	}

	// An active object first, else any object of that name.
	static GameObject Find (string name) {
		return GameObject.Find (name) ?? Engine.objects.FirstOrDefault (g => g.name == name) ?? throw new ArgumentException ("no object " + name);
	}

	// A button takes a click while it is active, its canvas enabled and its group interactable.
	static void Tap (string name) {
		// Buttons sharing a name, such as restart in several pop-ups, are told apart here: the
		// first object in Engine.objects order that is active, has an enabled Button and passes
		// Clickable is chosen.
		var button = Engine.objects.Where (g => g.name == name && g.activeInHierarchy).Select (g => g.GetComponent<Button> ())
			.FirstOrDefault (b => b && b.enabled && Clickable (b.transform));
		if (button) button.onClick ();
		else Console.WriteLine ("tap " + name + ": no button to tap");
	}

	static bool Clickable (Transform t) {
		// Walks from the button itself up to the root; a disabled Canvas or a non-interactable
		// CanvasGroup anywhere on that path blocks the click.
		for (; t != null; t = t.parent) {
			var canvas = t.GetComponent<Canvas> ();
			var group = t.GetComponent<CanvasGroup> ();
			if ((canvas && !canvas.enabled) || (group && !group.interactable)) return false;
		}
		return true;
	}

	static void Show () {
		Console.WriteLine ("scene " + Engine.scene);
		// Only roots are started here; the recursive overload prints their children.
		foreach (var g in Engine.objects.Where (g => g.transform.parent == null)) Show (g.transform, 1);
	}

	static void Show (Transform t, int depth) {
		// An object that is inactive itself hides its whole subtree, active children included.
		if (!t.gameObject.activeSelf) return;
		var text = t.GetComponent<Text> ();
		// Two spaces of indent per depth, with a Text's content quoted after the name.
		Console.WriteLine (new string (' ', 2 * depth) + t.name + (text ? " \"" + text.text + "\"" : ""));
		foreach (var k in Enumerable.Range (0, t.childCount)) Show (t.GetChild (k), depth + 1);
	}

	static void Show (GameObject g) {
		var t = g.transform;
		Console.WriteLine (g.name + (g.activeInHierarchy ? "" : " (inactive)") + ", tag " + g.tag + ", position " + t.position + ", rotation " + t.eulerAngles + ", scale " + t.localScale);
		foreach (var c in g.GetComponents<Component> ().Where (c => !(c is Transform))) {
			var values = new List<string> ();
			// Climbs from the component's own type to just below Component; DeclaredOnly lists
			// each level's public instance members once.
			for (var k = c.GetType (); k != typeof (Component); k = k.BaseType)
				foreach (var m in k.GetMembers (BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)) {
					// Indexed properties are skipped because GetValue would need index arguments.
					if (m is FieldInfo fi) values.Add (m.Name + " " + Format (fi.GetValue (c)));
					else if (m is PropertyInfo p && p.GetIndexParameters ().Length == 0) values.Add (m.Name + " " + Format (p.GetValue (c)));
				}
			Console.WriteLine ("  " + c.GetType ().Name + ": " + string.Join (", ", values));
		}
	}

	static string Format (object v) {
		if (v is string s) return "\"" + s + "\"";
		// Unity objects go through their own truth test rather than a plain null check before
		// ToString.
		if (v is UnityEngine.Object o) return o ? o.ToString () : "null";
		// Strings are caught above so they are not split into characters; other collections print
		// recursively, so levelTime shows as [60, 90, 120, 150].
		if (v is IEnumerable e) return "[" + string.Join (", ", e.Cast<object> ().Select (Format)) + "]";
		// Floats keep at most three decimals: 1.23456 prints as 1.235 and 0.1 as 0.1.
		return v == null ? "null" : v is float f ? f.ToString ("0.###") : v.ToString ();
	}
}
