using UnityEngine;

public class Energy : MonoBehaviour {
	public static Energy instance;
	public int currentPlanetEnergyValue;

	void Awake(){
		instance = this;
	}

	public void AddToCurrentPlanetEnergyValue(int amount){
		currentPlanetEnergyValue += amount;
	}
	public void SetCurrentPlanetEnergyValue(int amount){
		currentPlanetEnergyValue = amount;
	}
	// Adds this planet's energy to the total kept between games.
	public void SaveScoreToMemeory(){
		PlayerPrefs.SetInt ("energy", PlayerPrefs.GetInt ("energy") + currentPlanetEnergyValue);
		PlayerPrefs.Save ();
	}
}
