/*
 * Starts an endless linear iTween spin when the object starts: around y for bombPlant or heliCam
 * tags, otherwise around z and faster.
 */
using UnityEngine;

public class LoopRotate : MonoBehaviour {

	// Use this for initialization
	void Start () {

		if(gameObject.tag == "bombPlant")
		{
			iTween.RotateTo(gameObject, iTween.Hash ("y", -1080f, "loopType", iTween.LoopType.loop, "speed", 10f, "easeType", iTween.EaseType.linear));
		}
		else if(gameObject.tag == "heliCam")
		{
			iTween.RotateTo(gameObject, iTween.Hash ("y", -1080f, "loopType", iTween.LoopType.loop, "speed", 10f, "easeType", iTween.EaseType.linear));
		}
		else
		{
			// Rotating by zero leaves the rotation unchanged, so the spin begins from the current
			// pose.
			gameObject.transform.Rotate(0, 0, 0);
			iTween.RotateTo(gameObject, iTween.Hash ("z", -1080f, "loopType", iTween.LoopType.loop, "speed", 45f, "easeType", iTween.EaseType.linear));
		}

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
