/*
 * Runs the steps in the serialized subTutorialList. A TextPopup step shows the next message and
 * pauses the game until ContinueToNextSubtutorial unpauses it and hides the panel. An
 * ActionCondition step polls CheckCondition each frame. The single condition completes once the
 * player has dragged through the touch camera for longer than timeToDrag seconds in total. After
 * the last step tutorialCompleted is set and the component disables itself.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MovePlanetTutorial : MonoBehaviour
{
    public enum SubTutorial
    {
        TextPopup, ActionCondition
    }

    public TouchCamera touchCamera;
    /// <summary>
    /// Total drag time in scaled seconds. It is never reset, so separate drags add up.
    /// </summary>
    private float timeDragged;
    [SerializeField]
    private float timeToDrag = 3.0f;

    public GameObject UICluster;
    public Text tutorialText;

    public bool tutorialCompleted;

    public List<SubTutorial> subTutorialList;
    private int currentSubTutorialIndex;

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

        // A finished step leaves currentSubTutorialCompleted true for one Update, which the else
        // branch clears, so the next step starts a frame later.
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

        // Restoring the time scale here also lets Time.deltaTime advance during a following drag
        // condition.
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
                // Counts only frames where ped exists and reports dragging.
                if (touchCamera.ped != null && touchCamera.ped.dragging == true)
                {
                    timeDragged += Time.deltaTime;
                }

                // The test is strictly greater. At a steady 60 fps each frame adds about 0.0167 s,
                // so the default 3.0 needs just over 180 dragging frames.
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
