using UnityEngine;
using UnityEngine.UI;


public class ResourceCollector : MonoBehaviour
{
    

    public Text metalText;
    public Text energyText;



    [SerializeField]
    int metalCollectionRate = 3;
    [SerializeField]
    int energyCollectionRate = 1;
    [HideInInspector]
    public bool levelCompleted = false;

    public float ticklength;
    public float currentTime;
    int currentMetalGenerated = 0;
    int currentEnergyGenerated = 0;



    void Update()
    {
        currentTime += Time.deltaTime;
        // Each tick shows totals from before this tick's add, so the label lags one tick, e.g.
        // after the first tick it shows 0 with rate 3.
        if (currentTime > ticklength)
        {
            currentTime = 0;
            metalText.text = "Metal : " + currentMetalGenerated;
            energyText.text = "Energy : " + currentEnergyGenerated;
            currentMetalGenerated += metalCollectionRate;
            currentEnergyGenerated += energyCollectionRate;
            // Both resource singletons must exist in the scene.
            Metal.instance.AddToCurrentPlanetMetalValue(metalCollectionRate);
            Energy.instance.AddToCurrentPlanetEnergyValue(energyCollectionRate);
        }
    }
}
