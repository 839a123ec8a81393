/*
 * Walks a unit along a pathtracker's points, from the inspector path or else the character's
 * current one. Each tick it orders a move toward the current point unless already moving, and
 * stops and advances once within precision.
 */
using UnityEngine;
using System.Collections.Generic;

public class Follow : EnemyAIBase {
	public pathtracker currentpath;
	List <Transform> pathpoints;
	public int currentindex = 0;
	public float precision;


	public override void Start(){
		base.Start ();
		if (currentpath == null) {
			currentpath = pc.currentpath;
		}
		pathpoints = currentpath.pathpoints;
	}

	public override BehaviourMachine.Status Update()
	{
		if (Vector3.Distance (   ptf.position, currentpath.pathpoints [currentindex].position) > precision) {
			if(!pc.ismoving()){
			pc.planetaryMoveTo(pathpoints[currentindex].position);
		}
		} else {
			pc.stopmoving();
			// The index holds at the last point, so the unit stays stopped at the path's end.
			if (currentindex < pathpoints.Count -1){
				currentindex++;
			}
		}
		return BehaviourMachine.Status.Success;
	}
}
