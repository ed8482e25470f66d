// Stand-in for the Unity engine's core (UnityEngine): objects and components, scenes, the
// frame loop, time, coroutines, Invoke, input, PlayerPrefs. It renders nothing and simulates
// no physics. Engine is not Unity's: it is what the host drives in place of the player.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		public const float frameLength = 0.02f;
		public static Action[] scenes = new Action[0];
		public static readonly List<GameObject> objects = new List<GameObject> ();
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode> ();
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float> ();
		public static readonly SortedDictionary<string, int> prefs = new SortedDictionary<string, int> ();
		public static bool mouse, quit;
		public static Vector3 pointer;
		public static GameObject pressed;
		public static int scene;
		internal static int frame, pending = -1;
		internal static double now;
		internal static bool loading;
		internal static AsyncOperation async;
		internal static readonly List<GameObject> doomed = new List<GameObject> ();
		internal static readonly List<Routine> routines = new List<Routine> ();
		internal static readonly List<Call> invokes = new List<Call> ();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();

		internal class Routine { public MonoBehaviour owner; public IEnumerator e; public double until; public int frame; }
		internal class Call { public MonoBehaviour owner; public string method; public double at; }

		// A fresh start for the tests: the old objects are gone, as they are in a new process.
		public static void Reset () {
			foreach (var c in objects.SelectMany (g => g.comps)) c.dead = c.gameObject.dead = true;
			objects.Clear (); keys.Clear (); axes.Clear (); doomed.Clear (); routines.Clear (); invokes.Clear ();
			prefs.Clear ();
			mouse = quit = false; pressed = null; pending = -1; async = null; frame = 0; now = 0;
			Time.timeScale = 1; Time.deltaTime = 0; AudioListener.pause = false;
			UnityEngine.Advertisements.Advertisement.ready = EasyMobile.RuntimeManager.ready = false;
		}

		internal static MethodInfo Method (Type t, string name) {
			if (methods.TryGetValue ((t, name), out var m)) return m;
			for (var k = t; k != null && m == null; k = k.BaseType)
				m = k.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault (x => x.Name == name);
			return methods [(t, name)] = m;
		}

		// Calls a message by name whatever its access; like the engine, an exception is logged
		// and the frame goes on.
		internal static void Send (object o, string name, params object[] args) {
			var m = Method (o.GetType (), name);
			if (m == null || m.GetParameters ().Length != args.Length) return;
			try { m.Invoke (o, args); }
			catch (TargetInvocationException e) { Console.WriteLine ("exception in " + o.GetType ().Name + "." + name + ": " + e.InnerException.GetType ().Name + ": " + e.InnerException.Message); }
		}

		static bool Live (Behaviour b) { return b && b.enabled && b.gameObject.activeInHierarchy; }

		internal static void Wake (GameObject g) {
			if (loading || !g.activeInHierarchy) return;
			foreach (var b in g.comps.OfType<Behaviour> ().ToArray ())
				if (!b.awoken) { b.awoken = true; Send (b, "Awake"); }
			foreach (var c in g.transform.kids.ToArray ()) Wake (c.gameObject);
		}

		public static void Load (int i) {
			pending = -1;
			async = null;
			foreach (var g in objects.Where (g => g.transform.parent == null && !g.kept).ToArray ()) Kill (g);
			scene = i;
			int first = objects.Count;
			loading = true;
			scenes [i] ();
			loading = false;
			foreach (var g in objects.Skip (first).ToArray ()) Wake (g);
			Console.WriteLine ("[scene] " + i + " loaded");
			Starts ();
			Flush ();
		}

		// Start comes before a behaviour's first Update; a new scene's run as it loads, before any input.
		static Behaviour[] Starts () {
			var all = objects.ToArray ().SelectMany (g => g.comps.OfType<Behaviour> ()).ToArray ();
			foreach (var b in all)
				if (Live (b) && !b.started) { b.started = true; Send (b, "Start"); }
			return all;
		}

		static void Kill (GameObject g) {
			if (g.dead) return;
			foreach (var c in g.transform.kids.ToArray ()) Kill (c.gameObject);
			g.SendOnDisable ();
			g.dead = true;
			foreach (var c in g.comps) c.dead = true;
			objects.Remove (g);
		}

		static void Flush () {
			foreach (var g in doomed.ToArray ()) {
				Kill (g);
				g.transform.parent = null;
			}
			doomed.Clear ();
		}

		public static void Frame () {
			frame++;
			Time.deltaTime = frameLength * Time.timeScale;
			now += Time.deltaTime;
			if (async != null) async.progress = Math.Min (0.9f, async.progress + 0.3f);
			if (mouse && pressed) pressed.SendMessage ("OnMouseDrag");
			var all = Starts ();
			// FixedUpdate runs exactly once a frame here, even at a time scale of zero; Unity runs
			// it once for each fixed step that falls in the frame.
			foreach (var b in all) if (Live (b) && b.started) Send (b, "FixedUpdate");
			// Unity sends LateUpdate after Update; this stub never does.
			foreach (var b in all) if (Live (b) && b.started) Send (b, "Update");
			foreach (var r in routines.ToArray ()) {
				if (!r.owner || !r.owner.gameObject.activeInHierarchy) routines.Remove (r);
				else if (r.frame < frame && (r.e.Current is WaitForSeconds ? now >= r.until - 1e-4 : !(r.e.Current is YieldInstruction y) || !y.keepWaiting))
					if (!Step (r)) routines.Remove (r);
			}
			foreach (var c in invokes.ToArray ())
				if (now >= c.at - 1e-4) {
					invokes.Remove (c);
					if (c.owner) Send (c.owner, c.method);
				}
			Flush ();
			if (async != null && async.progress >= 0.9f) {
				async.isDone = true;
				async.progress = 1;
				Load (async.scene);
			}
			if (pending >= 0) Load (pending);
			keys.Clear ();
		}

		internal static bool Step (Routine r) {
			try {
				if (!r.e.MoveNext ()) return false;
			} catch (Exception e) {
				Console.WriteLine ("exception in " + r.owner.GetType ().Name + " coroutine: " + e.GetType ().Name + ": " + e.Message);
				return false;
			}
			r.frame = frame;
			if (r.e.Current is WaitForSeconds w) r.until = now + w.seconds;
			return true;
		}
	}

	public class Object {
		internal bool dead;
		string n = "";
		public virtual string name { get { return n; } set { n = value; } }

		static bool live (Object o) { return (object)o != null && !o.dead; }
		public static bool operator == (Object a, Object b) { return live (a) ? ReferenceEquals (a, b) : !live (b); }
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public static implicit operator bool (Object o) { return live (o); }
		public override string ToString () { return name; }

		public static void Destroy (Object o) {
			// Destroying a component does nothing here; Unity removes the component.
			if (o is GameObject g && g) Engine.doomed.Add (g);
		}

		public static void DontDestroyOnLoad (Object o) {
			((GameObject)o).kept = true;
		}

		public static T FindObjectOfType<T> () {
			return Engine.objects.Where (g => g.activeInHierarchy).Select (g => g.GetComponent<T> ()).FirstOrDefault (c => c != null);
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> comps = new List<Component> ();
		internal bool kept;
		bool active = true;

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !dead && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive (bool on) {
			if (on == active) return;
			if (!on) Disable (this);
			active = on;
			if (on) Engine.Wake (this);
		}

		static void Disable (GameObject g) {
			g.SendOnDisable ();
			foreach (var c in g.transform.kids) Disable (c.gameObject);
		}

		internal void SendOnDisable () {
			if (!activeInHierarchy) return;
			foreach (var b in comps.OfType<Behaviour> ())
				if (b.enabled && b.awoken) Engine.Send (b, "OnDisable");
		}

		public T AddComponent<T> () where T : Component, new() {
			var c = new T ();
			c.gameObject = this;
			comps.Add (c);
			if (c is Behaviour b && activeInHierarchy && !Engine.loading) { b.awoken = true; Engine.Send (b, "Awake"); }
			return c;
		}

		public T GetComponent<T> () {
			return comps.OfType<T> ().FirstOrDefault ();
		}

		public T[] GetComponents<T> () {
			return comps.OfType<T> ().ToArray ();
		}

		public T GetComponentInChildren<T> () {
			if (!activeInHierarchy) return default (T);
			var c = GetComponent<T> ();
			return c != null ? c : transform.kids.Select (k => k.gameObject.GetComponentInChildren<T> ()).FirstOrDefault (x => x != null);
		}

		public Component[] GetComponentsInChildren (Type t) {
			if (!activeInHierarchy) return new Component[0];
			return comps.Where (t.IsInstanceOfType).Concat (transform.kids.SelectMany (k => k.gameObject.GetComponentsInChildren (t))).ToArray ();
		}

		// A message reaches each script of the object that has the method, whatever its access;
		// a method with one parameter takes the argument when its type fits.
		public void SendMessage (string method, object arg = null) {
			// When no script has the method, this stays silent, where Unity's default options log
			// an error.
			if (!activeInHierarchy) return;
			foreach (var b in comps.OfType<MonoBehaviour> ().ToArray ()) {
				var m = Engine.Method (b.GetType (), method);
				if (m == null) continue;
				var ps = m.GetParameters ();
				if (ps.Length == 0) Engine.Send (b, method);
				else if (ps.Length == 1 && ps [0].ParameterType.IsInstanceOfType (arg)) Engine.Send (b, method, arg);
			}
		}

		/// <summary>
		/// A name with slashes finds nothing here; Unity reads it as a path through the hierarchy.
		/// </summary>
		public static GameObject Find (string name) {
			return Engine.objects.FirstOrDefault (g => g.name == name && g.activeInHierarchy);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
		public T GetComponentInChildren<T> () { return gameObject.GetComponentInChildren<T> (); }
		public Component[] GetComponentsInChildren (Type t) { return gameObject.GetComponentsInChildren (t); }
	}

	public class Behaviour : Component {
		internal bool awoken, started;
		bool on = true;
		/// <summary>
		/// The stub never sends OnEnable on its own, whether on enabling, SetActive or
		/// AddComponent, unlike Unity.
		/// </summary>
		public bool enabled {
			get { return on; }
			set {
				if (on && !value && awoken && gameObject.activeInHierarchy) Engine.Send (this, "OnDisable");
				on = value;
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		public Coroutine StartCoroutine (IEnumerator e) {
			var r = new Engine.Routine { owner = this, e = e };
			if (Engine.Step (r)) Engine.routines.Add (r);
			// This Coroutine is no YieldInstruction, so a routine that yields it resumes on the
			// next frame rather than waiting, as in Unity, for the other routine to finish.
			return new Coroutine ();
		}

		public void Invoke (string method, float delay) {
			Engine.invokes.Add (new Engine.Call { owner = this, method = method, at = Engine.now + delay });
		}

		public void CancelInvoke () {
			Engine.invokes.RemoveAll (c => c.owner == this);
		}

		public static void print (object message) { Debug.Log (message); }
	}

	public enum Space { World, Self }

	public class Transform : Component {
		internal readonly List<Transform> kids = new List<Transform> ();
		Transform p;
		Vector3 euler;
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		public Transform parent {
			get { return p; }
			// The local position is kept, so the world position shifts; Unity's parent setter
			// keeps the world position instead.
			set {
				if (p != null) p.kids.Remove (this);
				p = value;
				if (p != null) p.kids.Add (this);
			}
		}

		// The hierarchy only offsets: a child's world position and angles add to its parent's.
		public Vector3 position {
			get { return p == null ? localPosition : p.position + localPosition; }
			set { localPosition = p == null ? value : value - p.position; }
		}
		public Vector3 localEulerAngles {
			get { return euler; }
			set { euler = new Vector3 (Mathf.Repeat (value.x, 360), Mathf.Repeat (value.y, 360), Mathf.Repeat (value.z, 360)); }
		}
		public Vector3 eulerAngles {
			get { return p == null ? euler : p.eulerAngles + euler; }
			set { localEulerAngles = p == null ? value : value - p.eulerAngles; }
		}

		// Unity's angle order: z, then x, then y.
		public Vector3 up {
			get {
				var e = eulerAngles * (float)(Math.PI / 180);
				return new Vector3 ((float)(-Math.Sin (e.z) * Math.Cos (e.y) + Math.Cos (e.z) * Math.Sin (e.x) * Math.Sin (e.y)),
					(float)(Math.Cos (e.z) * Math.Cos (e.x)),
					(float)(Math.Sin (e.z) * Math.Sin (e.y) + Math.Cos (e.z) * Math.Sin (e.x) * Math.Cos (e.y)));
			}
		}

		public int childCount { get { return kids.Count; } }
		public Transform GetChild (int i) { return kids [i]; }
		/// <summary>
		/// Space is ignored and the angles simply add to the Euler angles; Unity composes
		/// rotations.
		/// </summary>
		public void Rotate (Vector3 angles, Space space = Space.Self) { localEulerAngles += angles; }
		public void Rotate (float x, float y, float z) { Rotate (new Vector3 (x, y, z)); }
		/// <summary>
		/// Unity's Translate moves along the object's own axes by default; this ignores its
		/// rotation.
		/// </summary>
		public void Translate (Vector3 move) { localPosition += move; }
	}

	public class Coroutine { }

	public class YieldInstruction {
		internal virtual bool keepWaiting { get { return false; } }
	}

	public class WaitForSeconds : YieldInstruction {
		internal readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation : YieldInstruction {
		internal int scene;
		public float progress;
		public bool isDone;
		internal override bool keepWaiting { get { return !isDone; } }
	}

	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime;
		public static float time { get { return (float)Engine.now; } }
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine (message); }
		public static void LogError (object message) { Console.WriteLine ("error: " + message); }
		// The host plays as a release build.
		public static bool isDebugBuild { get { return false; } }
	}

	public static class PlayerPrefs {
		public static int GetInt (string key) { return Engine.prefs.TryGetValue (key, out var v) ? v : 0; }
		/// <summary>
		/// Prefs live only in memory and Engine.Reset clears them; Unity saves them between runs.
		/// </summary>
		public static void SetInt (string key, int value) { Engine.prefs [key] = value; }
	}

	public enum KeyCode { Escape }

	public static class Input {
		public static Vector3 mousePosition { get { return Engine.pointer; } }
		/// <summary>
		/// Engine.Frame clears the keys at the end of each frame, so a held key reads true for one
		/// frame only, unlike Unity.
		/// </summary>
		public static bool GetKey (KeyCode key) { return Engine.keys.Contains (key); }
		public static bool GetMouseButton (int button) { return button == 0 && Engine.mouse; }
		public static float GetAxis (string name) { return Engine.axes.TryGetValue (name, out var v) ? v : 0; }
	}

	public static class Random {
		static readonly System.Random rng = new System.Random ();
		public static int Range (int min, int max) { return rng.Next (min, max); }
		/// <summary>
		/// The maximum is never returned here, while Unity's float Range can return it.
		/// </summary>
		public static float Range (float min, float max) { return min + (float)rng.NextDouble () * (max - min); }
	}

	public static class Mathf {
		public static int FloorToInt (float f) { return (int)Math.Floor (f); }
		public static float Repeat (float t, float length) { return t - (float)Math.Floor (t / length) * length; }
	}

	public enum ScreenOrientation { LandscapeLeft }
	public static class Screen {
		public static ScreenOrientation orientation;
	}

	public static class Cursor {
		public static bool visible = true;
	}

	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

	public static class Application {
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
		public static void OpenURL (string url) { Console.WriteLine ("[url] " + url); }
		public static void Quit () {
			Console.WriteLine ("[quit]");
			Engine.quit = true;
		}
	}

	/// <summary>
	/// RequireComponent adds nothing here; Unity adds the named component along with the script.
	/// </summary>
	[AttributeUsage (AttributeTargets.Class)]
	public class RequireComponent : Attribute { public RequireComponent (Type type) { } }
	public class HideInInspector : Attribute { }
	public class HeaderAttribute : Attribute { public HeaderAttribute (string header) { } }
	public class SpaceAttribute : Attribute { public SpaceAttribute (float height) { } }
}

namespace UnityEngine.SceneManagement {
	public struct Scene {
		public int buildIndex;
	}

	public static class SceneManager {
		public static void LoadScene (int index) { Engine.pending = index; }
		public static Scene GetActiveScene () { return new Scene { buildIndex = Engine.scene }; }
		public static AsyncOperation LoadSceneAsync (int index) {
			// Progress is made up: each frame adds 0.3 up to 0.9, so a scene requested from a
			// script loads at the end of the third frame after the call.
			return Engine.async = new AsyncOperation { scene = index };
		}
	}
}
