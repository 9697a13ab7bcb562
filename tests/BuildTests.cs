using UnityEngine;
using Xunit;

public class BuildTests {
	[Fact]
	public void aPlayersStickInputMovesItThroughTheLoop() {
		Engine.reset();
		GameObject go = new GameObject("player 1");
		go.AddComponent<BoxCollider2D>();
		go.AddComponent<Rigidbody2D>().gravityScale = 0;
		go.AddComponent<SpriteRenderer>();
		go.AddComponent<Physics>().maxVelX = 6;
		go.AddComponent<Animation>();
		go.AddComponent<Controls>().playerNumber = 1;
		go.AddComponent<Player>();
		Input.hold("Left Analog 1 X=1");
		for (int i = 0; i < 10; i++) {
			Engine.step();
		}
		Assert.Equal(3, go.GetComponent<Rigidbody2D>().velocity.x, 3);
		Assert.True(go.transform.position.x > 0.2f);
	}
}
