using UnityEngine;

public class LevelEnd : MonoBehaviour {

	public int players;
	public int enemies;

	public GameObject[] playersGOS;
	public GameObject[] enemiesGOS;

	public int nextlevel;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		playersGOS = GameObject.FindGameObjectsWithTag ("Player");
		enemiesGOS = GameObject.FindGameObjectsWithTag ("enemy");

		players = playersGOS.Length;
		enemies = enemiesGOS.Length;
		foreach (EnemySpawnPoint spawnPoint in FindObjectsOfType (typeof(EnemySpawnPoint))) {
			enemies += spawnPoint.spawnNoOfEnemies - spawnPoint.noOfEnemies;
		}

		// Advances only when no enemies remain, none still to spawn, and exactly one player is
		// left, loading "Level" plus nextlevel, e.g. 3 loads "Level3".
		if (enemies == 0 && players == 1) { 
			Application.LoadLevel("Level" + nextlevel);
		}

		if (players == 0) {
			Application.LoadLevel("MainMenu");
		}
	}
}
