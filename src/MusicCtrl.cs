using UnityEngine;

public class MusicCtrl : MonoBehaviour {
	static MusicCtrl instance = null;
	public AudioSource source;
	public AudioClip[] songs;
	public int cursong;

	void Awake(){
		// Last instance to wake wins; earlier ones stay alive but are no longer returned.
		instance = this;
	}

	void Start () {
		source = GetComponent<AudioSource> ();
		if (cursong >= songs.Length) {
			cursong = 0;
		}
	}

	public void FixedUpdate(){
		if (!source.isPlaying) {
			// Past the last song the counter resets one step, then the next idle step plays song
			// 0, looping the list.
			if (cursong < songs.Length) {
				source.PlayOneShot (songs [cursong]);
				cursong++;
			} else {
				cursong = 0;
			}
		}
	}

	public static MusicCtrl Instance(){
		return instance;
	}
	public void playsong(int songnum){
		// Stops what plays, one-shots too, then plays the clip directly; the automatic playlist
		// resumes when it stops.
		source.Stop ();
		source.clip = songs [songnum];
		source.Play();
	}
}
