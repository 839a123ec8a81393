/*
 * Runs the steps in the serialized subTutorialList. A TextPopup step shows the next message and
 * pauses the game until ContinueToNextSubtutorial unpauses it and hides the panel. An
 * ActionCondition step polls CheckCondition each frame. Its only condition waits until
 * mainCameraHyperspaceAnimator is gone. After the last step tutorialCompleted is set and the
 * component disables itself.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WelcomeToTutorial : MonoBehaviour
{
    public enum SubTutorial
    {
        TextPopup, ActionCondition
    }
    
    public GameObject mainCameraHyperspaceAnimator;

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
        if(tutorialCompleted == true)
        {
            enabled = false;
        }

        if (checkConditionOn)
        {
            CheckCondition();
        }

        // Advances only when no step is running and none finished this Update. The else branch
        // clears the finished flag, so the next step starts one frame later.
        if (currentSubTutorialCompleted == false && tutorialInProgress == false)
        {
            currentSubTutorialIndex++;

            if(currentSubTutorialIndex >= subTutorialList.Count)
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
        if(subTutorialList[currentSubTutorialIndex] == SubTutorial.TextPopup)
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

        if(UICluster.activeSelf)
        {
            UICluster.SetActive(false);
        }
    }

    private void DisplayText()
    {
        if(UICluster.activeSelf == false)
        {
            UICluster.SetActive(true);

            Time.timeScale = 0f;
        }

        // Messages are taken in order, one per TextPopup entry.
        tutorialText.text = tutorialMessagesList[currentTutorialMessageIndex];
        currentTutorialMessageIndex++;
    }

    private void CheckCondition()
    {
        // Each poll hides the panel but leaves the time scale alone. A preceding text step has
        // already reset it through ContinueToNextSubtutorial.
        if (UICluster.activeSelf)
        {
            UICluster.SetActive(false);
        }

        switch (currentTutorialConditionIndex)
        {
            case 0:
               // Unity's equality reports a destroyed GameObject as null. This step ends once that
               // object is destroyed, or immediately if it was never assigned.
               if(mainCameraHyperspaceAnimator == null)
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
