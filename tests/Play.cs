using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds a scene with the example's own builders, then plays held input through the stand-in.
/// </summary>
public abstract class Play {
	protected readonly List<string> said = new List<string>();

	protected Play(string level) {
		Engine.reset();
		Engine.print = said.Add;
		Engine.buildLevel = name => Scenes.build(name);
		Scenes.build(level);
	}

	protected static void run(int frames, params string[] inputs) {
		Input.hold(inputs);
		for (int i = 0; i < frames; i++) {
			Engine.step();
		}
	}

	protected static GameObject find(string name) {
		return Engine.scene.FirstOrDefault(go => go.name == name);
	}

	protected static T the<T>(string name) where T : class {
		return find(name).GetComponent<T>();
	}

	/// <summary>
	/// The first bullet in the scene named after its shooter.
	/// </summary>
	protected static Bullet bullet(string name) {
		return Engine.scene.Where(go => go.tag == "Bullet" && go.name == name).Select(go => go.GetComponent<Bullet>()).FirstOrDefault();
	}

	protected static Vector2 velocity(string name) {
		return the<Rigidbody2D>(name).velocity;
	}

	protected static Vector2 position(string name) {
		return find(name).transform.position;
	}
}
