namespace Pathfinding {
	/** Threading mode for graph updates. */
	public enum GraphUpdateThreading {
		/// <summary>
		/// Values are bit flags; 3 combines SeparateThread and UnityInit.
		/// </summary>
		UnityThread = 0,
		SeparateThread = 1,
		UnityInit = 2,
		UnityPost = 4,
		/** Combination of SeparateThread and UnityInit.
		  * \see SeparateThread
		  * \see UnityInit */
		SeparateAndUnityInit = 3
	}
}
