using UnityEngine;

public class ArrowEffect : MonoBehaviour {
	

	// Use this for initialization
	void Start () {
		// Pulses x scale to 0.98 and back forever at a fixed speed, not duration.
		iTween.ScaleTo(gameObject, iTween.Hash("x", 0.98, "loopType", iTween.LoopType.pingPong, "speed", 0.1f,"easeType",iTween.EaseType.linear));
	}
	
	// Update is called once per frame
	void Update () {

	}
}
