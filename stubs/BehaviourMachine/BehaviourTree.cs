// Stand-in for the behaviour-tree package: Status, the action and condition nodes and the tree that ticks them, written from their callers.
using UnityEngine;

namespace BehaviourMachine
{
	public enum Status { Success, Failure }

	/// <summary>A node is a component on the unit, so a copied unit gets its own nodes.</summary>
	public abstract class BehaviourNode : Component
	{
		[System.NonSerialized] internal bool started;
		public BehaviourTree owner { get { return GetComponent<BehaviourTree> (); } }
		public virtual void Start () { }
		public virtual Status Update () { return Status.Success; }
	}

	public abstract class ActionNode : BehaviourNode { }

	public abstract class ConditionNode : BehaviourNode { }

	/// <summary>Ticks the nodes of its object each Update in the order they were added, as a sequence.</summary>
	public class BehaviourTree : MonoBehaviour
	{
		public BehaviourTree root { get { return this; } }

		void Update ()
		{
			foreach (BehaviourNode node in GetComponents<BehaviourNode> ()) {
				if (!node.started) {
					node.started = true;
					node.Start ();
				}
				if (node.Update () != Status.Success) {
					break;
				}
			}
		}
	}
}
