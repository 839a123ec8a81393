using UnityEngine;

/// <summary>
/// Enables each tower's collector after its delay from level start, e.g. 60, 120 and 180 seconds by
/// default.
/// </summary>
public class ResourceCollectorUnlocker : MonoBehaviour {

	[SerializeField]
	GameObject firstTower;

	[SerializeField]
	GameObject secondTower;

	[SerializeField]
	GameObject thirdTower;

	[SerializeField]
	float firstUnlockTime=60f;

	[SerializeField]
	float secondUnlockTime=120f;

	[SerializeField]
	float thirdUnlockTime=180f;

	bool firstTowerUnlocked=false;
	bool secondTowerUnlocked=false;
	bool thirdTowerUnlocked=false;

	float startTime;
	float passedTime;

	// Use this for initialization
	void Start () {
		startTime = Time.time;//Levels time starts ticking
		// Towers produce nothing until unlocked; all three references must be assigned.
		firstTower.GetComponent<ResourceCollector> ().enabled = false;
		secondTower.GetComponent<ResourceCollector> ().enabled = false;
		thirdTower.GetComponent<ResourceCollector> ().enabled = false;

	}
	
	// Update is called once per frame
	void Update () {
	 
      // Time.time follows timeScale, so paused tutorial pop-ups delay unlocks too.
      passedTime= Time.time - startTime;
		if (passedTime > firstUnlockTime && firstTowerUnlocked==false) {
			//First Tower's production starts 
			firstTower.GetComponent<ResourceCollector> ().enabled = true;
			firstTowerUnlocked = true;
		}
		if (passedTime > secondUnlockTime && secondTowerUnlocked==false) {
			//Second Towers production starts
			secondTower.GetComponent<ResourceCollector> ().enabled = true;
			secondTowerUnlocked = true;
		}
		if (passedTime > thirdUnlockTime && thirdTowerUnlocked==false) {
			//Third Towers production starts
			thirdTower.GetComponent<ResourceCollector> ().enabled = true;
			thirdTowerUnlocked = true;
		}
		// Once all three are on, this component disables itself to stop polling.
		if (firstTowerUnlocked == true && secondTowerUnlocked == true && thirdTowerUnlocked == true) {
			//No need for checks anymore. 
			this.GetComponent<ResourceCollectorUnlocker>().enabled=false;
		}
	}
}
