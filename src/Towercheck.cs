using UnityEngine;

public class Towercheck : MonoBehaviour {
    /// <summary>
    /// Player loses when the last tower is destroyed; the dying object may still be found during
    /// its own OnDestroy.
    /// </summary>
    public void OnDestroy()
    {
        if (FindObjectOfType<Towercheck>() == null)
            WinLose.Instance().lose();
    }
}
