using UnityEngine;
using System.Collections.Generic;

public class Seek : EnemyAIBase {
	Transform nearest;
	float closestdist;
	pathtracker checkpath;

	// Use this for initialization
	void Start(){

	}
	
	public override BehaviourMachine.Status Update()
	{
		// Searches only while the unit has no path and hands the nearest one on to the unit.
		if (pc.currentpath == null) {
			pathtracker[] paths = GameObject.FindObjectsOfType<pathtracker> ();
			for (int i = 0; i < paths.Length; i++) {

					List <Transform> points = paths [i].pathpoints;
					for (int j = 0; j < points.Count; j++) {

							// nearest persists between updates, so a point found earlier must be
							// beaten by a strictly closer one.
							if (nearest == null) {
								nearest = paths [i].pathpoints [j];
								closestdist = Vector3.Distance (nearest.position, ptf.position);
								checkpath = paths [i];
							} else {
								float dist = Vector3.Distance (points [j].position, ptf.position);
								if (dist < closestdist) {
									nearest = points [j];
									closestdist = dist;
									checkpath = paths [i];
								}	
							}
					}

			}
			pc.currentpath = checkpath;
		}
		return BehaviourMachine.Status.Success;
	}
}
