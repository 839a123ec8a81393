using UnityEngine;

public class Metal : MonoBehaviour {
	public static Metal instance;
	public int currentPlanetMetalValue;

	void Awake(){
		instance = this;
	}

	public void AddToCurrentPlanetMetalValue(int amount){
		currentPlanetMetalValue += amount;
	}
	public void SetCurrentPlanetMetalValue(int amount){
		currentPlanetMetalValue = amount;
	}
	// Adds this planet's metal to the total kept between games.
	public void SaveScoreToMemeory(){
		PlayerPrefs.SetInt ("metal", PlayerPrefs.GetInt ("metal") + currentPlanetMetalValue);
		PlayerPrefs.Save ();
	}
}
