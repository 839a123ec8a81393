/*
 * Opens external web pages in the browser through Application.OpenURL, with one parameterless
 * public method per destination and no stored state.
 */
using UnityEngine;

public class WebLinkManager : MonoBehaviour
{
    void Start ()
    {
	
	}
	
	void Update () 
    {
	
	}
    
    public void LinkToFacebook()
    {
        Application.OpenURL("https://social.example/ExampleGamePage/");
    }

    public void LinkToITch()
    {
        Application.OpenURL("https://studio.example/");
    }

    public void LinkToYouTube()
    {
        Application.OpenURL("https://video.example/channel/ExampleChannel");
    }

    public void LinkToGooglePlay()
    {
        Application.OpenURL("https://social.example/ExampleGamePage/");
    }
}
