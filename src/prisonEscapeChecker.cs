/*
 * Ends the level when an object tagged run or companion enters this trigger during play: it shows
 * the first child, marks the game over, hides the controls and calls gameOverFunc six seconds
 * later.
 */
using UnityEngine;

public class prisonEscapeChecker : MonoBehaviour {


	gameControler GameControler;
	// Use this for initialization
	void Start () {
		GameControler = GameObject.FindObjectOfType<gameControler> ();
	}

	void OnTriggerEnter(Collider other) {
		if (other.gameObject.tag=="run" || other.gameObject.tag == "companion") {
			if (!GameControler.gameOver && !GameControler.gameWin) {
				gameObject.transform.GetChild (0).gameObject.SetActive (true);
				// Setting gameOver first makes later entries do nothing.
				GameControler.gameOver = true;
				GameControler.hideControls ();
				Invoke ("gameOver", 6);
			}
		}
	}

	void gameOver() {
		GameControler.gameOverFunc ();
	}
}
