/*
 * Scales a bar's local x by current health over the health read in Start: 30 of 120 gives 0.25.
 */
using UnityEngine;

public class HealthBar : MonoBehaviour {
	public BasicUnit bu;
	public Transform bar;

	float maxhealth;
	Vector3 scale = new Vector3 (1, 1, 1);
	public void Start () {
		bu = GetComponent<BasicUnit> ();
		maxhealth = bu.health;
	}
	public void FixedUpdate () {
		scale.x = bu.health / maxhealth;
		if (bar != null) {
			bar.localScale = scale;
		}
	}
}
