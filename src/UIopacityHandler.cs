/*
 * Pulses the Image's alpha. Every second the flag flips, sending the image to fadingValue and then
 * back to full opacity.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIopacityHandler : MonoBehaviour {

	public float fadingTime;
	Image fadingObject;
	bool fade;
	public float fadingValue;
	float timer;

	// Use this for initialization
	void Start () {
		fade = false;
		// This overrides any Inspector value, so each cross-fade lasts 0.5 s.
		fadingTime = 1;
		fadingObject = GetComponent<Image> ();
		StartCoroutine (uiFadeIn ());
	}

	IEnumerator uiFadeIn ()
	{
		yield return new WaitForSeconds (1);
		fade = true;
		yield return new WaitForSeconds (1);
		fade = false;
		StartCoroutine (uiFadeIn ());
	}
	
	// Update is called once per frame
	void Update () {
		if (!fade) {
			fadingObject.CrossFadeAlpha(fadingValue, fadingTime/2, false);

		} 
		else {
			fadingObject.CrossFadeAlpha(1, fadingTime/2, false);
		}
	}
}
