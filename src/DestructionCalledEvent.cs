/*
 * When destroyed, calls each listed GameEventsManager event whose index is a key of
 * reserveEventCorrespondingToSpawn, skipping the others.
 */
using UnityEngine;
using System.Collections.Generic;

public class DestructionCalledEvent : MonoBehaviour {

	[SerializeField]
	private List<int> eventIndiciesToUnlock;
	
	private void OnDestroy () {
		for(int i = 0; i < eventIndiciesToUnlock.Count; i++) {
			if(GameEventsManager.instance.reserveEventCorrespondingToSpawn.ContainsKey(eventIndiciesToUnlock[i])) {
				GameEventsManager.instance.CallEvent(eventIndiciesToUnlock[i]);
			}
		}
	}
}
