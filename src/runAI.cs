/*
 * Makes a NavMeshAgent chase targetToFollew by setting its destination to the target's current
 * position on each physics step.
 */
using UnityEngine;

public class runAI : MonoBehaviour {
	public GameObject targetToFollew;
	UnityEngine.AI.NavMeshAgent agent;
	gameControler GameControler;
	bool check;
	// Use this for initialization
	void Start () {
		check = false;
		GameControler = GameObject.FindObjectOfType<gameControler> ();
		agent = GetComponent<UnityEngine.AI.NavMeshAgent> ();
	}

	void FixedUpdate () {
		agent.SetDestination (targetToFollew.transform.position);
	}
}
