using UnityEngine;

public class Rotation : MonoBehaviour {

	// Use this for initialization
	void Start () {
		gameObject.transform.Rotate (new Vector3(0, 0, 5));
		// A far target at fixed speed keeps it turning slowly for a long time.
		iTween.RotateTo(gameObject, iTween.Hash("z",-15000f,"speed", 20f,"easeType",iTween.EaseType.linear));
	}
	
	// Update is called once per frame
	void Update () {
	}
}
