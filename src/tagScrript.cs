/*
 * Shows the eight tag objects once on level 1, scaling them up and later scaling them back to
 * zero.
 */
using UnityEngine;

public class tagScrript : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (GameManager.Instance.firsttimetag && GameManager.Instance.showtag && PlayerPrefs.GetInt (gameConstants.currentLevel) == 1) {
			for (int i = 1; i <= 8; i++) {
				// Each tag grows to full size over 1 s after a 0.5 s delay. Each tween calls
				// hidetags on this object when it finishes, so that method can run once per tag.
				iTween.ScaleTo (GameObject.Find ("tag" + i), iTween.Hash ("x", 1f, "y", 1f, "z", 1f,
					"time", 1F, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "hidetags", "oncompletetarget", this.gameObject));
			}

			// Clearing the flag makes the block above run on only one frame.
			GameManager.Instance.firsttimetag = false;
		}
	}

	void hidetags()
	{
		for (int i = 1; i <= 8; i++) {
			iTween.ScaleTo(GameObject.Find("tag"+i), iTween.Hash("x", 0f, "y", 0f, "z", 0f,
				"time", 1F, "delay", 4f, "easetype", iTween.EaseType.linear ));
		}

	}
}
