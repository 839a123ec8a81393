/*
 * Toggles the attached Image between selectColor and basecolor each time selectbutton runs; any
 * color other than selectColor counts as unselected.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectUI : MonoBehaviour {


    public Image button;

    public Color basecolor;

    public Color selectColor;
	// Use this for initialization
	void Start () {
        button = GetComponent<Image>();
	}
	

    public void selectbutton()
    {
        if (button.color != selectColor)
        {
            button.color = selectColor;
        }
        else
        {
            button.color = basecolor;
        }
    }

}
