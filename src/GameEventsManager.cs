using UnityEngine;
using System.Collections.Generic;

public class GameEventsManager : MonoBehaviour {
	public static GameEventsManager instance;
	// The index in the list is the event id; an event reveals its reserved object.
	public List<GameObject> reservedEvents = new List<GameObject> ();
	public Dictionary<int, GameObject> reserveEventCorrespondingToSpawn = new Dictionary<int, GameObject> ();

	void Awake(){
		instance = this;
		for (int i = 0; i < reservedEvents.Count; i++) {
			if (reservedEvents [i] != null) {
				reserveEventCorrespondingToSpawn [i] = reservedEvents [i];
			}
		}
	}

	public void CallEvent(int id){
		reserveEventCorrespondingToSpawn [id].SetActive (true);
	}
}
