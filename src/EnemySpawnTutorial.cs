using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;


/// <summary>
/// Same step runner as the drop units tutorial, with conditions for a spawn event, the pan button
/// and the camera pan.
/// </summary>
public class EnemySpawnTutorial : MonoBehaviour {

    public enum SubTutorial
    {
        TextPopup,
        ActionCondition,
    }

	public GameEventsManager gameEventsManager;
	public TouchCamera touchCamera;


    public GameObject UICluster;
    public Text tutorialText;
    public bool tutorialCompleted;
 
    public List<SubTutorial> subTutorialList;
    private int currentSubTutorialIndex;


    [SerializeField]
    List<string> tutorialMessagesList;
    private int currentTutorialMessageIndex;

    private int currentTutorialConditionIndex;

    private bool currentSubTutorialCompleted;
    private bool tutorialInProgress;

    private bool checkConditionOn;

    private bool pressedPanToButton;

    // Use this for initialization
    void Start () {

        tutorialCompleted = false;
        currentSubTutorialIndex = -1;
        currentTutorialMessageIndex = 0;
        currentTutorialConditionIndex = 0;
        currentSubTutorialCompleted = false;


    }
	
	// Update is called once per frame
	void Update () {
       
        // Setting enabled to false stops later frames but this frame keeps running.
        if (tutorialCompleted) {
            this.enabled = false;
        }

        if (checkConditionOn)
        {
            CheckCondition();
        }

        // Any completed step costs one frame here before the next index starts.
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
        }else
        {
            currentSubTutorialCompleted = false;
        }
    }



    //My implementation of an incomplete switch statement
    void ExecuteCorrespondingSubtutorial()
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


    //The method that is called when the user presses the continue button
    public void ContinueToNextSubtutorial()
    {
        tutorialInProgress = false;
        currentSubTutorialCompleted = true;

        //Resume the game
        Time.timeScale = 1f;
        //Disable popup window 
        if (UICluster.activeSelf)
        {
            UICluster.SetActive(false);
        }

    }

    //Display popup window
    void DisplayText()
    {
        // Time scale drops to 0 only when the popup opens, and ContinueToNextSubtutorial restores
        // it to 1.
        if (!UICluster.activeSelf)
        {
            UICluster.SetActive(true);

            //Pause the game
            Time.timeScale = 0f;
        }

        //Change the text
        tutorialText.text = tutorialMessagesList[currentTutorialMessageIndex];
        // Each TextPopup uses the next message, so messages must match the count of popup steps.
        currentTutorialMessageIndex++;
    }

    //Method that sets the bool controlling the way game waits for the user
    public void PressedPanToButton()
    {
        // Stays set once pressed; condition 1 is not checked until it is reached.
        pressedPanToButton = true;
    }


    //Method to check the condition of the subtutorial  
    void CheckCondition()
    {

        //Disable popup window.Dont want both the arrow and the window on screen at the same time.
        if (UICluster.activeSelf)
        {
            UICluster.SetActive(false);
        }

        // Conditions run in order: fire event 0, wait for the pan button and fire event 0 again,
        // then wait for the camera to finish panning.
        switch (currentTutorialConditionIndex)
        {
            case 0:
                gameEventsManager.CallEvent(0);
                checkConditionOn = false;
                currentTutorialConditionIndex++;
                currentSubTutorialCompleted = true;
                tutorialInProgress = false;
                break;
            case 1:
                if (pressedPanToButton)
                {
                    gameEventsManager.CallEvent(0);
                    checkConditionOn = false;
                    currentTutorialConditionIndex++;
                    currentSubTutorialCompleted = true;
                    tutorialInProgress = false;
                }
                break;
            case 2:
                // panDone comes from TouchCamera, which sets it once the focus pan reaches the
                // target.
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
