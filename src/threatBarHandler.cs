/*
 * Raises a threat value by 0.001 per frame toward a random target. Enemies can also randomly start
 * draining it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class threatBarHandler : MonoBehaviour {

	[HideInInspector]
	public float threat;
	float setValue;
	bool check;

	// Use this for initialization
	void Start () {
		check = false;
		threat = 0f;
		if (this.gameObject.tag == "killer" || this.gameObject.tag == "run" || this.gameObject.tag == "bomber")
		{
			setValue = Random.Range (0.7f, 0.9f); // Player Threat always high
		}
		else
		{
			setValue = setEnemyThreat ();
			StartCoroutine (changeCheckBool ());
		}

	}

	IEnumerator changeCheckBool ()
	{
		yield return new WaitForSeconds (5f);
		// Each 10-second cycle has a 1-in-10 chance to start draining after 5 s and a 1-in-10
		// chance to stop after 10 s.
		int rand = Random.Range (0, 10);
		if (rand == 5)
		{
			check = true;
		}

		yield return new WaitForSeconds (5f);

		int rand1 = Random.Range (0, 10);
		if (rand1 == 6) {
			check = false;
		}

		StartCoroutine (changeCheckBool ());
	}

	float setEnemyThreat ()
	{
		return Random.Range(0, GameManager.Instance.threatBarLimit); // Set Enemy threat value 
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (!check)
		{
			if (threat < setValue) {
				// The step is per frame, so a target of 0.8 takes 800 frames to reach.
				threat += 0.001f;
			}
		} 
		else
		{
			if (threat > 0) {
				threat -= 0.001f;
			}
		}
		
	}
}
