/*
 * Keeps an object on a planet surface at a set height by casting down onto layer 12 each frame and
 * aligning up with the hit normal, in edit mode too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class PlanetObject : MonoBehaviour {
	Transform tf;
	RaycastHit rh;
	Vector3 planetpos;
	public float height;



	void Start () {
		tf = transform;
		isplanet planet =  FindObjectOfType<isplanet> ();
		planetpos = planet.transform.position;
		// Pointing up away from the planet centre first aims the downward ray at the surface.
		tf.up = tf.position - planetpos;

	}

	void Update () {
		//Update planet position
		if (Physics.Raycast (tf.position, -tf.up, out rh, float.MaxValue, 1 << 12)) {
			tf.position = rh.point + rh.normal * height;
			tf.up = rh.normal;
		}
	}
}
