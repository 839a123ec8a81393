using UnityEngine;

namespace Pathfinding {
	/** Which heuristic to use. For more information, see Pathfinding.Util.Heuristics and the documentation page about
	 * heuristics. The Euclidean heuristic is recommended if the graph is a point graph or otherwise does not have weird
	 * edge costs (if euclidean is measured in world space).
	 */
	public enum Heuristic {
		/** Manhattan distance */
		Manhattan,
		/** Diagonal Manhattan distance */
		DiagonalManhattan,
		/** Euclidean distance */
		Euclidean,
		/** Use no heuristic and set the H score to zero for all nodes */
		None
	}

	/// <summary>
	/// How heuristic optimization pivot points are selected.
	/// </summary>
	public enum HeuristicOptimizationMode {
		None,
		Random,
		RandomSpreadOut,
		Custom
	}
}
