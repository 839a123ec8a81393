/*
 * Fires game event gameEventID on click, and removes the EventTrigger if destroyTrigger is set, so
 * it fires only once.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class GameEventClick : MonoBehaviour {

	public int gameEventID;
	public bool destroyTrigger;
	public EventTrigger clickTrigger;
	public void ClickGameEevnt(){
		GameEventsManager.instance.CallEvent (gameEventID);
		if (destroyTrigger) {
			Destroy (clickTrigger);
		}
	}
}
