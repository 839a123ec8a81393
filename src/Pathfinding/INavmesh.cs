/*
 * Declares GetNodes, which passes graph nodes to a caller-given callback.
 */
using UnityEngine;

namespace Pathfinding {
	public interface INavmesh {
		void GetNodes (System.Action<GraphNode> del);
	}
}
