/*
 * Moves its object with iTween toward the local coordinates in pos on the axes chosen by
 * direction, either once (linear) or back and forth without end (pinpong). With permission withOut
 * the move starts in Start. With permission with, Update waits until the player from gameControler
 * comes within distance, then starts it once. For a one-time move it can also tag the first child
 * while moving and switch the child AutoMoveAndRotate scripts on after the delay and off when the
 * move ends.
 */
using UnityEngine;
using System.Collections;

public class moveTween : MonoBehaviour {
	/// <summary>
	/// Axes of pos that are animated; the others keep their current value.
	/// </summary>
	public enum movingType {x,y,z,xy,xz,yz,xyz};
	public movingType direction;
	public enum movementType {linear,pinpong};
	public movementType movement;
	public Vector3 pos;
	/// <summary>
	/// timeTaken is the tween duration in seconds and delay its start delay; distance is
	/// overwritten to 10 in Start.
	/// </summary>
	public float timeTaken, delay, distance;
	/// <summary>
	/// Makes the proximity trigger fire only once.
	/// </summary>
	bool once;
	public enum permission {withOut,with};
	public permission permissionType;
	/// <summary>
	/// Found only with permission with, since only that mode reads the player position.
	/// </summary>
	gameControler GameControler;
	string newTag;
	public bool assignTag;
	public bool rotateTires;
	// Use this for initialization
	void Start () {
		newTag = "runningCar";
		once = false;
		// Any inspector value for distance is replaced here with 10 units.
		distance = 10;
		if (permissionType == permission.withOut) {
			moveObject ();
		}
		else if (permissionType == permission.with) {
			GameControler = GameObject.FindObjectOfType<gameControler> ();
		}
	}

