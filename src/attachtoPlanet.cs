/*
 * Each frame, in edit mode as well, raycasts this object and its active children toward planetpos.
 * The ray only hits layer 12, within 500 units. Each object is set onto the hit point, lifted
 * hover units along the normal.
 */
using UnityEngine;
[ExecuteInEditMode] // Enable it in editor

public class attachtoPlanet : MonoBehaviour
{
    public isplanet planet;
    public Vector3 planetpos;

    public float hover;





    public void Start()
    {
        if (planet == null)
        {
            planet = GameObject.FindObjectOfType<isplanet>();
            // Captured only when planet was found here. An inspector-assigned planet keeps the
            // serialized planetpos.
            planetpos = planet.transform.position;
        }




    }

    public void Update()
    {
        if (planet != null)
        {
            Transform[] gridtfs = GetComponentsInChildren<Transform>();
            foreach (Transform gridtf in gridtfs)
            {
                Vector3 direction = planetpos - gridtf.position;

                RaycastHit hit;
                if (Physics.Raycast(gridtf.position, direction, out hit, 500.0f, 1 << 12))
                {
                    gridtf.position = hit.point + hover * hit.normal;
                }
            }


        }


    }
}
