using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Runs in the editor so the path lines draw while editing.
/// </summary>
[ExecuteInEditMode] // Enable it in editor

public class pathtracker : MonoBehaviour {

    public List<Transform> pathpoints;
    public bool reversepath;
    // Use this for initialization
    void Start () {
        pathpoints.Clear();
        pathpoints.AddRange(GetComponentsInChildren<Transform>());
        // GetComponentsInChildren returns this object's own transform first; removing it leaves
        // only the children as points.
        pathpoints.RemoveAt(0);
        if(reversepath)
        {
            pathpoints.Reverse();
        }

	}
	
	// Update is called once per frame
	void Update () {
        // Draws from each point to the next; fewer than two points draws nothing.
        for (int f = 0; f < pathpoints.Count - 1; f++)
        {
            Debug.DrawLine(pathpoints[f].position, pathpoints[f + 1].position, Color.black);
        }


    }
}
