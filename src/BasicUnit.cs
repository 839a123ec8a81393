/*
 * Runs one combat unit each frame: Update advances two timers and unitupdate regenerates shield,
 * finds or attacks a target on layer 10, and starts death once health is gone. Damage drains
 * shield before health, and each hit tints the material with hitcolor, which FixedUpdate resets to
 * BaseColor on the next physics step. Death either sets the animator's "Dead" flag, after which
 * DeathAnim sends Kill, or calls Kill directly, which destroys the root object.
 */
using UnityEngine;

public class BasicUnit : MonoBehaviour {
	public enum type{
		player,
		enemy,
		special
	};
	public int health; //units health in numeric value
	public int sheild; //units sheild in numerica value
	public int sheildmax; //maximum sheild
	public int regenamount; // amount the sheild will be restored
	public float regenrate = 3; //time between sheild regeneration
	private float regentime; //time keeper for regeneration
	public int autodamage; //basic attack damage
	public ParticleSystem ps; //particle system for basic attack
	public int attackemission; //number of particles to be emitted per attack
	public float attackrate; //attack rate
	public int attacksfxID;
	public int deathsfxID;
	private float attacktime; //time keeper for attacks
	private Planetcharacter pc;
	private Animator anime;
	[SerializeField]
	private BasicUnit target; //target for battle
	private Transform targettf;
	private Transform tf;
	public float attackrange; //range for attacks
	private Material unitmaterial;
	public Color32 hitcolor;
	private Color32 BaseColor = Color.clear;
	private Color32 OrginalColor;
	public GameObject deathspawn;
	public type unitype;
	public float waitperattack;

	private void Start(){
		anime = GetComponent<Animator> ();
		tf = transform;
		ps = GetComponentInChildren<ParticleSystem> ();
		pc = GetComponent<Planetcharacter> ();
		Renderer unitrender = GetComponentInChildren<MeshRenderer> ();
		if (unitrender == null) {
			unitrender = GetComponentInChildren<SkinnedMeshRenderer> ();
		}
		unitmaterial = unitrender.material;
		BaseColor = unitmaterial.color;
		OrginalColor = unitmaterial.color;
		// sheildmax is taken from the starting sheild value, so any sheildmax entered in the
		// Inspector is overwritten here.
		sheildmax = sheild;
	}

	// Update is called once per frame
	private void Update () {
		// Both timers only count up here and are reset to zero in unitupdate when their action
		// fires.
		regentime += Time.deltaTime;
		attacktime += Time.deltaTime;
		unitupdate ();
	}

	public bool hastarget(){
		if (target != null) {
			return true;
		}
		return false;
	}

	public void pulseColor(Color32 pulsecolor){
		unitmaterial.SetColor ("_Color", pulsecolor);
	}

	public void checktarget(){
		// Dropping the target when it is beyond attackrange makes the next unitupdate search for a
		// new one.
		if (Vector3.Distance (targettf.position, tf.position) > attackrange) {
			target = null;
		}
	}

	public void FixedUpdate(){
		if (target != null) {
			checktarget ();
		}
		// Resetting to BaseColor on every physics step turns the hitcolor from takedamage into a
		// brief flash.
		pulseColor (BaseColor);
	}
	public void switchBaseColor(Color32 newcolor){
		BaseColor = newcolor;
		pulseColor (BaseColor);
	}
	public void orginalColor(){
		switchBaseColor (OrginalColor);
	}
	private void unitupdate(){

		// Fires at most once per frame; with regenrate 3 and regenamount 2, about 2 shield returns
		// every 3 seconds, capped at sheildmax.
		if (regentime > regenrate) {
			restoresheild (regenamount);
			regentime = 0;
		}

		if (target == null) {
			searchTargets ();
		} else if (attacktime > attackrate && target.health > 0 && health > 0) {
			attack ();
			attacktime = 0;
		}

		// This runs on every frame while health stays at or below zero, so with an animator the
		// "Dead" flag is set again until the animation ends.
		if (health <= 0) {
			unitdeath ();
		}
	}

	public void targetunit(GameObject unit){
		target = unit.GetComponentInChildren<BasicUnit>();
		targettf = target != null ? target.transform : null;
	}

	//basic unit attack function
	public void attack(){
		
		Vector3 lookat = targettf.position - tf.position;
		// Turns the unit to face the target while keeping its own up axis.
		tf.rotation = Quaternion.LookRotation (lookat, tf.up);
		if (ps != null) {
			ps.Emit (attackemission);
		}
		if (anime != null) {
			anime.SetTrigger ("Attack");
		}
		SoundCtrl.Instance ().playclip (attacksfxID);
		target.takedamage (autodamage);
		pc.wait (waitperattack);

	}

	public void restoresheild(int restore){
		if(sheild < sheildmax){
		// Example: sheild 8, sheildmax 10, restore 5 gives min(13, 10) = 10.
		sheild = Mathf.Min (sheild + restore, sheildmax);
		}
	}
	//handle incoming attacks
	public void takedamage(int dmg){
		if (sheild > 0) {
			// Overflow carries into health: sheild 3 and dmg 5 leave sheild at -2, so health drops
			// by 2 and sheild is reset to 0.
			sheild -= dmg;
			if (sheild < 0){
				health += sheild;
				sheild = 0;
			}
		} else {
			health -= dmg;
		}
		if (anime != null) {
			anime.SetTrigger ("Hit");
		}
		pulseColor (hitcolor);
	}

	//play death animation/destroy the object
	public void unitdeath(){
		if (anime != null) {
			anime.SetBool ("Dead", true);
		} else {
			Kill ();
		}
	}

	public void searchTargets(){
		// Takes the first opposite-side unit in the order OverlapSphere returns; special units
		// neither pick nor become targets here.
		foreach (Collider temp in Physics.OverlapSphere(tf.position, attackrange, 1 << 10)){
			BasicUnit bu = temp.GetComponentInChildren<BasicUnit> ();
			if (bu != null) {
				//check if object has a unit class and is also any enemy
				if (unitype == type.player && bu.unitype == type.enemy) {
					target = bu;
					targettf = target.transform;
					break;
				} else if (unitype == type.enemy && bu.unitype == type.player) {
					target = bu;
					targettf = target.transform;
					break;
				}
			}
		}
	}

	public void Kill(){
		// Only enemy deaths lower EnemySpawnManager's enemy count.
		if (unitype == type.enemy) {
			EnemySpawnManager.Instance ().decrementEnemy ();
		}
		SoundCtrl.Instance ().playclip (deathsfxID);
		if (deathspawn != null) {
			Instantiate (deathspawn, tf.position, tf.rotation);
		}
		Destroy (tf.root.gameObject);
	}

	public void OnDestroy(){
		// Every unit destruction asks EnemySpawnManager to check for a win.
		EnemySpawnManager.Instance ().CheckWin ();
	}
}
