/*
 * Plays clicksound once through the shared SoundCtrl audio source, if it is set.
 */
using UnityEngine;

public class ClickSFX : MonoBehaviour {
	public AudioClip clicksound;
	public void click(){
		if (clicksound != null) {
			SoundCtrl.Instance().source.PlayOneShot (clicksound);
		}
	}
}
