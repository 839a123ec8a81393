/*
 * Places a spotlight lightdistance out from whatever surface the pointer ray hits and aims it back
 * along the surface normal. Start falls back to the first spot light found when none is assigned.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SpotlightController : MonoBehaviour {

    public Light spotlight;
    private Transform lighttf;
    public float lightdistance;

    // Use this for initialization
    void Start () {
        if(spotlight == null)
        {
            Light[] lights =Light.GetLights(LightType.Spot, 0);
            spotlight = lights[0];
        }
        lighttf = spotlight.transform;
    }


    void directlight(Vector3 pos, Vector3 normal)
    {
        // For example, a hit at (0,5,0) with an up normal and lightdistance 3 puts the light at
        // (0,8,0), facing down.
        lighttf.position = pos +  normal * lightdistance;
        lighttf.forward = - normal;
    }

    public void moveLight(BaseEventData bed)
    {
        PointerEventData ped = (PointerEventData)bed;
        Ray ray = Camera.main.ScreenPointToRay(ped.position);
        RaycastHit hit;
        if(Physics.Raycast(ray, out hit))
        {
            directlight(hit.point, hit.normal);
        }
    }

}
