using UnityEngine;

public class Aura : MonoBehaviour {
	public int regenincrease; //amount to increase rate
	public float ratedecrease; //amount to decrease rate
	public int damageincrease; //amount to increase damage

	private float radius;
	// Use this for initialization
	private void Start () {
		SphereCollider temp = GetComponent<SphereCollider> ();
		radius = temp.radius;
		Vector3 maxscales = transform.root.localScale;

		// The trigger radius is scaled by the largest root axis so the overlap query covers the
		// same area as the trigger; e.g. radius 2 under scale (1, 3, 2) gives 6.
		radius *= Mathf.Max (new float[]{ maxscales.x, maxscales.y, maxscales.z });
	}

	public void powerup(BasicUnit bu){
		//provide buff
		bu.autodamage += damageincrease;
		// Lowering regenrate shortens the wait between shield restores, so it speeds regeneration
		// up.
		bu.regenrate -= ratedecrease;
		bu.regenamount += regenincrease;
	}

	/// <summary>
	/// Must undo exactly what powerup added, so each unit gets one powerdown per powerup.
	/// </summary>
	public void powerdown(BasicUnit bu){
		//remove buff
		bu.autodamage -= damageincrease;
		bu.regenrate += ratedecrease;
		bu.regenamount -= regenincrease;
	}

	//provide buff to those entering aura
	public void OnTriggerEnter(Collider col){
		BasicUnit bu = col.GetComponentInChildren<BasicUnit> ();
		if (bu != null && bu.unitype == BasicUnit.type.player) {
			powerup (bu);
		}
	}

	//remove buff from units in aura at destruction
	public void OnDestroy(){
		// Layer 10 is the unit layer also used for target search, so only units can lose the buff
		// here.
		foreach (Collider temp in Physics.OverlapSphere(transform.position, radius, 1 << 10)){
			BasicUnit bu = temp.GetComponentInChildren<BasicUnit> ();
			if (bu != null && bu.unitype == BasicUnit.type.player) {
				powerdown (bu);
			}
		}
	}

	//remove buff from units exiting aura
	public void OnTriggerExit(Collider col){
		BasicUnit bu = col.GetComponentInChildren<BasicUnit> ();
		if (bu != null && bu.unitype == BasicUnit.type.player) {
			powerdown (bu);
		}
	}
}
