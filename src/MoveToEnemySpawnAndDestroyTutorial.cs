/*
 * Runs the steps in the serialized subTutorialList. A TextPopup step shows the next message and
 * pauses the game until ContinueToNextSubtutorial unpauses it and hides the panel. An
 * ActionCondition step polls the next CheckCondition case each frame. The first condition fires
 * game event 3 and ends at once, and the second waits for enemyNest to be gone. After the last
 * step tutorialCompleted is set and the component disables itself.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MoveToEnemySpawnAndDestroyTutorial : MonoBehaviour
{
    public enum SubTutorial
    {
        TextPopup, ActionCondition
    }

    public GameEventsManager gameEventsManager;
    public GameObject enemyNest;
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

        // Steps advance only when none is running and none finished this Update. The else branch
        // clears the finished flag, so the next step begins one frame later.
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

        // Messages are taken one per TextPopup entry, in order. If there are fewer strings than
        // TextPopup entries, this index runs past the list and the indexer throws.
        tutorialText.text = tutorialMessagesList[currentTutorialMessageIndex];
        currentTutorialMessageIndex++;
    }

    private void CheckCondition()
    {
        if (UICluster.activeSelf)
        {
            UICluster.SetActive(false);
        }


        // Case numbers count finished ActionCondition steps, so list order decides which case a
        // condition step gets.
        switch (currentTutorialConditionIndex)
        {
            case 0:
                // Completes in the same call, so this step never waits on the player.
                gameEventsManager.CallEvent(3);

                checkConditionOn = false;
                currentTutorialConditionIndex++;
                currentSubTutorialCompleted = true;
                tutorialInProgress = false;

                break;

            case 1:
                // Unity's equality treats a destroyed GameObject as null. This passes once the
                // nest is destroyed, or at once if none was assigned.
                if (enemyNest == null)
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