	void moveObject() {
		if (movement == movementType.linear) {
			if (direction == movingType.x) {
				// islocal makes pos a local position; when the move finishes, iTween calls
				// manageTween on this object.
				iTween.MoveTo (gameObject, iTween.Hash ("x", pos.x, "time", timeTaken, "islocal", true, "delay", delay, "easetype", iTween.EaseType.linear, "oncomplete", "manageTween", 
					"oncompletetarget", gameObject));
			} else if (direction == movingType.y) {
				iTween.MoveTo (gameObject, iTween.Hash ("y", pos.y, "time", timeTaken, "islocal", true, "delay", delay, "easetype", iTween.EaseType.linear, "oncomplete", "manageTween", 
					"oncompletetarget", gameObject));
			} else if (direction == movingType.z) {
				iTween.MoveTo (gameObject, iTween.Hash ("z", pos.z, "time", timeTaken, "islocal", true, "delay", delay, "easetype", iTween.EaseType.linear, "oncomplete", "manageTween", 
					"oncompletetarget", gameObject));
			} else if (direction == movingType.xy) {
				iTween.MoveTo (gameObject, iTween.Hash ("x", pos.x, "y", pos.y, "time", timeTaken, "islocal", true, "delay", delay, "easetype", iTween.EaseType.linear, "oncomplete", "manageTween", 
					"oncompletetarget", gameObject));
			} else if (direction == movingType.xz) {
				iTween.MoveTo (gameObject, iTween.Hash ("x", pos.x, "z", pos.z, "time", timeTaken, "islocal", true, "delay", delay, "easetype", iTween.EaseType.linear, "oncomplete", "manageTween", 
					"oncompletetarget", gameObject));
			} else if (direction == movingType.yz) {
				iTween.MoveTo (gameObject, iTween.Hash ("y", pos.y, "z", pos.z, "time", timeTaken, "islocal", true, "delay", delay, "easetype", iTween.EaseType.linear, "oncomplete", "manageTween", 
					"oncompletetarget", gameObject));
			} else if (direction == movingType.xyz) {
				iTween.MoveTo (gameObject, iTween.Hash ("x", pos.x,"y",pos.y,"z",pos.z, "time", timeTaken, "islocal", true, "delay", delay, "easetype", iTween.EaseType.linear, "oncomplete", "manageTween", 
					"oncompletetarget", gameObject));
			}
		}
		else {
			if (direction == movingType.x) {
				// pingPong loops without end and sets no oncomplete, so manageTween does not run
				// in this mode.
				iTween.MoveTo (gameObject, iTween.Hash ("x", pos.x, "time", timeTaken, "islocal", true,"delay",delay, "easetype", iTween.EaseType.linear, "loopType", iTween.LoopType.pingPong));
			} else if (direction == movingType.y) {
				iTween.MoveTo (gameObject, iTween.Hash ("y", pos.y, "time", timeTaken, "islocal", true,"delay",delay, "easetype", iTween.EaseType.linear, "loopType", iTween.LoopType.pingPong));
			} else if (direction == movingType.z) {
				iTween.MoveTo (gameObject, iTween.Hash ("z", pos.z, "time", timeTaken, "islocal", true,"delay",delay, "easetype", iTween.EaseType.linear, "loopType", iTween.LoopType.pingPong));
			} else if (direction == movingType.xy) {
				iTween.MoveTo (gameObject, iTween.Hash ("x", pos.x, "y", pos.y, "time", timeTaken, "islocal", true,"delay",delay, "easetype", iTween.EaseType.linear, "loopType", iTween.LoopType.pingPong));
			} else if (direction == movingType.xz) {
				iTween.MoveTo (gameObject, iTween.Hash ("x", pos.x, "z", pos.z, "time", timeTaken, "islocal", true,"delay",delay, "easetype", iTween.EaseType.linear, "loopType", iTween.LoopType.pingPong));
			} else if (direction == movingType.yz) {
				iTween.MoveTo (gameObject, iTween.Hash ("y", pos.y, "z", pos.z, "time", timeTaken, "islocal", true,"delay",delay, "easetype", iTween.EaseType.linear, "loopType", iTween.LoopType.pingPong));
			} else if (direction == movingType.xyz) {
				iTween.MoveTo (gameObject, iTween.Hash ("x", pos.x,"y",pos.y,"z",pos.z, "time", timeTaken, "islocal", true,"delay",delay, "easetype", iTween.EaseType.linear, "loopType", iTween.LoopType.pingPong));
			}
		}
	}
	/// <summary>
	/// Runs when a linear move ends: clears the tag set on the first child and stops the tire
	/// rotation scripts.
	/// </summary>
	void manageTween() {
		if (assignTag) {
			gameObject.transform.GetChild (0).tag = "Untagged";
		}
		if (rotateTires) {
			checkRotateScripts (false);

		}
	}

	void checkRotateScripts(bool active) {
		// Collects every AutoMoveAndRotate on this object and its children and sets all of them to
		// active.
		Component[] scripts =  GetComponentsInChildren(typeof(UnityStandardAssets.Utility.AutoMoveAndRotate));
		UnityStandardAssets.Utility.AutoMoveAndRotate script;
		foreach (Component s in scripts) {
			script = (UnityStandardAssets.Utility.AutoMoveAndRotate) s;
			script.enabled = active;
		}
	}

	IEnumerator startTires() {
		// Waits the same delay as the tween, so the tires start turning when movement starts.
		yield return new WaitForSeconds (delay);
		checkRotateScripts (true);
	}
	// Update is called once per frame
	void Update () {

		if (permissionType == permission.with) {
			// Example: with the player 8 units away, 8 < 10 starts the move on this frame, and
			// once then stops any later trigger.
			float dis = Vector3.Distance (GameControler.gamePlayer.transform.position, gameObject.transform.position);
			if (dis < distance && !once) {
				once = true;
				if (assignTag) {
					// The first child carries the runningCar tag only while moving, and
					// manageTween resets it.
					gameObject.transform.GetChild (0).tag = newTag;
				}
				if (rotateTires) {
					StartCoroutine (startTires ());
				}
				moveObject ();
			}
		}
	}
}
