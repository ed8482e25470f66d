// Stand-in for the Unity engine's built-in components (UnityEngine): audio, animator, camera,
// renderer, particles, colliders, canvas and textures. Each keeps the state the scripts read
// and shows it to the host; nothing is drawn, heard or simulated.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class AudioClip : Object { }

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1;
		public bool isPlaying;
		/// <summary>
		/// Play only sets isPlaying and nothing here clears it, whereas Unity's isPlaying turns
		/// false once the clip ends.
		/// </summary>
		public void Play () { isPlaying = true; }
	}

	public static class AudioListener {
		public static bool pause;
	}

	public struct AnimatorStateInfo {
		internal string state;
		public bool IsName (string name) { return name == state; }
	}

	public class StateMachineBehaviour : Object {
		public virtual void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateMachineEnter (Animator animator, int stateMachinePathHash) { }
		public override string ToString () { return GetType ().Name; }
	}

	// Holds the current state by name; a trigger enters the state of the same name, as the
	// controller's transitions would.
	public class Animator : Behaviour {
		public string state = "";
		public readonly Dictionary<string, int> integers = new Dictionary<string, int> ();
		public readonly List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour> ();

		public void SetTrigger (string name) { Play (name); }
		public void SetInteger (string name, int value) { integers [name] = value; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo (int layerIndex) { return new AnimatorStateInfo { state = state }; }

		public void Play (string name) {
			state = name;
			foreach (var b in behaviours.ToArray ()) {
				// OnStateMachineEnter runs on every Play here; Unity calls it only on entering a
				// state machine.
				b.OnStateMachineEnter (this, 0);
				b.OnStateEnter (this, GetCurrentAnimatorStateInfo (0), 0);
			}
		}

		void Update () {
			foreach (var b in behaviours.ToArray ()) b.OnStateUpdate (this, GetCurrentAnimatorStateInfo (0), 0);
		}
	}

	public class Camera : Behaviour {
		public static Camera main {
			get { return Engine.objects.Where (g => g.tag == "MainCamera" && g.activeInHierarchy).Select (g => g.GetComponent<Camera> ()).FirstOrDefault (c => c); }
		}
		// A fixed mapping: 100 pixels to a unit.
		public Vector3 ScreenToWorldPoint (Vector3 p) { return new Vector3 (p.x / 100, p.y / 100, p.z); }
		public Vector3 WorldToScreenPoint (Vector3 p) { return new Vector3 (p.x * 100, p.y * 100, p.z); }
	}

	public class Material : Object {
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2> ();
		public Vector2 GetTextureOffset (string name) { return offsets.TryGetValue (name, out var v) ? v : new Vector2 (0, 0); }
		public void SetTextureOffset (string name, Vector2 offset) { offsets [name] = offset; }
		public override string ToString () { return name + " " + string.Join (" ", offsets.Select (o => o.Key + " offset " + o.Value)); }
	}

	public class Renderer : Component {
		public int sortingOrder;
		public Material sharedMaterial = new Material ();
	}

	// Plays for duration seconds from each Play.
	public class ParticleSystem : Behaviour {
		public float duration = 1, time;
		public bool isPlaying;
		public void Play () {
			isPlaying = true;
			time = 0;
		}
		void Update () {
			if (isPlaying && (time += Time.deltaTime) >= duration) isPlaying = false;
		}
	}

	public class Collider : Component {
		public bool enabled = true;
	}
	public class BoxCollider : Collider { }
	public class Collider2D : Component { }

	public class Canvas : Behaviour { }

	public class CanvasGroup : Component {
		public bool interactable = true;
	}

	public enum TextureFormat { DXT1 }

	public class Texture : Object {
		public int width, height;
		public override string ToString () { return width + "x" + height; }
	}

	public class Texture2D : Texture {
		internal byte[] bytes;
		/// <summary>
		/// format and mipChain are ignored here; Unity's constructor makes a texture in that
		/// format, with mipmaps when mipChain is true.
		/// </summary>
		public Texture2D (int width, int height, TextureFormat format, bool mipChain) {
			this.width = width;
			this.height = height;
		}
	}
}
