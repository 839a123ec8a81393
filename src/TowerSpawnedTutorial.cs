/*
 * Runs the steps in the serialized subTutorialList. A TextPopup step shows the next message and
 * pauses the game until ContinueToNextSubtutorial unpauses it and hides the panel. An
 * ActionCondition step polls the next CheckCondition case each frame. Its three conditions run in
 * turn: fire game event 2, wait for PressedTowerButton to have been called, then wait for the
 * touch camera's panDone. After the last step tutorialCompleted is set and the component disables
 * itself.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TowerSpawnedTutorial : MonoBehaviour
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
    /// <summary>
    /// Set by PressedTowerButton and never cleared, so a press made before the matching condition
    /// step still counts.
    /// </summary>
    private bool pressedTowerButton;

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

        // A finished step keeps currentSubTutorialCompleted true until the else branch clears it,
        // delaying the next step by one Update. An empty list completes at once.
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

        tutorialText.text = tutorialMessagesList[currentTutorialMessageIndex];
        currentTutorialMessageIndex++;
    }

    public void PressedTowerButton()
    {
        pressedTowerButton = true;
    }

    private void CheckCondition()
    {
        if (UICluster.activeSelf)
        {
            UICluster.SetActive(false);
        }

        
        // Cases are chosen by how many condition steps have finished. The fourth and later
        // ActionCondition entries fall to default and never end.
        switch (currentTutorialConditionIndex)
        {
            case 0:
                // Fires the event and completes in one call, without waiting for the player.
                gameEventsManager.CallEvent(2);

                checkConditionOn = false;
                currentTutorialConditionIndex++;
                currentSubTutorialCompleted = true;
                tutorialInProgress = false;
                break;

            case 1:
                if (pressedTowerButton)
                {
                    checkConditionOn = false;
                    currentTutorialConditionIndex++;
                    currentSubTutorialCompleted = true;
                    tutorialInProgress = false;
                }
                break;


            case 2:
                // panDone is read fresh each frame, and this step ends on the first frame it is
                // true.
                if (touchCamera.panDone)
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
