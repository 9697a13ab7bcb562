using UnityEngine;

public class EnemySpawnPoint : MonoBehaviour {
	public GameObject enemy; //Enemy prefab
	public int spawnNoOfEnemies = 3;//Enemies that the spawnpoint can spawn
	public float spawnInterval = 20f; //Time intervals between spawing of enemies
	public float myTimer; //Timer to control spawning rate
	public int noOfEnemies = 0;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if( myTimer > 0) {
			myTimer -= Time.deltaTime;
		}

		// Spawns at most spawnNoOfEnemies in total; a myTimer of 0 spawns on the first frame.
		if(myTimer <= 0 && noOfEnemies < spawnNoOfEnemies) {
			GameObject enemyGO = (GameObject)Instantiate (enemy, transform.position, transform.rotation);
			enemyGO.name = enemy.name;
			noOfEnemies ++;
			myTimer = spawnInterval;
		}
	}
}
