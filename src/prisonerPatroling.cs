/*
 * Sends a NavMeshAgent wandering between the points in gameControler.randomPos, choosing each next
 * point at random and never the same index twice in a row when more than one exists.
 */
using UnityEngine;
using UnityEngine.AI;

public class prisonerPatroling : MonoBehaviour {

	private int destPoint = 0;
	private int lastPoint;
	private UnityEngine.AI.NavMeshAgent agent;
	gameControler GameControler;
	// Use this for initialization
	void Start () {
		GameControler = GameObject.FindObjectOfType<gameControler> ();
		agent = GetComponent<UnityEngine.AI.NavMeshAgent>();
		agent.autoBraking = false;
		// Random.Range with ints excludes the upper bound, so the index runs from 0 to Count - 1.
		lastPoint = destPoint = UnityEngine.Random.Range (0, GameControler.randomPos.Count);
		GotoNextPoint();
	}

	void GotoNextPoint() {
		if (GameControler.randomPos.Count == 0)
			return;
		// Heads to the point chosen last time, then picks the next one now.
		agent.destination = GameControler.randomPos[destPoint].transform.position;
		// With a single point there is no other to choose, so it is kept.
		do{
			destPoint = UnityEngine.Random.Range (0, GameControler.randomPos.Count);
		}while(destPoint == lastPoint && GameControler.randomPos.Count > 1);
		lastPoint = destPoint;
	}


	void Update () {
		// autoBraking is off, so the next point is picked within 0.5 units to keep the agent
		// moving.
		if (!agent.pathPending && agent.remainingDistance < 0.5f)
			GotoNextPoint();
	}
}
