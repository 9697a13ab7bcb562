// The start: it does the host's part for the scripts in src/ on the engine's stand-in. It builds the
// scenes (Scenes.cs), plays each line typed on standard input as the input held for a number of
// frames, and prints what happens.
using System;
using System.Globalization;
using UnityEngine;

public static class Program {
	private static bool running = true;

	/// <summary>
	/// A line is a frame count, then the inputs held during those frames, comma-separated, an axis
	/// as name=value: "30, Left Analog 1 X=1".
	/// </summary>
	public static void Main() {
		Engine.print = happened => Console.WriteLine("  " + seconds() + " " + happened);
		Engine.buildLevel = level => {
			if (!Scenes.build(level)) {
				Console.WriteLine(level + " is not built here: the run ends");
				running = false;
			}
		};
		Scenes.build("MainMenu");
		string line;
		while (running && (line = Console.ReadLine()) != null) {
			string[] parts = line.Split(',');
			int frames;
			if (!int.TryParse(parts[0], out frames)) {
				Console.WriteLine("not a frame count: " + line);
				continue;
			}
			Input.hold(parts[1..]);
			for (int i = 0; i < frames && running; i++) {
				Engine.step();
			}
			report();
		}
	}

	private static string seconds() {
		return Time.time.ToString("0.00", CultureInfo.InvariantCulture) + " s";
	}

	private static string named(Sprite sprite) {
		return sprite == null ? "none" : sprite.name;
	}

	/// <summary>
	/// A line for each object that carries a script or a body.
	/// </summary>
	private static void report() {
		Console.WriteLine(seconds());
		foreach (GameObject go in Engine.scene) {
			Rigidbody2D body = go.GetComponent<Rigidbody2D>();
			if (body == null && go.GetComponent<MonoBehaviour>() == null) {
				continue;
			}
			string line = "  " + go.name + " [" + go.tag + "] at " + (Vector2)go.transform.position;
			if (body != null) {
				line += ", velocity " + body.velocity;
			}
			Animation animation = go.GetComponent<Animation>();
			if (animation != null) {
				line += ", " + animation.animationState + " facing " + animation.direction + " (x scale " + go.transform.localScale.x + ")";
			}
			if (go.GetComponent<Bee>() != null) {
				line += ", yaw " + go.transform.eulerAngles.y;
			}
			SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
			if (sprite != null) {
				line += ", sprite " + named(sprite.sprite);
			}
			Renderer renderer = go.GetComponent<Renderer>();
			if (renderer != null && renderer.sharedMaterial != null) {
				line += ", texture offset " + renderer.sharedMaterial.GetTextureOffset("_MainTex");
			}
			PowerUp hud = go.GetComponent<PowerUp>();
			if (hud != null) {
				line += ", ready: fire " + hud.isFirePowerReady + " (" + named(hud.fireIcon.sprite) + "), water " + hud.isWaterPowerReady + " (" + named(hud.waterIcon.sprite) + "), earth " + hud.isEarthPowerReady + " (" + named(hud.earthIcon.sprite) + "), wind " + hud.isWindPowerReady + " (" + named(hud.windIcon.sprite) + ")";
			}
			Console.WriteLine(line);
		}
	}
}
