/*
 * Behaviour-tree condition that succeeds when the owning unit's hastarget() equals sucesstrue, so
 * it can test for either a target or none.
 */
using UnityEngine;

public class CheckTarget : BehaviourMachine.ConditionNode {
	BasicUnit bu;
	public bool sucesstrue;

	public override void Start() {
		bu = owner.root.GetComponent<BasicUnit> ();
	}
	public override BehaviourMachine.Status Update()
	{
		if (bu.hastarget () == sucesstrue) {
			return BehaviourMachine.Status.Success;
		}
		return BehaviourMachine.Status.Failure;
	}
}
