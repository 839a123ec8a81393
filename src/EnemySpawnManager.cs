using UnityEngine;
using System.Collections.Generic;

public class EnemySpawnManager : MonoBehaviour {
	static EnemySpawnManager instance = null;
	public List<EnemySpawner> spawners = new List<EnemySpawner> ();
	public List<pathtracker> paths = new List<pathtracker> ();
	public GameObject enemy;
	private int enemycount;

	void Awake(){
		instance = this;
	}

	public static EnemySpawnManager Instance(){
		return instance;
	}

	public void Spawn(Transform spawner, int pathid){
		spawner.GetComponent<EnemySpawner> ().Spawn (enemy, paths [pathid]);
		enemycount++;
	}

	public void decrementEnemy(){
		enemycount--;
	}

	public void RemoveSpawner(EnemySpawner spawner){
		spawners.Remove (spawner);
	}

	// The level is won once every spawner is gone and no enemy is left; a finished game is not won again.
	public void CheckWin(){
		if (spawners.Count == 0 && enemycount <= 0 && !WinLose.Instance ().isgamedone ()) {
			WinLose.Instance ().win ();
		}
	}
}
