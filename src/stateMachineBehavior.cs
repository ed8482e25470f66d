using UnityEngine;

public class stateMachineBehavior : StateMachineBehaviour {

	// OnStateEnter is called before OnStateEnter is called on any state inside this state machine
	public override void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		
	}

	//OnStateMachineEnter is called when entering a statemachine via its Entry Node
	override public void OnStateMachineEnter(Animator animator, int stateMachinePathHash) {
		// The int overload excludes 5, so idle is 0 to 4; each value needs its own transition.
		int randomSelect = Random.Range (0, 5);
		animator.SetInteger ("idle", randomSelect);
	}
}
