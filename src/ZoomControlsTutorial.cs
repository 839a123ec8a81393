/*
 * Runs the steps in the serialized subTutorialList. A TextPopup step shows the next message and
 * pauses the game until ContinueToNextSubtutorial unpauses it and hides the panel. An
 * ActionCondition step polls CheckCondition each frame. Its only condition ends once the touch
 * camera's field of view has been changing for longer than timeToDrag seconds in total. After the
 * last step tutorialCompleted is set and the component disables itself.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ZoomControlsTutorial : MonoBehaviour
{
    public enum SubTutorial
    {
        TextPopup, ActionCondition
    }
    public TouchCamera touchCamera;
    public float timeDragged;
    [SerializeField]
    private float timeToDrag = 3.0f;

    public GameObject UICluster;
    public Text tutorialText;

    public bool tutorialCompleted;

    public List<SubTutorial> subTutorialList;
    private int currentSubTutorialIndex;
    /// <summary>
    /// Field of view seen on the previous poll. It starts at its serialized value, so the first
    /// poll counts as a change unless that equals the camera's.
    /// </summary>
    public float prevZoomValue;
    [SerializeField]
    private List<string> tutorialMessagesList;
    private int currentTutorialMessageIndex;

    private int currentTutorialConditionIndex;

    private bool currentSubTutorialCompleted;
    private bool tutorialInProgress;
    private bool checkConditionOn;

    private void Start()
    {
        tutorialCompleted = false;
        currentSubTutorialIndex = -1;

        currentTutorialMessageIndex = 0;
        currentTutorialConditionIndex = 0;

        currentSubTutorialCompleted = false;
    }

    private void Update()
    {
       
        if (tutorialCompleted == true)
        {
            enabled = false;
        }

        if (checkConditionOn)
        {
            CheckCondition();
        }

        // A finished step leaves its flag set for one Update, which the else branch clears before
        // the next step starts.
        if (currentSubTutorialCompleted == false && tutorialInProgress == false)
        {
            currentSubTutorialIndex++;

            if (currentSubTutorialIndex >= subTutorialList.Count)
            {
                tutorialCompleted = true;
                return;
            }

            ExecuteCorrespondingSubtutorial();

            tutorialInProgress = true;
        }
        else
        {
            currentSubTutorialCompleted = false;
        }
    }
    private void ExecuteCorrespondingSubtutorial()
    {
        if (subTutorialList[currentSubTutorialIndex] == SubTutorial.TextPopup)
        {
            DisplayText();
        }

        else if (subTutorialList[currentSubTutorialIndex] == SubTutorial.ActionCondition)
        {
            checkConditionOn = true;
        }
    }
    public void ContinueToNextSubtutorial()
    {
        tutorialInProgress = false;
        currentSubTutorialCompleted = true;

        Time.timeScale = 1;

        if (UICluster.activeSelf)
        {
            UICluster.SetActive(false);
        }
    }

    private void DisplayText()
    {
        if (UICluster.activeSelf == false)
        {
            UICluster.SetActive(true);

            Time.timeScale = 0f;
        }

        tutorialText.text = tutorialMessagesList[currentTutorialMessageIndex];
        currentTutorialMessageIndex++;
    }

    private void CheckCondition()
    {
        if (UICluster.activeSelf)
        {
            UICluster.SetActive(false);
        }

        switch (currentTutorialConditionIndex)
        {
            case 0:
                if (touchCamera.maincamera.fieldOfView != prevZoomValue)
                {
                    // Adds scaled time only for frames where the value moved. About 3 s of zooming
                    // meets the default timeToDrag, and pauses between zooms are not counted.
                    timeDragged += Time.deltaTime;
                }
                // Updated every poll, so each frame compares against the one just before it.
                prevZoomValue = touchCamera.maincamera.fieldOfView;

                if (timeDragged > timeToDrag)
                {
                    checkConditionOn = false;
                    currentTutorialConditionIndex++;
                    currentSubTutorialCompleted = true;
                    tutorialInProgress = false;
                }
                break;

            default:
                break;
        }
    }
}
