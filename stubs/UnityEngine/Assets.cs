// A plain stand-in for the Unity engine, not Unity itself: no renderer, no sound device and no real
// physics engine. It holds only the members that src/, the example and the tests call.
// This file: art, sound and the UI image, as named placeholders.
using System.Collections.Generic;

namespace UnityEngine {

	public class Sprite : Object {
		public Sprite(string name) {
			this.name = name;
		}
	}

	public class AudioClip : Object {
		public AudioClip(string name) {
			this.name = name;
		}
	}

	/// <summary>
	/// No sound device: a clip played is printed.
	/// </summary>
	public class AudioSource : Component {
		public void PlayOneShot(AudioClip clip) {
			Engine.print(name + " plays " + clip.name);
		}

		/// <summary>
		/// Plays the clip apart from any object, so that it outlives the one that asked for it.
		/// </summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) {
			Engine.print("plays " + clip.name + " at " + (Vector2)position);
		}
	}

	public class Material : Object {
		private Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		public Vector2 GetTextureOffset(string propertyName) {
			Vector2 offset;
			return offsets.TryGetValue(propertyName, out offset) ? offset : new Vector2(0, 0);
		}

		public void SetTextureOffset(string propertyName, Vector2 offset) {
			offsets[propertyName] = offset;
		}
	}

	public class Renderer : Component {
		public Material sharedMaterial;
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}
}

namespace UnityEngine.UI {

	public class Image : Component {
		public Sprite sprite;
	}
}
