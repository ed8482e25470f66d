/*
 * Pulses this object's x and y scale to 1.1 and back forever, 0.2 seconds each way.
 */
using UnityEngine;

public class ScaleBtnEffect : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		iTween.ScaleTo(gameObject, iTween.Hash ("x", 1.1f, "y", 1.1f, "time", 0.2f, "easetype", iTween.EaseType.linear, "loopType", iTween.LoopType.pingPong));
	}
}
