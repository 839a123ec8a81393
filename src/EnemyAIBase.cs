/*
 * Base action node that caches the root's Planetcharacter and that character's parent transform,
 * which subclasses treat as the unit's position.
 */
using UnityEngine;

public class EnemyAIBase : BehaviourMachine.ActionNode {
	protected Planetcharacter pc;
	protected Transform ptf;


	public override void Start() {
		pc = owner.root.GetComponent<Planetcharacter> ();
		ptf = pc.transform.parent;
	}
	public override BehaviourMachine.Status Update()
	{
		return BehaviourMachine.Status.Success;
	}
}
