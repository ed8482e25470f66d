using UnityEngine;

public class LeftArrowEffect : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// Moves 0.2 units toward +x and back each half second; z becomes 0.
		iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(gameObject.transform.position.x + 0.2f,gameObject.transform.position.y,0),
			"easeType", iTween.EaseType.easeOutSine,"time", .5f,"loopType", iTween.LoopType.pingPong));
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
