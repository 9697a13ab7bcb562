// The host's part: the two scenes that the scripts ask for, built in code, with blank placeholder
// art (plain sprites and clips named for what they stand for).
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the two scenes that the scripts load, MainMenu and Level1, in code, with art and sound as
/// named placeholders. A GameObject joins the scene as soon as it is made, so an object meant only
/// as a template for Instantiate is passed to Engine.prefab to take it out again. Level1 lays out
/// fixed boxes through box(), then a bullet template, two players and enemies through character(),
/// a spawn point, a bee, a level end and the power-up icons. Any scene name other than these two
/// gives false.
/// </summary>
public static class Scenes {

	/// <summary>
	/// Builds the named scene; false for a level that is not built here.
	/// </summary>
	public static bool build(string level) {
		switch (level) {
			case "MainMenu":
				new GameObject("press to play").AddComponent<presstoplay>();
				background();
				return true;
			case "Level1":
				buildLevel1();
				return true;
		}
		// Program's buildLevel handler ends the run when this returns false.
		return false;
	}

	private static void buildLevel1() {
		background();
		box("floor", "Block", 0, -6.5f, 28, 1);
		box("platform", "Block", 5, -3, 6, 0.5f);
		box("left wall", "Wall", -13.5f, 0, 1, 16);
		box("right wall", "Wall", 13.5f, 0, 1, 16);
		// The platform spans x 2 to 8 and has its top at -2.75, so these thin triggers stand just
		// inside its ends, from y -2.65 to -1.65. Because they are triggers, bodies pass through
		// them and get only OnTriggerEnter2D, never a push out.
		box("left turn", "turnBlock", 2.2f, -2.15f, 0.2f, 1).isTrigger = true;
		box("right turn", "turnBlock", 7.8f, -2.15f, 0.2f, 1).isTrigger = true;

		// Engine.prefab takes the bullet out of the scene, so it is never stepped; Instantiate's
		// copies get their own components.
		GameObject bullet = Engine.prefab(new GameObject("bullet"));
		bullet.tag = "Bullet";
		bullet.transform.localScale = new Vector3(0.2f, 0.2f, 1);
		bullet.AddComponent<BoxCollider2D>().isTrigger = true;
		bullet.AddComponent<SpriteRenderer>();
		bullet.AddComponent<Bullet>().bulletImages = frames("bullet", 10);

		player("player 1", 1, "fire", -10, bullet);
		player("player 2", 2, "water", 10, bullet);
		enemy("skeleton", -4, -5.3f, bullet);
		enemy("wizzard", 5, -2.1f, bullet);
		GameObject spawnPoint = new GameObject("spawn point");
		spawnPoint.transform.position = new Vector3(0, 4, 0);
		// enemy() puts this skeleton into the scene at (0, 0), and Engine.prefab then takes it out
		// again, so it is left only as a template.
		spawnPoint.AddComponent<EnemySpawnPoint>().enemy = Engine.prefab(enemy("skeleton", 0, 0, bullet));

		GameObject bee = new GameObject("bee");
		bee.tag = "enemy";
		bee.transform.position = new Vector3(0, -1.2f, 0);
		bee.AddComponent<BoxCollider2D>().isTrigger = true;
		// A kinematic body, so that a bullet's trigger reaches it: a pair needs one body.
		bee.AddComponent<Rigidbody2D>().isKinematic = true;
		Bee flight = bee.AddComponent<Bee>();
		flight.bee = bee.AddComponent<SpriteRenderer>();
		flight.beeSprite = frames("bee", 8);

		new GameObject("level end").AddComponent<LevelEnd>().nextlevel = 2;

		PowerUp hud = new GameObject("power ups").AddComponent<PowerUp>();
		hud.fireIcon = new GameObject("fire icon").AddComponent<Image>();
		hud.waterIcon = new GameObject("water icon").AddComponent<Image>();
		hud.earthIcon = new GameObject("earth icon").AddComponent<Image>();
		hud.windIcon = new GameObject("wind icon").AddComponent<Image>();
		hud.fireSprite = frames("fire power", 25);
		hud.waterSprite = frames("water power", 25);
		hud.earthSprite = frames("earth power", 25);
		hud.windSprite = frames("wind power", 25);
	}

	/// <summary>
	/// Sprite names run from 0 to count - 1, e.g. "bee 0" to "bee 7"; a count of 0 gives an empty
	/// array.
	/// </summary>
	private static Sprite[] frames(string name, int count) {
		Sprite[] sprites = new Sprite[count];
		for (int i = 0; i < count; i++) {
			sprites[i] = new Sprite(name + " " + i);
		}
		return sprites;
	}

	private static void background() {
		GameObject go = new GameObject("background");
		go.AddComponent<Renderer>().sharedMaterial = new Material();
		go.AddComponent<BackgroundScrolling>().scrollSpeed = 0.1f;
	}

	/// <summary>
	/// The returned collider lets callers set isTrigger or reach its GameObject. The size is scaled
	/// by localScale, which is 1 here, so the floor spans y -7 to -6.
	/// </summary>
	private static BoxCollider2D box(string name, string tag, float x, float y, float width, float height) {
		GameObject go = new GameObject(name);
		go.tag = tag;
		go.transform.position = new Vector3(x, y, 0);
		BoxCollider2D collider = go.AddComponent<BoxCollider2D>();
		collider.size = new Vector2(width, height);
		return collider;
	}

	/// <summary>
	/// A player or an enemy: the parts that both carry, with values that keep the +40 jump sane.
	/// </summary>
	private static GameObject character(string name, string tag, string type, float x, float y, GameObject bullet) {
		// A 1.2-high box at y -5.3 has its bottom at -5.9, 0.1 above the floor, so it falls onto
		// it. A gravityScale of 3 adds about -0.49 to the y velocity each frame.
		BoxCollider2D collider = box(name, tag, x, y, 0.8f, 1.2f);
		GameObject go = collider.gameObject;
		go.AddComponent<Rigidbody2D>().gravityScale = 3;
		go.AddComponent<SpriteRenderer>();
		go.AddComponent<AudioSource>();
		Physics physics = go.AddComponent<Physics>();
		physics.maxVelX = 6;
		physics.maxVelY = 15;
		physics.friction = 0.5f;
		Animation animation = go.AddComponent<Animation>();
		animation.idleFrames = frames(type + " idle", 8);
		animation.walkingFrames = frames(type + " walk", 8);
		animation.jumpFrames = frames(type + " jump", 8);
		animation.attackFrames = frames(type + " attack", 7);
		Controls controls = go.AddComponent<Controls>();
		controls.bullet = bullet;
		controls.jump = new AudioClip(type + " jump");
		return go;
	}

	private static void player(string name, int number, string type, float x, GameObject bullet) {
		GameObject go = character(name, "Player", type, x, -5.3f, bullet);
		go.GetComponent<Controls>().playerNumber = number;
		Player player = go.AddComponent<Player>();
		player.playerType = type;
		player.dead = new AudioClip(type + " dead");
	}

	private static GameObject enemy(string name, float x, float y, GameObject bullet) {
		// The name also serves as the type, so the art and clips follow it, e.g. "skeleton idle
		// 0".
		GameObject go = character(name, "enemy", name, x, y, bullet);
		Enemy_AI ai = go.AddComponent<Enemy_AI>();
		ai.playerType = name;
		ai.dead = new AudioClip(name + " dead");
		return go;
	}
}
