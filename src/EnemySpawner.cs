/*
 * Every spawnrate seconds, asks EnemySpawnManager to spawn at this transform on pathid; Spawn
 * instantiates a unit here and assigns the given path to its Planetcharacter.
 */
using UnityEngine;

public class EnemySpawner : MonoBehaviour {
	public float spawnrate;
	private float spawnertime;
	public int pathid;

	// Use this for initialization
	public void Start () {
		// A rate of zero or less becomes 10 seconds, so the timer cannot fire on every physics
		// step.
		if (spawnrate <= 0) {
			spawnrate = 10;
		}
	}
	public void FixedUpdate () {
		spawnertime += Time.fixedDeltaTime;
		if (spawnertime > spawnrate) {
			spawnertime = 0;
			EnemySpawnManager.Instance().Spawn (transform, pathid);
		}
	}

	public void Spawn(GameObject unit, pathtracker enemyPath){
		Vector2 dir = new Vector2 (Random.Range(-1f, 1f), Random.Range(-1f, 1f));
		GameObject enemy = Instantiate (unit, transform.position, Quaternion.identity);
		Planetcharacter pc = enemy.GetComponentInChildren<Planetcharacter> ();
		pc.currentpath = enemyPath;
	}

	public void OnDestroy(){
		EnemySpawnManager.Instance ().RemoveSpawner (this);
		EnemySpawnManager.Instance().CheckWin ();
	}
}
