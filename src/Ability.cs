using UnityEngine;

public abstract class Ability : MonoBehaviour {
	public float range;
	public int damage;
	protected Animator anime;

	// Taken in Awake, as the abilities hide Start.
	void Awake(){
		anime = GetComponent<Animator> ();
	}

	public abstract void activateAbility();
}
