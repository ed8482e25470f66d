/*
 * Ties enemyAI and the NavMeshAgent to animator states: entering layDown or layDown1 disables
 * enemyAI and stops the agent. Entering run, or updating while layer 0 is in run, re-enables both
 * at speed 2.
 */
using UnityEngine;
using UnityEngine.AI;
public class statechecker2 : StateMachineBehaviour {
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(stateInfo.IsName("layDown")) {
			GameObject go = animator.gameObject;
			go.GetComponent<enemyAI> ().enabled = false;
			go.GetComponent<UnityEngine.AI.NavMeshAgent> ().isStopped = true;
		}
		if(stateInfo.IsName("run")) {
			GameObject go = animator.gameObject;
			go.GetComponent<enemyAI> ().enabled = true;
			go.GetComponent<UnityEngine.AI.NavMeshAgent> ().isStopped = false;
			go.GetComponent<UnityEngine.AI.NavMeshAgent> ().speed = 2;
		}

		if(stateInfo.IsName("layDown1")) {
			GameObject go = animator.gameObject;
			go.GetComponent<enemyAI> ().enabled = false;
			go.GetComponent<UnityEngine.AI.NavMeshAgent> ().isStopped = true;
		}
	}
		
	override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		// Reads layer 0's current state rather than stateInfo, so AI and agent are switched on at
		// each update while layer 0 is in run.
		if (animator.GetCurrentAnimatorStateInfo (0).IsName ("run")) {
			GameObject go = animator.gameObject;
			go.GetComponent<enemyAI> ().enabled = true;
			go.GetComponent<UnityEngine.AI.NavMeshAgent> ().isStopped = false;
			go.GetComponent<UnityEngine.AI.NavMeshAgent> ().speed = 2;
		}
	}
}
