/*
 * Reloads the scene at build index 0 when resetscene runs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class ResetGame : MonoBehaviour {


    public string scenename;


    public void resetscene()
    {
        SceneManager.LoadScene(0);
    }
}
