using UnityEngine;

public class DeathAnim : StateMachineBehaviour {

	// OnStateExit is called when a transition ends and the state machine finishes evaluating this state
	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {

		// Finishes the death that BasicUnit.unitdeath started through the Dead flag.
		animator.transform.gameObject.SendMessage ("Kill");
	}
}
