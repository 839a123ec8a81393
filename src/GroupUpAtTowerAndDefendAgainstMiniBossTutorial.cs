/*
 * Runs the steps in the serialized subTutorialList. A TextPopup step shows the next message and
 * pauses the game until ContinueToNextSubtutorial unpauses it and hides the panel. An
 * ActionCondition step polls the next CheckCondition case every frame until that case completes
 * itself. Here the only condition fires game event 4 and finishes at once. After the last step
 * tutorialCompleted is set and the component disables itself.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GroupUpAtTowerAndDefendAgainstMiniBossTutorial : MonoBehaviour
{
    public enum SubTutorial
    {
        TextPopup, ActionCondition
    }

    public GameEventsManager gameEventsManager;
    public TouchCamera touchCamera;
    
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
    private bool pressedPanToButton;
    private bool pressedFocusButton;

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

        // A step advances only when none is running and none just finished. A finished step leaves
        // currentSubTutorialCompleted true, so the else branch clears it and the next step starts
        // one Update later. An empty list completes on the first Update.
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

            // Pauses only when the panel goes from hidden to shown.
            Time.timeScale = 0f;
        }

        // Messages are used in order, one per TextPopup entry, so the list needs at least that
        // many strings.
        tutorialText.text = tutorialMessagesList[currentTutorialMessageIndex];
        currentTutorialMessageIndex++;
    }

    public void PressedFocusButton()
    {
        pressedFocusButton = true;
    }

    private void CheckCondition()
    {
        if (UICluster.activeSelf)
        {
            UICluster.SetActive(false);
        }


        // Cases count the ActionCondition steps already finished, not list positions. Any further
        // condition step falls to default and never ends.
        switch (currentTutorialConditionIndex)
        {
            case 0:
                gameEventsManager.CallEvent(4);

                checkConditionOn = false;
                currentTutorialConditionIndex++;
                currentSubTutorialCompleted = true;
                tutorialInProgress = false;
                break;

            default:
                break;
        }
    }
}
