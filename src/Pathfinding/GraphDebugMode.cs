using UnityEngine;

namespace Pathfinding {
	/** Different modes for debugging the graphs.
	 * Showing the graphs for the editor and game can be toggled using the buttons at the bottom left of the game window.\n
	 * When you have selected a debug mode, you can click on individual nodes in the scene to see debug data about them.
	 */
	public enum GraphDebugMode {
		/// <summary>
		/// Each mode picks which node value sets the debug colour.
		/// </summary>
		Areas,		/** @deprecated Old mode of showing areas */
		G,			/** Color nodes by their G score. See Pathfinding.Node.G */
		H,			/** Color nodes by their H score. See Pathfinding.Node.H */
		F,			/** Color nodes by their F score. See Pathfinding.Node.F */
		Penalty,	/** Color nodes by their Penalty score. See Pathfinding.Node.Penalty */
		Connections,/** Color nodes by how many connections they have */
		Tags,		/** Color nodes by an arbitrary tag. See Pathfinding.Node.Tag */
	}
}
