/*
 * On activation, sphere-casts forward and deals the ability's damage once to each hit unit typed
 * enemy.
 */
using UnityEngine;

public class LaserAbility : Ability {
	public float castradius;
	public float castdistance;

	public GameObject LaserObj; 

	// Use this for initialization
	void Start () {
	
	}

	override public void activateAbility() {
		lasercast ();
	}

	public void lasercast() {
		// The mask 1 << 11 limits hits to layer 11; castradius sets the sphere's width and
		// castdistance its reach.
		RaycastHit[] ray = Physics.SphereCastAll (transform.position, castradius, transform.forward, castdistance, 1 << 11);
		for (int i = 0; i < ray.Length; i++) {
			BasicUnit temp = ray [i].collider.GetComponent<BasicUnit> ();
			// Hits without a BasicUnit, or of any other type, are skipped.
			if (temp != null && temp.unitype == BasicUnit.type.enemy) {
				temp.takedamage (damage);
			}
		}
	}
}
