/*
 * Fills an Image by current over starting health of an assigned unit, and does nothing when no
 * unit is assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthBarUI : MonoBehaviour {
	public BasicUnit bu;
	float maxhealth;
	public Image healthBar;
	private void Start() {
		if(bu != null) {
			maxhealth = bu.health;
		}
		healthBar = GetComponent<Image> ();
	}
	
	private void Update() {
		if(bu != null) {
			healthBar.fillAmount = bu.health / maxhealth;
		}
	}
}
