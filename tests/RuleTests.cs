/*
 * Checks the limits and edge cases that the gameplay behaviour rests on, grouped by script. Each
 * test starts from Level1 after 30 frames. It then sets positions, velocities or fields directly
 * so the case under test happens at once, steps frames with held inputs and asserts on the result.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules that the jobs rest on, grouped by the scripts that hold them.
/// </summary>
public class RuleTests : Play {
	public RuleTests() : base("Level1") {
		run(30);
	}

	// Player, Physics and Controls

	[Fact]
	public void frictionStopsAtZeroWithoutReversing() {
		// A small velocity in either direction must end at exactly zero after one frame of
		// friction, not swing past it.
		the<Rigidbody2D>("player 1").velocity = new Vector2(0.2f, 0);
		run(1);
		Assert.Equal(0, velocity("player 1").x);
		the<Rigidbody2D>("player 1").velocity = new Vector2(-0.2f, 0);
		run(1);
		Assert.Equal(0, velocity("player 1").x);
	}

	[Fact]
	public void velocityIsClampedToMaxVelXAndMaxVelY() {
		// Thirty frames of full stick reach the cap of 6; 45 frames the other way pass zero and
		// reach -6.
		run(30, "Left Analog 1 X=1");
		Assert.Equal(6, velocity("player 1").x);
		run(45, "Left Analog 1 X=-1");
		Assert.Equal(-6, velocity("player 1").x);
		// Placed high, player 2 falls for 35 frames and its y velocity stops at -15.
		find("player 2").transform.position = new Vector3(10, 5, 0);
		run(35);
		Assert.Equal(-15, velocity("player 2").y);
	}

	[Fact]
	public void playersStayWithinTheBoundsAndWrapBelowTheBottom() {
		// Player 1, past the right edge and moving right, is clamped to x 12.7 with x velocity
		// zeroed; player 2, below the bottom, reappears at y 6 with x clamped to -12.7.
		find("player 1").transform.position = new Vector3(20, 0, 0);
		the<Rigidbody2D>("player 1").velocity = new Vector2(3, 0);
		find("player 2").transform.position = new Vector3(-20, -9, 0);
		run(1);
		Assert.Equal(new Vector2(12.7f, position("player 1").y), position("player 1"));
		Assert.Equal(0, velocity("player 1").x);
		Assert.Equal(new Vector2(-12.7f, 6), position("player 2"));
	}

	[Fact]
	public void aStickPushUnderTheThresholdDoesNothing() {
		// A stick value of 0.5 either way moves neither player and leaves player 1 facing right,
		// so the threshold lies above 0.5.
		run(10, "Left Analog 1 X=-0.5", "Left Analog 2 X=0.5");
		Assert.Equal(0, velocity("player 1").x);
		Assert.Equal(0, velocity("player 2").x);
		Assert.Equal("right", the<Animation>("player 1").direction);
	}

	[Fact]
	public void noJumpInTheAir() {
		run(1, "joystick 1 button 0");
		run(5);
		// This press comes six frames after the first, while airborne: y velocity stays under 15
		// and the jump line is printed only once.
		run(1, "joystick 1 button 0");
		Assert.True(velocity("player 1").y < 15);
		Assert.Single(said, line => line == "player 1 plays fire jump");
	}

	[Fact]
	public void ownTypeBulletsPassThroughAPlayerAndAnEnemy() {
		// Matching types let the fire bullet pass, so player 2 and then a fire-typed skeleton
		// survive 45 frames in its path.
		the<Player>("player 2").playerType = "fire";
		find("player 2").transform.position = new Vector3(-6, -5.4f, 0);
		run(1, "joystick 1 button 1");
		run(45);
		Assert.NotNull(find("player 2"));
		Object.Destroy(find("player 2"));
		the<Enemy_AI>("skeleton").playerType = "fire";
		find("skeleton").transform.position = new Vector3(-8, -5.4f, 0);
		run(1, "joystick 1 button 1");
		run(45);
		Assert.NotNull(find("skeleton"));
	}

	[Fact]
	public void anyOtherPlayerTypeOnlyPlaysTheAttack() {
		// A type with no bullet of its own still plays attack but creates no Bullet-tagged object.
		the<Player>("player 1").playerType = "skeleton";
		run(1, "joystick 1 button 1");
		run(1);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Bullet"));
		Assert.Equal("attack", the<Animation>("player 1").animationState);
	}

	// Enemy_AI and EnemySpawnPoint

	[Fact]
	public void anEnemyReversesAtEachWallContact() {
		Object.Destroy(find("level end"));
		// Starting by the right wall, the skeleton turns left within 60 frames; after 900 more it
		// has reached the left wall and turned right again.
		find("skeleton").transform.position = new Vector3(11, -5.4f, 0);
		run(60);
		Assert.Equal("left", the<Animation>("skeleton").direction);
		run(900);
		Assert.Equal("right", the<Animation>("skeleton").direction);
	}

	[Fact]
	public void theSpawnPointStopsAtSpawnNoOfEnemies() {
		Object.Destroy(find("level end"));
		Object.Destroy(find("skeleton"));
		// A zeroed timer and a half interval make spawns come quickly; after 300 frames the count
		// holds at three.
		the<EnemySpawnPoint>("spawn point").myTimer = 0;
		the<EnemySpawnPoint>("spawn point").spawnInterval = 0.5f;
		run(300);
		Assert.Equal(3, Engine.scene.Count(go => go.name == "skeleton"));
	}

	// Bee

	[Fact]
	public void theBeeTurnsAtTheLeftWallAndAnyBulletKillsIt() {
		Transform bee = find("bee").transform;
		// Near the left wall and facing left, the bee turns to 180 within 40 frames; then, moved
		// into player 1's line of fire, it is killed by a fire bullet.
		bee.position = new Vector3(-11.5f, -1.2f, 0);
		bee.eulerAngles = new Vector3(0, 0, 0);
		run(40);
		Assert.Equal(180, bee.eulerAngles.y);
		Assert.True(bee.position.x > -12);
		bee.position = new Vector3(-8, -5.4f, 0);
		run(1, "joystick 1 button 1");
		run(30);
		Assert.Null(find("bee"));
	}

	// LevelEnd and PowerUp

	[Fact]
	public void theLevelGoesOnWhileTwoPlayersAndNoEnemyAreLeft() {
		// With the enemies and the spawn point gone but both players alive, no level loads.
		foreach (GameObject go in GameObject.FindGameObjectsWithTag("enemy").Concat(new[] { find("spawn point") })) {
			Object.Destroy(go);
		}
		run(5);
		Assert.Null(Application.loadedLevelName);
	}

	[Fact]
	public void aPowerKeyBeforeReadyDoesNothing() {
		PowerUp hud = the<PowerUp>("power ups");
		// Pressing all four power keys before any power is ready marks none as used, and fire
		// still becomes ready on its normal schedule.
		run(1, "a", "s", "d", "f");
		Assert.False(hud.isFirePowerUsed || hud.isWaterPowerUsed || hud.isEarthPowerUsed || hud.isWindPowerUsed);
		run(570);
		Assert.True(hud.isFirePowerReady);
	}
}
