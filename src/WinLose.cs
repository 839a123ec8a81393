/*
 * Ends a match. Win or lose shows the matching canvas with the resource displays, plays a sound,
 * freezes time and records that the game is over. Win saves the metal and energy scores, while
 * lose sets the current planet's values to 0.
 */
using UnityEngine.UI;
using UnityEngine;

public class WinLose : MonoBehaviour
{

    private static WinLose instance;
    public GameObject winCanvas;

    public GameObject loseCanvas;

    public GameObject notification;
    public GameObject metalDisp;
    public GameObject energyDisp;

    public AudioClip winSFX;
    public AudioClip loseSFX;

    private bool gamefinshed;
    // Use this for initialization
    void Start()
    {
        // Set in Start, so Instance() returns null before this runs, and it returns the most
        // recently started WinLose.
        instance = this;
    }

    public static WinLose Instance()
    {
        return instance;
    }

    public void win()
    {
        // Panels change only when this canvas is assigned. Saving, sound and the pause happen
        // regardless.
        if (winCanvas != null)
        {
            winCanvas.SetActive(true);
            metalDisp.SetActive(true);
            energyDisp.SetActive(true);
            notification.SetActive(false);
        }
        Metal.instance.SaveScoreToMemeory();
        Energy.instance.SaveScoreToMemeory();
        SoundCtrl.Instance().playclip(winSFX);
        Time.timeScale = 0.0f;
        gamefinshed = true;
    }
    public void lose()
    {
        if (loseCanvas != null)
        {
            loseCanvas.SetActive(true);
            metalDisp.SetActive(true);
            energyDisp.SetActive(true);
            notification.SetActive(false);
        }

        Metal.instance.SetCurrentPlanetMetalValue(0);
        Energy.instance.SetCurrentPlanetEnergyValue(0);
        SoundCtrl.Instance().playclip(loseSFX);
        Time.timeScale = 0.0f;
        gamefinshed = true;
    }
    public bool isgamedone()
    {
        return gamefinshed;
    }
}
