/*
 * Reacts to 2D trigger contacts by destroying whatever entered and, when that object is one of the
 * named cracks, starting the scene particle systems tied to that crack. Each crack name maps to a
 * fixed set of particle objects that are looked up by name at the moment of contact. A system that
 * is already playing is left alone, so a second hit does not restart its burst.
 */
using UnityEngine;

public class CollisionScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Unity calls this only when one of the two colliders is a trigger and at least one of the
	/// objects has a Rigidbody2D.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other){
		Debug.Log ("Trigger "+gameObject.name);
		Debug.Log ("Trigger "+other.gameObject.name);
		// Destroy takes effect at the end of the frame, so the name checks below can still read
		// the entering object.
		Destroy (other.gameObject);
		// crack1 starts particles 1 and 2. The branches that follow map crack2 to 3–5, crack3 to
		// 6, crack4 to 7–8, crack5 to 9, crack6 to 10–12, crack7 to 13–14, crack8 to 15, crack9 to
		// 16, crack10 to 17–18 and crack11 to 19–20.
		if (other.transform.name == "crack1") {
			Debug.Log ("crack1*******");
			// GameObject.Find returns only active objects, so every particle object named here
			// must exist and be active when the crack is hit.
			if (GameObject.Find ("crackParticle1").GetComponent <ParticleSystem> ().isPlaying == false) {
				GameObject.Find ("crackParticle1").GetComponent <ParticleSystem> ().Play ();
			}
			if (GameObject.Find ("crackParticle2").GetComponent <ParticleSystem> ().isPlaying == false) {
				GameObject.Find ("crackParticle2").GetComponent <ParticleSystem> ().Play ();
			}
		} else if (other.transform.name == "crack2") {
			if (GameObject.Find ("crackParticle3").GetComponent <ParticleSystem> ().isPlaying == false) {
				GameObject.Find ("crackParticle3").GetComponent <ParticleSystem> ().Play ();
			}
			Debug.Log ("crack2");
			if (GameObject.Find ("crackParticle4").GetComponent <ParticleSystem> ().isPlaying == false) {
				GameObject.Find ("crackParticle4").GetComponent <ParticleSystem> ().Play ();
			}
			if (GameObject.Find ("crackParticle5").GetComponent <ParticleSystem> ().isPlaying == false) {
				GameObject.Find ("crackParticle5").GetComponent <ParticleSystem> ().Play ();
			}
		} else if (other.transform.name == "crack3") {
			if (GameObject.Find ("crackParticle6").GetComponent <ParticleSystem> ().isPlaying == false) {
				GameObject.Find ("crackParticle6").GetComponent <ParticleSystem> ().Play ();
			}
		} else if (other.transform.name == "crack4") {
			if (GameObject.Find ("crackParticle7").GetComponent <ParticleSystem> ().isPlaying == false) {
				GameObject.Find ("crackParticle7").GetComponent <ParticleSystem> ().Play ();
			}
			if (GameObject.Find ("crackParticle8").GetComponent <ParticleSystem> ().isPlaying == false) {
				GameObject.Find ("crackParticle8").GetComponent <ParticleSystem> ().Play ();
			}
		} else if (other.transform.name == "crack5") {
			if (GameObject.Find ("crackParticle9").GetComponent <ParticleSystem> ().isPlaying == false) {
				GameObject.Find ("crackParticle9").GetComponent <ParticleSystem> ().Play ();
			}
		} else if (other.transform.name == "crack6") {
			if (GameObject.Find ("crackParticle10").GetComponent <ParticleSystem> ().isPlaying == false) {
				GameObject.Find ("crackParticle10").GetComponent <ParticleSystem> ().Play ();
			}
			if (GameObject.Find ("crackParticle11").GetComponent <ParticleSystem> ().isPlaying == false) {
				GameObject.Find ("crackParticle11").GetComponent <ParticleSystem> ().Play ();
			}
			if (GameObject.Find ("crackParticle12").GetComponent <ParticleSystem> ().isPlaying == false) {
				GameObject.Find ("crackParticle12").GetComponent <ParticleSystem> ().Play ();
			}
		} else if (other.transform.name == "crack7") {
			if (GameObject.Find ("crackParticle13").GetComponent <ParticleSystem> ().isPlaying == false) {
				GameObject.Find ("crackParticle13").GetComponent <ParticleSystem> ().Play ();
			}
			if (GameObject.Find ("crackParticle14").GetComponent <ParticleSystem> ().isPlaying == false) {
				GameObject.Find ("crackParticle14").GetComponent <ParticleSystem> ().Play ();
			}
		} else if (other.transform.name == "crack8") {
			if (GameObject.Find ("crackParticle15").GetComponent <ParticleSystem> ().isPlaying == false) {
				GameObject.Find ("crackParticle15").GetComponent <ParticleSystem> ().Play ();
			}
		} else if (other.transform.name == "crack9") {
			if (GameObject.Find ("crackParticle16").GetComponent <ParticleSystem> ().isPlaying == false) {
				GameObject.Find ("crackParticle16").GetComponent <ParticleSystem> ().Play ();
			}
		} else if (other.transform.name == "crack10") {
			if (GameObject.Find ("crackParticle17").GetComponent <ParticleSystem> ().isPlaying == false) {
				GameObject.Find ("crackParticle17").GetComponent <ParticleSystem> ().Play ();
			}
			if (GameObject.Find ("crackParticle18").GetComponent <ParticleSystem> ().isPlaying == false) {
				GameObject.Find ("crackParticle18").GetComponent <ParticleSystem> ().Play ();
			}
		} else if (other.transform.name == "crack11") {
			if (GameObject.Find ("crackParticle19").GetComponent <ParticleSystem> ().isPlaying == false) {
				GameObject.Find ("crackParticle19").GetComponent <ParticleSystem> ().Play ();
			}
			if (GameObject.Find ("crackParticle20").GetComponent <ParticleSystem> ().isPlaying == false) {
				GameObject.Find ("crackParticle20").GetComponent <ParticleSystem> ().Play ();
			}
		}
	}
}
