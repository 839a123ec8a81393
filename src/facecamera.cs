using UnityEngine;
/// <summary>
/// Turns this object each physics step to face along the camera offset with the camera's up.
/// </summary>
public class facecamera : MonoBehaviour
{

    public Transform cameratf;
    public Transform planetf;
    // Start is called before the first frame update
    void Start()
    {
        planetf = transform;
        cameratf = Camera.main.transform;


    }

    void FixedUpdate()
    {
        // LookAt is given a direction vector as a point, so it aims along the offset measured from
        // the world origin.
        planetf.LookAt(cameratf.position - planetf.position, cameratf.up);
    }
}
