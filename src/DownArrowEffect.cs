/*
 * Bobs the object 0.2 units down and back in a half-second ping-pong loop, starting from where it
 * sits at Start.
 */
using UnityEngine;

public class DownArrowEffect : MonoBehaviour {


	// Use this for initialization
	void Start () {
		iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(gameObject.transform.position.x,gameObject.transform.position.y - 0.2f,0),
			"easeType", iTween.EaseType.easeOutSine,"time", .5f,"loopType", iTween.LoopType.pingPong));
	}
}
