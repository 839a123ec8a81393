using UnityEngine;

public class Towercheck : MonoBehaviour {
    /// <summary>
    /// Player loses when the last tower is destroyed; the dying object may still be found during
    /// its own OnDestroy, so it does not count.
    /// </summary>
    public void OnDestroy()
    {
        if (System.Array.TrueForAll(FindObjectsOfType<Towercheck>(), t => t == this))
            WinLose.Instance().lose();
    }
}
