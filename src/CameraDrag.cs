/*
 * Finds a camera at start and logs a message when OnDrag runs.
 */
using UnityEngine;

public class CameraDrag : MonoBehaviour {
	Camera mc;
	// Use this for initialization
	void Start () {
		mc = Camera.FindObjectOfType<Camera> ();
	}
	
	public void OnDrag () {
		Debug.Log ("Draging");
	}

	void Update() {
	}
}
