using UnityEngine;

public class Building : MonoBehaviour {
	public enum BuildingType{
		ResourceCollector,
		EnemySpawner
	};
	public int health;
	public BuildingType buildingType;



	// Update is called once per frame
	private void Update () {
		if (health <= 0) {
			// Other scripts are expected to lower health; nothing here changes it.
			Destroy(gameObject);
		}
	}
}
