using UnityEngine;
/// <summary>
/// Turns this object each physics step to face the camera with the camera's up.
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
        planetf.LookAt(cameratf.position, cameratf.up);
    }
}
