/*
 * Checks each gameplay behaviour end to end. Each test class builds one scene through the Play
 * base constructor. A test advances that scene a set number of frames with named inputs held, then
 * asserts on scene objects, their components and the lines collected in said. LevelJobTests also
 * runs 30 frames in its constructor, so every frame count in its tests is counted from that point.
 * Many counts put a check just before or just after a timed change, so changing a game speed or
 * interval shifts them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// One short test for each job of the scripts.
/// </summary>
public class TitleScreenTests : Play {
	public TitleScreenTests() : base("MainMenu") {
	}

	[Fact]
	public void pressLoadsLevel1OncePerPress() {
		run(1);
		// With no input the loaded level name is still null, so the title screen does not load a
		// level on its own.
		Assert.Null(Application.loadedLevelName);
		// The button is held for 20 frames, yet Single on said below demands exactly one load
		// line, so holding the button does not reload each frame.
		run(20, "joystick 1 button 0");
		Assert.Equal("Level1", Application.loadedLevelName);
		// Play routes Engine.buildLevel to Scenes.build, so finding player 1 shows that Level1 was
		// actually built and not only named.
		Assert.NotNull(find("player 1"));
		Assert.Single(said, line => line == "load level Level1");
	}

	[Fact]
	public void backgroundOffsetWrapsAndKeepsY() {
		// Starting from x 0.5 and y 0.3 shows both that x is replaced by a time-driven value and
		// that y is kept.
		the<Renderer>("background").sharedMaterial.SetTextureOffset("_MainTex", new Vector2(0.5f, 0.3f));
		run(660);
		Vector2 offset = the<Renderer>("background").sharedMaterial.GetTextureOffset("_MainTex");
		// The expectation subtracts one whole unit from time times 0.1, so by frame 660 the offset
		// must have wrapped exactly once.
		Assert.Equal(Time.time * 0.1f - 1, offset.x, 4);
		Assert.Equal(0.3f, offset.y);
	}
}

public class LevelJobTests : Play {
	public LevelJobTests() : base("Level1") {
		run(30);
	}

	[Fact]
	public void stickRunsAndFaces() {
		run(10, "Left Analog 1 X=-1");
		Assert.Equal(-3, velocity("player 1").x, 3);
		Assert.Equal("left", the<Animation>("player 1").direction);
		Assert.True(position("player 1").x < -10.2f);
	}

	[Fact]
	public void jumpRisesThroughPlatformAndLandsOnIt() {
		Object.Destroy(find("wizzard"));
		// Placed under a platform, the player rises through it: its collider is a trigger while
		// rising, then solid again after landing at about y -2.15.
		find("player 1").transform.position = new Vector3(3, -5.4f, 0);
		run(1, "joystick 1 button 0");
		Assert.Equal(15, velocity("player 1").y);
		Assert.Contains("player 1 plays fire jump", said);
		Assert.Equal("jump", the<Animation>("player 1").animationState);
		Assert.True(the<Collider2D>("player 1").isTrigger);
		run(60);
		Assert.False(the<Collider2D>("player 1").isTrigger);
		Assert.Equal(-2.15f, position("player 1").y, 2);
		// A second jump from the platform shows that landing there restores the jump.
		run(1, "joystick 1 button 0");
		Assert.Equal(15, velocity("player 1").y);
	}

	/// <summary>
	/// Each row pairs a player type with the bulletType index and sprite scale its bullet must
	/// carry; the bullet is found by the shooter's type name.
	/// </summary>
	[Theory]
	[InlineData("fire", 0, 0.3f)]
	[InlineData("water", 1, 0.15f)]
	[InlineData("earth", 2, 0.2f)]
	[InlineData("wind", 3, 0.2f)]
	public void shootFiresTheTypesBulletTowardsTheFacing(string type, int bulletType, float scale) {
		the<Player>("player 1").playerType = type;
		// Facing is turned left first, so the bullet's speed must be -10 and its x scale negative.
		run(1, "Left Analog 1 X=-1");
		run(5);
		run(1, "joystick 1 button 1");
		Bullet shot = bullet(type);
		Assert.Equal(bulletType, shot.bulletType);
		Assert.Equal(-10, shot.speed);
		Assert.Equal(new Vector2(-scale, scale), shot.scale);
		Assert.Equal("attack", the<Animation>("player 1").animationState);
		// Two frames later the sprite is named after bulletType and the bullet sits left of the
		// shooter; 40 frames after that it is gone.
		run(2);
		Assert.Equal("bullet " + bulletType, shot.renderer.sprite.name);
		Assert.True(shot.transform.position.x < position("player 1").x);
		run(40);
		Assert.Null(bullet(type));
	}

	[Fact]
	public void anotherTypesBulletOrAnEnemyKillsAPlayer() {
		// Player 2, of type water per the dead line checked below, is put in player 1's line of
		// fire and must be removed by the fire bullet.
		find("player 2").transform.position = new Vector3(-6, -5.4f, 0);
		run(1, "joystick 1 button 1");
		run(30);
		Assert.Null(find("player 2"));
		Assert.Contains(said, line => line.StartsWith("plays water dead at "));
		// The skeleton is moved onto player 1, and two frames of contact remove player 1.
		find("skeleton").transform.position = new Vector3(-9.3f, -5.4f, 0);
		run(2);
		Assert.Null(find("player 1"));
	}

	[Fact]
	public void framesCycleAttackPlaysOnceAndFacingMirrors() {
		Animation animation = the<Animation>("player 1");
		string before = the<SpriteRenderer>("player 1").sprite.name;
		// Four frames are enough for the idle cycle to move to another fire idle sprite.
		run(4);
		Assert.StartsWith("fire idle", the<SpriteRenderer>("player 1").sprite.name);
		Assert.NotEqual(before, the<SpriteRenderer>("player 1").sprite.name);
		run(1, "joystick 1 button 1");
		// After 12 frames the attack shows its last frame, fire attack 5; one more frame returns
		// it to idle, so attack does not loop.
		run(12);
		Assert.Equal("attack", animation.animationState);
		Assert.Equal("fire attack 5", the<SpriteRenderer>("player 1").sprite.name);
		run(1);
		Assert.Equal("idle", animation.animationState);
		// Walking left mirrors the object by setting local x scale to -1.
		run(3, "Left Analog 1 X=-1");
		Assert.Equal("walk", animation.animationState);
		Assert.Equal(-1, find("player 1").transform.localScale.x);
	}

	[Fact]
	public void enemiesWalkTurnAtEdgesShootAndDie() {
		Assert.Equal(2, velocity("wizzard").x);
		run(60);
		Assert.Equal("left", the<Animation>("wizzard").direction);
		// By this frame both enemies have fired; the wizzard, facing left, gets a mirrored 0.2
		// scale, while the skeleton's bullet is 0.5.
		run(95);
		Assert.Equal(new Vector2(-0.2f, 0.2f), bullet("wizzard").scale);
		Assert.Equal(new Vector2(0.5f, 0.5f), bullet("skeleton").scale);
		run(1);
		Assert.Equal("attack", the<Animation>("wizzard").animationState);
		Assert.Equal(0, velocity("wizzard").x);
		GameObject skeleton = find("skeleton");
		// Player 1, 3 units left of the skeleton and facing right, shoots it; the skeleton must
		// leave Engine.scene and print its dead line.
		find("player 1").transform.position = new Vector3(skeleton.transform.position.x - 3, -5.4f, 0);
		run(1, "joystick 1 button 1");
		run(30);
		Assert.DoesNotContain(skeleton, Engine.scene);
		Assert.Contains(said, line => line.StartsWith("plays skeleton dead at "));
		// A wall still turns an enemy that last turned at a ledge.
		the<Animation>("wizzard").direction = "left";
		find("wizzard").transform.position = new Vector3(-12, -5.3f, 0);
		run(60);
		Assert.Equal("right", the<Animation>("wizzard").direction);
	}

	[Fact]
	public void spawnPointMakesAnEnemyThenOneEachInterval() {
		// With the placed skeleton gone, the single skeleton seen after one frame comes from the
		// spawn point.
		Object.Destroy(find("level end"));
		Object.Destroy(find("skeleton"));
		run(1);
		GameObject[] spawned = Engine.scene.Where(go => go.name == "skeleton").ToArray();
		Assert.Single(spawned);
		Assert.Equal("enemy", spawned[0].tag);
		run(150);
		Assert.NotNull(bullet("skeleton"));
		// There is still one skeleton after 1018 more frames and two after 3 more, so the interval
		// ends in that gap; the new one appears near (0, 4).
		run(1018);
		Assert.Single(Engine.scene, go => go.name == "skeleton");
		run(3);
		Vector2 second = Engine.scene.Last(go => go.name == "skeleton").transform.position;
		Assert.Equal(2, Engine.scene.Count(go => go.name == "skeleton"));
		Assert.Equal(0, second.x, 1);
		Assert.Equal(4, second.y, 1);
	}

	[Fact]
	public void beeFliesTurnsAtTheRightWallAndCyclesSprites() {
		Transform bee = find("bee").transform;
		float x = bee.position.x;
		run(30);
		// A y Euler angle of 180 means moving right, so 30 frames move the bee 0.5 one way or the
		// other.
		Assert.Equal(bee.eulerAngles.y == 180 ? 0.5f : -0.5f, bee.position.x - x, 2);
		// Put near the right wall while facing right, the bee turns to 0 within 40 frames and
		// stays left of x 12.
		bee.position = new Vector3(11.5f, -1.2f, 0);
		bee.eulerAngles = new Vector3(0, 180, 0);
		run(40);
		Assert.Equal(0, bee.eulerAngles.y);
		Assert.True(bee.position.x < 12);
		string sprite = the<SpriteRenderer>("bee").sprite.name;
		run(6);
		Assert.NotEqual(sprite, the<SpriteRenderer>("bee").sprite.name);
	}

	[Fact]
	public void levelEndsWithOnePlayerLeftOrNone() {
		// With every enemy and player 2 gone, the level still does not end while the spawn point
		// exists; once it is removed, Level2 loads.
		foreach (GameObject go in GameObject.FindGameObjectsWithTag("enemy").Concat(new[] { find("player 2") })) {
			Object.Destroy(go);
		}
		run(2);
		Assert.Null(Application.loadedLevelName);
		Object.Destroy(find("spawn point"));
		run(2);
		Assert.Equal("Level2", Application.loadedLevelName);
		// A reset and a fresh build give a new Level1; losing both players then loads MainMenu
		// with its press to play object.
		Engine.reset();
		Scenes.build("Level1");
		run(1);
		Object.Destroy(find("player 1"));
		Object.Destroy(find("player 2"));
		run(2);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.NotNull(find("press to play"));
	}

	[Fact]
	public void powersFillFlashAndAreSpentByTheirKeys() {
		PowerUp hud = the<PowerUp>("power ups");
		Assert.Equal("fire power 1", hud.fireIcon.sprite.name);
		// After 570 frames fire is on icon 24 but not ready; the next frame makes all four powers
		// ready at once with icon 0.
		run(570);
		Assert.False(hud.isFirePowerReady);
		Assert.Equal("fire power 24", hud.fireIcon.sprite.name);
		run(1);
		Assert.True(hud.isFirePowerReady && hud.isWaterPowerReady && hud.isEarthPowerReady && hud.isWindPowerReady);
		Assert.Equal("fire power 0", hud.fireIcon.sprite.name);
		// A ready icon goes from 0 back to 24 within six frames.
		run(6);
		Assert.Equal("fire power 24", hud.fireIcon.sprite.name);
		// Keys a and d spend only fire and earth; water and wind stay ready, and after 30 frames
		// the spent icons restart at 1.
		run(1, "a", "d");
		Assert.False(hud.isFirePowerReady || hud.isEarthPowerReady);
		Assert.True(hud.isWaterPowerReady && hud.isWindPowerReady);
		run(30);
		Assert.Equal("fire power 1", hud.fireIcon.sprite.name);
		Assert.Equal("earth power 1", hud.earthIcon.sprite.name);
	}
}
