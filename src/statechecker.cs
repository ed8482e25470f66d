/*
 * When the animator state it is attached to is entered, turns on the object's NavMeshAgent and
 * runAI, if present, so the character starts moving.
 */
using UnityEngine;

public class statechecker : StateMachineBehaviour {

	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		GameObject go = animator.gameObject;
		if (go.GetComponent<UnityEngine.AI.NavMeshAgent>()) {
			go.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = true;
		}
		if (go.GetComponent<runAI>()) {
			go.GetComponent<runAI>().enabled = true;
		}

	}
}
