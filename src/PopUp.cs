/*
 * Slides a UI element's RectTransform from initialPosition to finalPosition after StartPopUp is
 * called. Each run snaps to the start on its first frame, then steps toward the end until it lands
 * there.
 */
using UnityEngine;

public class PopUp : MonoBehaviour {


    public Vector2 initialPosition;
    public Vector2 finalPosition;
    bool startPopUp = false;

    public float speed = 1000f;

    bool firstRun = true;
	// Update is called once per frame
	void Update () {

        if (!startPopUp && !firstRun)
        {
            // While idle, the first-frame flag is rearmed so the next StartPopUp snaps back to
            // initialPosition.
            firstRun = true;
        }

        if (startPopUp) {

            if (firstRun)
            {
                GetComponent<RectTransform>().position = initialPosition;
                firstRun = false;
            }
                // MoveTowards caps each step at speed, so with 1000 the element moves up to 1000
                // units per frame, whatever the frame time.
                GetComponent<RectTransform>().position = Vector3.MoveTowards(GetComponent<RectTransform>().position, finalPosition, speed);
                if ((Vector2)GetComponent<RectTransform>().position == finalPosition) {
                startPopUp = false;
                }
            
        }


	
	}


    public void StartPopUp()
    {
        startPopUp = true;
    }
}
