using UnityEngine;

public class SoundCtrl : MonoBehaviour {
	static SoundCtrl instance = null;
	public AudioSource source;
	public AudioClip[] clips;

	void Awake(){
		instance = this;
		if (source == null) {
			source = GetComponent<AudioSource> ();
		}
	}

	public static SoundCtrl Instance(){
		return instance;
	}
	public void playclip(int id){
		source.PlayOneShot (clips [id]);
	}
	public void playclip(AudioClip clip){
		source.PlayOneShot (clip);
	}
}
