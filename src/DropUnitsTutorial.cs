using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;


/// <summary>
/// Runs pop-ups and action steps in list order; text steps pause the game until the continue
/// button.
/// </summary>
public class DropUnitsTutorial : MonoBehaviour {

    public enum SubTutorial
    {
        TextPopup,
        ActionCondition,
    }

	public GameEventsManager gameEventsManager;
	public GameObject enemyNest;


    public GameObject UICluster;
    public Text tutorialText;
    public bool tutorialCompleted;
    //Drag the gameobject -Tutorial Arrow- to this variable
    public GameObject arrow;

    public List<SubTutorial> subTutorialList;
    private int currentSubTutorialIndex;


    [SerializeField]
    List<string> tutorialMessagesList;
    private int currentTutorialMessageIndex;

    private int currentTutorialConditionIndex;

    private bool currentSubTutorialCompleted;
    private bool tutorialInProgress;

    private bool checkConditionOn;

    // Use this for initialization
    void Start () {

        tutorialCompleted = false;
        // Starts at -1 so the first Update moves to index 0.
        currentSubTutorialIndex = -1;
        currentTutorialMessageIndex = 0;
        currentTutorialConditionIndex = 0;
        currentSubTutorialCompleted = false;

    }
	
	// Update is called once per frame
	void Update () {
       
        if (tutorialCompleted) {
            this.enabled = false;
        }

        if (checkConditionOn)
        {
            CheckCondition();
        }

        // After a step finishes, the else branch eats one frame before the next step starts.
        if (currentSubTutorialCompleted == false && tutorialInProgress == false)
        {
            currentSubTutorialIndex++;
            // Running past the list's end marks the tutorial done, and the next Update disables
            // this component.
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


    //My implementation of an incomplete switch statement
    void ExecuteCorrespondingSubtutorial()
    {
        if (subTutorialList[currentSubTutorialIndex] == SubTutorial.TextPopup)
        {
            // Messages are used in order, one per TextPopup entry, so the message list needs at
            // least as many entries.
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

        if (!UICluster.activeSelf)
        {
            UICluster.SetActive(true);
            //Pause the game
            Time.timeScale = 0f;
        }

        //Change the text
        tutorialText.text = tutorialMessagesList[currentTutorialMessageIndex];
        currentTutorialMessageIndex++;
        
    }

    //Method to check the condition of the subtutorial  
    void CheckCondition()
    {
        //Disable popup window.Dont want both the arrow and the window on screen at the same time.
        if (UICluster.activeSelf)
        {
            UICluster.SetActive(false);
        }

        // Conditions are taken in order across the ActionCondition entries; the first fires event
        // 1 at once, the second waits for the nest to be destroyed.
        switch (currentTutorialConditionIndex)
        {
            case 0:
                    // Step 0 completes in the same frame it fires the event.
                    gameEventsManager.CallEvent(1);
                    checkConditionOn = false;
                    currentTutorialConditionIndex++;
                    currentSubTutorialCompleted = true;
                    tutorialInProgress = false;
                break;
            case 1:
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
