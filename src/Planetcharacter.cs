using UnityEngine;
using Pathfinding;

/// <summary>
/// Moves the parent transform over the planet surface while this transform only turns to face the
/// direction of travel.
/// </summary>
public class Planetcharacter : MonoBehaviour {

	private Transform ptf;
	private Transform tf;
	public float turnspeed;
	public float speed;
	private Vector3 rotation;
	private float haxis;
	private float vaxis;
	private Vector3 movetopoint;
	public pathtracker currentpath;
	public int currentindex;
	public float debugline;
	public float proximityvariance;
	private bool moving;
	private float waittime;
	private float waitlength;
	private bool waiting;
	private Animator anime;



	private Seeker unitseeker;
	private Path unitpath;
	private int curpoint;
	private Vector3 unitdestination;
    public bool notnav;
	// Use this for initialization
	void Start () {
		tf = transform;
		ptf = tf.parent;
		anime = GetComponent<Animator> ();
		unitseeker = GetComponent<Seeker> ();
		unitseeker.pathCallback = pathcomplete;
	}


	public void stopmoving(){
		moving = false;

	}

	public bool ismoving(){
		return moving;
	}
	public void findnewpath(Vector3 destination){
		unitdestination = destination;
		unitseeker.StartPath (ptf.position, destination, pathcomplete, -1);
	}

    /// <summary>
    /// Paths of two points or fewer are not followed; while farther than proximityvariance from the
    /// destination the unit nudges one frame's step straight at it and asks again, so this repeats
    /// each callback until a longer path comes back or the unit is there.
    /// </summary>
    public void pathcomplete(Path navpath)
    {
        if (navpath.vectorPath.Count > 2)
        {
            unitpath = navpath;
            curpoint = 0;
            setnextpathpoint();
        }
        else if (Vector3.Distance(unitdestination, ptf.position) > proximityvariance)
        {
           
                Vector3 dir = unitdestination - ptf.position;
                ptf.position += dir.normalized * Time.deltaTime * speed;
                unitseeker.StartPath(ptf.position, unitdestination, pathcomplete, -1);
            

        }
    }

	/// <summary>
	/// Past the last waypoint a new path is requested only while still farther than
	/// proximityvariance from the destination.
	/// </summary>
	public void setnextpathpoint(){
		if (curpoint <unitpath.vectorPath.Count) {
			planetaryMoveTo (unitpath.vectorPath [curpoint]);
		} else if (Vector3.Distance(unitdestination, ptf.position) > proximityvariance)
        {
            findnewpath (unitdestination);
		}
	}


	public void planetaryMoveTo(RaycastHit surfaceinfo){
		movetopoint = surfaceinfo.point;
		moving = true;
	}
	public void planetaryMoveTo(Vector3 point){
		movetopoint = point;
		moving = true;
	}

	public void planetaryMoving(){
		if (moving) {
			if (anime != null) {
				anime.SetBool ("Moving", true);
			}
			// Projecting onto the plane of the parent's up keeps the step tangent to the surface,
			// so the unit turns toward the point rather than cutting through the planet.
			Vector3 dir = movetopoint - ptf.position;
			Vector3 projection = Vector3.ProjectOnPlane (dir, ptf.up);
			projection = projection.normalized;
			Debug.DrawLine (ptf.position, ptf.position + projection * debugline, Color.magenta); 
			ptf.position += projection * speed * Time.deltaTime;
			tf.rotation =  Quaternion.LookRotation (projection, ptf.up);
			if (Vector3.Distance (ptf.position, movetopoint) < proximityvariance) {
				moving = false;
                // With notnav set, reaching the point just stops the unit and no path waypoints
                // are advanced.
                if (!notnav)
                {
                    curpoint++;
                    setnextpathpoint();
                }
			}
		} else {
			if (anime != null) {
				anime.SetBool ("Moving", false);
			}
		}
        
    }
	/// <summary>
	/// Until wait seconds pass, Update skips movement; moving is left as it was and resumes
	/// afterwards.
	/// </summary>
	public void wait(float wait){
		waittime = 0;
		waitlength = wait;
		waiting = true;
		if (anime != null) {
			anime.SetBool ("Moving", false);
		}
	}
	// Update is called once per frame
	void Update () {
		if (!waiting) {
		
				planetaryMoving ();
		} else {
			waittime += Time.deltaTime;
			if (waittime >= waitlength) {
				waiting = false;
			}
		}
	}

	/// <summary>
	/// Idle or waiting units push apart from a nearby collider on layer mask 1024, skipping the
	/// unit's own collider on its parent.
	/// </summary>
	public void FixedUpdate(){
        if (!moving || waiting) {
            Collider[] hitColliders = Physics.OverlapSphere (ptf.position, 5.0F, 1024);
            if (hitColliders.Length > 1)
            {
                Vector3 dir = ptf.position - hitColliders[hitColliders[0].transform == ptf ? 1 : 0].transform.position;
				Vector3 projection = Vector3.ProjectOnPlane (dir, ptf.up);
				// Under one unit of separation the push direction is random along the surface so
				// stacked units still split.
				if (projection.magnitude < 1) {
					projection = Vector3.ProjectOnPlane (new Vector3 (Random.value - 0.5f, Random.value - 0.5f, Random.value - 0.5f), ptf.up);
				}
				ptf.position += projection.normalized * Time.deltaTime * speed; 
            }
        }

    }
}
