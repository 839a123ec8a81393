using UnityEngine;

public class MenuTimeRestore : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Undoes a pause carried over from a scene left while timeScale was 0.
		Time.timeScale = 1.0f;
	}
	
}
