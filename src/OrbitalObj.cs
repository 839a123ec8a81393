/*
 * Animates a PlanetObject's height over falllength seconds as the start height plus heightmod
 * times the curve at the elapsed fraction, then restores the start height.
 */
using UnityEngine;

public class OrbitalObj : MonoBehaviour {
	public AnimationCurve fallcurve;
	public PlanetObject po;
	public float falllength;
	float falltime=0;
	float minheight;
	public float heightmod;


	// Use this for initialization
	void Start () {
		po = GetComponent<PlanetObject> ();
		minheight = po.height;
	}
	
	// Update is called once per frame
	void Update () {
		falltime += Time.deltaTime;
		if (falltime <= falllength) {
			po.height = minheight + heightmod  * fallcurve.Evaluate (falltime / falllength);
		} else {
			po.height = minheight;
			// Removes only this component, so the object keeps its final height.
			Destroy(this);
		}
	}
}
