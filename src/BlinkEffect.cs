/*
 * Makes the tk2dSprite on this object blink forever, switching between fully transparent and fully
 * opaque white and holding each state for a random time from 0 to 1 second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BlinkEffect : MonoBehaviour {

	float time;
	// Use this for initialization
	void Start () {
		StartCoroutine (blinkEffect ());
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	IEnumerator blinkEffect ()
	{
		this.gameObject.GetComponent<tk2dSprite> ().color = new Color (1, 1, 1, 0);
		time = Random.Range (0f , 1f);
		yield return new WaitForSeconds (time);
		this.gameObject.GetComponent<tk2dSprite> ().color = new Color (1, 1, 1, 1);
		time = Random.Range (0f , 1f);
		yield return new WaitForSeconds (time);
		// The coroutine restarts itself instead of looping, so the cycle runs until this
		// behaviour's coroutines stop.
		StartCoroutine (blinkEffect ());
	}
}
