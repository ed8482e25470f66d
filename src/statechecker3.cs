/*
 * While the state it is attached to updates, resumes the NavMeshAgent at speed 2 whenever layer
 * 0's current state is run; unlike statechecker2, it leaves enemyAI untouched.
 */
using UnityEngine;
using UnityEngine.AI;
public class statechecker3 : StateMachineBehaviour {
	override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (animator.GetCurrentAnimatorStateInfo (0).IsName ("run")) {
			GameObject go = animator.gameObject;
			go.GetComponent<UnityEngine.AI.NavMeshAgent> ().isStopped = false;
			go.GetComponent<UnityEngine.AI.NavMeshAgent> ().speed = 2;
		}
	}
}
