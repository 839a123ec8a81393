/*
 * Drives the game menus: it swaps the pause, options, sound and controls canvases, scales camera
 * sensitivity from sliders and sets audio volumes. Volumes and camera settings load from
 * PlayerPrefs in Start and are written back in OnDestroy, so changes carry over. Time.timeScale
 * holds the pause state, and resuming leaves it at zero while WinLose reports the game done.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuManager : MonoBehaviour {
	[SerializeField]
	private TouchCamera touchCamera;

	[SerializeField]
	private GameObject mainCanvas,pauseMenuCanvas, optionsMenuCanvas, soundOptionsMenuCanvas,controlsOptionsMenuCanvas;

	[SerializeField]
	private Slider zoomSlider, dragSlider;
	public Slider musicslider,sfxslider;

	/// <summary>
	/// Sensitivities are taken once in Start, and the sliders multiply these rather than the live
	/// value so repeated moves don't compound: base 2 at slider 0.5 always gives 1.
	/// </summary>
	private float originalDragVal, originalZoomVal;

	AudioSource sfxsource,musicsource;


	/// <summary>
	/// A key missing from PlayerPrefs leaves that source's current volume unchanged.
	/// </summary>
	public void getpreferences(){
		if (PlayerPrefs.HasKey ("sfxvolume")) {
			sfxsource.volume = PlayerPrefs.GetFloat ("sfxvolume");
		}
		if (PlayerPrefs.HasKey ("musicvolume")) {
			musicsource.volume = PlayerPrefs.GetFloat ("musicvolume");
		}
		if (touchCamera != null)
			touchCamera.getprefs ();

	}
	public void saveprefs(){
		PlayerPrefs.SetFloat ("sfxvolume",sfxsource.volume);
		PlayerPrefs.SetFloat ("musicvolume",musicsource.volume);
		if (touchCamera != null)
			touchCamera.saveprefs ();
	}
	void Start(){
		Time.timeScale = 1.0f; // Make sure the game isn't paused from in game options for this menu
		// Runs only when neither source is assigned; it takes the first child AudioSource as sfx
		// and the second as music.
		if (sfxsource == null && musicsource == null) {
			AudioSource[] sources = GetComponentsInChildren<AudioSource> ();
			sfxsource = sources [0];
			musicsource = sources [1];
		}
		// Must come after the source lookup, since it writes both sources' volumes.
		getpreferences ();
		if (touchCamera != null) {
			// get original values for sensitivity change via the settings
			originalDragVal = touchCamera.cameraspeed;
			originalZoomVal = touchCamera.fieldspeed;
		}
	}
	
	public void PauseGame() {
		Time.timeScale = 0;
		mainCanvas.SetActive(false);
	}
	
	public void ResumeGame() {
		// Keeps time frozen after the game has ended while still hiding every menu.
		if (!WinLose.Instance().isgamedone())
			Time.timeScale = 1.0f;
		mainCanvas.SetActive(true);
		pauseMenuCanvas.SetActive(false);
		optionsMenuCanvas.SetActive(false);
		soundOptionsMenuCanvas.SetActive(false);
		controlsOptionsMenuCanvas.SetActive(false);
	}
	
	public void RestartGame() {
		Time.timeScale = 1.0f;
		SceneManager.LoadScene (SceneManager.GetActiveScene ().name);
	}
	
	public void CloseAll() {
		optionsMenuCanvas.SetActive(false);
		soundOptionsMenuCanvas.SetActive(false);
		controlsOptionsMenuCanvas.SetActive(false);
	}
	
	public void OpenPauseMenu() {
		PauseGame();
		pauseMenuCanvas.SetActive(true);
		optionsMenuCanvas.SetActive(false);
		soundOptionsMenuCanvas.SetActive(false);
		controlsOptionsMenuCanvas.SetActive(false);
	}
	
	public void OpenOptionsMenu() {
		// The null check lets this run with no pause canvas assigned; the other open methods need
		// one.
		if(pauseMenuCanvas != null) {
			pauseMenuCanvas.SetActive(false);
		}
		optionsMenuCanvas.SetActive(true);
		soundOptionsMenuCanvas.SetActive(false);
		controlsOptionsMenuCanvas.SetActive(false);
	}
	
	public void OpenSoundOptionsMenu() {
		pauseMenuCanvas.SetActive(false);
		optionsMenuCanvas.SetActive(false);
		soundOptionsMenuCanvas.SetActive(true);
		controlsOptionsMenuCanvas.SetActive(false);
	}
	
	public void OpenControlOptionsMenu() {
		pauseMenuCanvas.SetActive(false);
		optionsMenuCanvas.SetActive(false);
		soundOptionsMenuCanvas.SetActive(false);
		controlsOptionsMenuCanvas.SetActive(true);
	}
	
	public void ExitToMainMenu() {
		SceneManager.LoadScene (0);
	}
	
	public void ExitGame() {
		Application.Quit();
	}
	
	/// <summary>
	/// Flipping both the live speed and the stored base keeps the inversion when the zoom slider is
	/// moved later.
	/// </summary>
	public void InvertZoom() {
		// Negating both signs flips zoom direction and keeps it when the slider is moved.
		touchCamera.fieldspeed = -touchCamera.fieldspeed;
		originalZoomVal = -originalZoomVal;
	}

	public void InvertDragvert() {
		touchCamera.InvertDragY();
	}

	public void InvertDragx() {
		touchCamera.InvertDragX();
	}

	public void ZoomSensitivity() {
		touchCamera.fieldspeed = originalZoomVal * zoomSlider.value;
	}
	
	public void DragSensitivity() {
		touchCamera.cameraspeed = originalDragVal * dragSlider.value;
	}

	public void changevolumemusic(){
		musicsource.volume = musicslider.value;
	}
	public void changevolumesfx(){
		sfxsource.volume = sfxslider.value;
	}

	/// <summary>
	/// Saving here stores the settings whenever this menu is destroyed, including when a scene is
	/// unloaded.
	/// </summary>
	void OnDestroy(){
		saveprefs ();
	}
}
