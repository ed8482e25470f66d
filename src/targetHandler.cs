using UnityEngine;

public class targetHandler : MonoBehaviour {

	private gameControler GameControler;

	// Use this for initialization
	void Start () {
		GameControler = FindObjectOfType<gameControler>();
	}

	void OnTriggerEnter(Collider other) //Enter Knife to the Target (Cube)
	{
		// Only objects tagged "knife" end the round, and only while no win has begun; other
		// triggers are ignored.
		if (other.gameObject.tag == "knife" && !GameControler.gameWin) {
			GetComponent<Animator> ().SetTrigger ("death"); //Play Animation
			TargetKilledByKiller ();
		} 
	}

	void TargetKilledByKiller () {  
		// Reached only before a win has begun. gameOver is set before gameOverFunc, so that call
		// shows the death popup at once.
		GameControler.gameOver = true;
		GameControler.gameOverFunc ();
	}
}
