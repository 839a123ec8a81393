/*
 * Orbits the main camera around planettf. Pointer drags rotate it, while scrolling and two-finger
 * pinches change the field of view within min and max. FocusCamera swings it until it looks down
 * onto a target and raises panDone. Inversion and speeds persist through PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.EventSystems;


public class TouchCamera : MonoBehaviour {

    /// <summary>
    /// Set by the latest Awake; Instance returns it, or null before any Awake.
    /// </summary>
    static TouchCamera instance;

    [HideInInspector]
    public Camera maincamera;
    private Transform cameratf;
    public Transform planettf;
    public float cameraspeed;

    public float distfromplanet;

    public float fieldspeed;
    private int invert = -1;
    private int inverty = 1;
    private int invertx = 1;
    private float prevdist;

    public float scrollspeed;

    public float max;
    public float min;

    public float panspeed;
    public float panvariance;

    private Transform cameratarget;
    private bool pancamera;
    private Vector3 pandir;

    private bool zoomcamera;

    [HideInInspector]
    public PointerEventData ped;

    [HideInInspector]
    public bool panDone = false;

    public void Awake()
    {
        instance = this;
    }

	// Use this for initialization
	void Start () {
        
        maincamera = Camera.main;
        cameratf = maincamera.transform;
        
    }

    public void ChangeColor(BaseEventData bed)
    {
        PointerEventData ped = (PointerEventData)bed;
    }

    public void ScrollZoom(BaseEventData bed)
    {
        
        PointerEventData ped = (PointerEventData)bed;
        // Scroll applies only while the field of view is in range, then clamps; with min 30, max
        // 60, view 58, scroll 1 and scrollspeed 5, it reaches 63 and is clamped to 60.
        if(maincamera.fieldOfView >= min&& maincamera.fieldOfView <= max)
        {
            maincamera.fieldOfView += ped.scrollDelta.y * scrollspeed;
        }
        if (maincamera.fieldOfView < min)
        {
            maincamera.fieldOfView = min;
        }
        if (maincamera.fieldOfView > max)
        {
            maincamera.fieldOfView = max;
        }
    }

    public static TouchCamera Instance()
    {
        return instance;
    }

	
    public void DragZoom(){
        Touch[] touches = Input.touches;   
        if(touches.Length >= 2){
            // The first frame with two touches only records a baseline distance, so zooming starts
            // on the next frame.
            if(prevdist==0){
                prevdist = Vector2.Distance(touches[0].position,touches[1].position);
            }
            else{
                float curdist = Vector2.Distance(touches[0].position,touches[1].position);
                Debug.Log ("cur distance" + curdist);
                Debug.Log ("prev distance" + prevdist);
                Debug.Log ("Fieldspeed" + fieldspeed);
                // Only the direction of change counts: spreading fingers narrows the view by a
                // fixed fieldspeed per frame, and pinching widens it.
                if (curdist > prevdist) {
                    Debug.Log ("zoom in");
                    if (maincamera.fieldOfView > min) {
                        maincamera.fieldOfView -= fieldspeed;
                    }
                } else if (curdist < prevdist) {
                    Debug.Log ("zoom out");
                    if (maincamera.fieldOfView < max) {
                        maincamera.fieldOfView += fieldspeed;
                    }
                }
                prevdist = curdist;

                if (maincamera.fieldOfView > max)
                {
                    maincamera.fieldOfView = max;
                }
                if (maincamera.fieldOfView < min)
                {
                    maincamera.fieldOfView = min;
                }
            }
            }
        
    }


    public void DragCamera(BaseEventData bed)
    {
        // Rotation is skipped while two or more fingers are down, so a pinch doesn't also orbit;
        // any drag cancels a focus pan.
        if (Input.touchCount < 2)
        {
        pancamera = false;
        ped = (PointerEventData)bed;
        if (ped != null)
        {
            Vector3 tempinput = ped.delta;
            // Horizontal delta orbits about the camera's up axis and vertical delta about its
            // right axis, both through the planet's center.
            cameratf.RotateAround(planettf.position, -1 * cameratf.up, tempinput.x * cameraspeed *invertx);
            cameratf.RotateAround(planettf.position, cameratf.right, tempinput.y * cameraspeed * inverty);
        }
    }
    }

    public void  FocusCamera(Transform focustf)
    {
        if (focustf != null)
        {
            pancamera = true;
            cameratarget = focustf;
            // The pan axis is fixed when focusing starts, perpendicular to the target's up and the
            // camera's forward.
            pandir = Vector3.Cross(cameratarget.up,cameratf.forward);

        }
        
    }

    public void Update()
    {
        if (pancamera && cameratarget != null)
        {
            panDone = false;
            if (planettf != null) {
                cameratf.RotateAround (planettf.position, pandir, panspeed * Time.deltaTime);
            }
            // Panning stops once the dot product of the camera's forward and the target's down
            // direction exceeds panvariance; 0.95 requires a near straight-down view.
            if (Vector3.Dot (-cameratarget.up, cameratf.forward) > panvariance) {
                panDone = true;
                pancamera = false;
            }
        }
    }

    public void EndCameraDrag()
    {
        // Clears the pinch baseline so the next two-finger gesture doesn't compare against a stale
        // distance.
        prevdist = 0;
    }

    public void InvertDragY()
    {
        inverty = -inverty;
    }

    public void InvertDragX()
    {
        invertx = -invertx;
    }

    public void getprefs(){
        // Only keys already stored override the inspector values; saveprefs writes all four keys
        // under these names.
        if (PlayerPrefs.HasKey ("invertx")) {
            invertx = PlayerPrefs.GetInt ("invertx");

        }
        if (PlayerPrefs.HasKey ("inverty")) {
           inverty = PlayerPrefs.GetInt ("inverty");
        }

        if(PlayerPrefs.HasKey("cameraspeed")){
            cameraspeed = PlayerPrefs.GetFloat("cameraspeed");
        }
        if(PlayerPrefs.HasKey("zoomspeed")){
            fieldspeed = PlayerPrefs.GetFloat("zoomspeed");
        }
    }

    public void saveprefs(){
        PlayerPrefs.SetInt ("invertx", invertx);
        PlayerPrefs.SetInt ("inverty", inverty);
        PlayerPrefs.SetFloat ("cameraspeed", cameraspeed);
        PlayerPrefs.SetFloat ("zoomspeed", fieldspeed);
        PlayerPrefs.Save ();

    }

}
