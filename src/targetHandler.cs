using UnityEngine;

public class targetHandler : MonoBehaviour {

	private gameControler GameControler;

	// Use this for initialization
	void Start () {
		GameControler = FindObjectOfType<gameControler>();
	}

	void OnTriggerEnter(Collider other) //Enter Knife to the Target (Cube)
	{
		// Only objects tagged "knife" end the round; other triggers are ignored.
		if (other.gameObject.tag == "knife") {
			GetComponent<Animator> ().SetTrigger ("death"); //Play Animation
			TargetKilledByKiller ();
		} 
	}

	void TargetKilledByKiller () {  
		// gameOver is set before gameOverFunc, so that call already sees it.
		GameControler.gameOver = true;
		GameControler.gameOverFunc ();
	}
}
