/*
 * Produces resources in ticks: once elapsed time passes ticklength, it adds both rates to running
 * totals shown in the two labels and adds the same amounts to the shared Metal and Energy
 * instances.
 */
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
        if (currentTime > ticklength)
        {
            // Resetting to zero drops the leftover time; with ticklength 1, a frame that reaches
            // 1.02 discards 0.02.
            currentTime = 0;
            currentMetalGenerated += metalCollectionRate;
            currentEnergyGenerated += energyCollectionRate;
            metalText.text = "Metal : " + currentMetalGenerated;
            energyText.text = "Energy : " + currentEnergyGenerated;
            Metal.instance.AddToCurrentPlanetMetalValue(metalCollectionRate);
            Energy.instance.AddToCurrentPlanetEnergyValue(energyCollectionRate);
        }
    }
}
