using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class LevelChange : MonoBehaviour {
	public GameObject LoadingPanel;
	public float delayTimer;
	// Use this for initialization
	public void Start () {
		// Kept across scene loads so the coroutine started in SceneChange survives the scene it
		// unloads.
		DontDestroyOnLoad (gameObject);
	}
	public void SceneChange(string sceneName)
	{
		if(LoadingPanel != null)
		{
			LoadingPanel.SetActive (true);
		}
		// The active build index is passed along but LoadScene never uses it; LoadSceneAsync in
		// single mode replaces the current scene.
		StartCoroutine(LoadScene(sceneName, SceneManager.GetActiveScene().buildIndex));
	}
	private IEnumerator LoadScene(string _loadScene, int _unloadScene)
	{
		//Lowers the loading priority while switching scenes and releases unused resources after loading the new scene
		Application.backgroundLoadingPriority = ThreadPriority.Low;
		yield return new WaitForSeconds (delayTimer);
		AsyncOperation _sync = SceneManager.LoadSceneAsync(_loadScene);

		while(!_sync.isDone) {
			yield return null;
		}
		// Runs only after the new scene is fully loaded, so assets only the old scene referenced
		// count as unused.
		_sync = Resources.UnloadUnusedAssets ();
		while(!_sync.isDone) {
			yield return null;
		}
		// Second delay holds the low priority, and any loading panel, for delayTimer more seconds.
		yield return new WaitForSeconds (delayTimer);
		//sets the priority back to normal after switching scenes
		Application.backgroundLoadingPriority = ThreadPriority.Normal;
	}
}
