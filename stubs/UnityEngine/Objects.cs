// A plain stand-in for the Unity engine, not Unity itself: no renderer, no sound device and no real
// physics engine. It holds only the members that src/, the example and the tests call.
// This file: objects, components and scripts.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		private string objectName;

		public virtual string name {
			get { return objectName; }
			set { objectName = value; }
		}

		public static void Destroy(GameObject obj) {
			Destroy(obj, 0);
		}

		public static void Destroy(GameObject obj, float t) {
			Engine.destroyAt(obj, t);
		}

		/// <summary>
		/// The components of that type on the objects in the scene.
		/// </summary>
		public static Object[] FindObjectsOfType(System.Type type) {
			List<Object> found = new List<Object>();
			foreach (GameObject go in Engine.objects) {
				found.AddRange(go.components.FindAll(c => type.IsInstanceOfType(c)));
			}
			return found.ToArray();
		}

		/// <summary>
		/// Copies the object with its components into the scene, named as the engine names a copy;
		/// references inside the original point at their copies.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.tag = source.tag;
			copy.components.Clear();
			foreach (Component c in source.components) {
				copy.components.Add(c.copyTo(copy));
			}
			foreach (Component c in copy.components) {
				for (System.Type t = c.GetType(); t != typeof(Component); t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						object value = f.GetValue(c);
						int index = value is Component ? source.components.IndexOf((Component)value) : -1;
						if (index >= 0) {
							f.SetValue(c, copy.components[index]);
						} else if (value == source) {
							f.SetValue(c, copy);
						}
					}
				}
			}
			copy.transform.position = position;
			copy.transform.eulerAngles = rotation.eulerAngles;
			return copy;
		}
	}

	public sealed class GameObject : Object {
		public string tag = "Untagged";
		internal List<Component> components = new List<Component>();
		internal bool destroyed;

		/// <summary>
		/// A new object is in the scene at once; Engine.prefab keeps one out of it.
		/// </summary>
		public GameObject(string name) {
			this.name = name;
			AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Transform transform {
			get { return (Transform)components[0]; }
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : class {
			foreach (Component c in components) {
				if (c is T) {
					return c as T;
				}
			}
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Engine.objects.FindAll(go => go.tag == tag).ToArray();
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public string tag {
			get { return gameObject.tag; }
		}

		public Rigidbody2D rigidbody2D {
			get { return GetComponent<Rigidbody2D>(); }
		}

		public Collider2D collider2D {
			get { return GetComponent<Collider2D>(); }
		}

		public AudioSource audio {
			get { return GetComponent<AudioSource>(); }
		}

		public Renderer renderer {
			get { return GetComponent<Renderer>(); }
		}

		public T GetComponent<T>() where T : class {
			return gameObject.GetComponent<T>();
		}

		internal virtual Component copyTo(GameObject owner) {
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;

		/// <summary>
		/// Runs the routine at once up to its first yield; the engine resumes it after that.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) {
			Engine.resume(new Engine.Routine { owner = this, routine = routine });
		}

		public void StopCoroutine(IEnumerator routine) {
			Engine.routines.RemoveAll(r => r.routine == routine);
		}

		internal override Component copyTo(GameObject owner) {
			MonoBehaviour copy = (MonoBehaviour)base.copyTo(owner);
			copy.started = false;
			return copy;
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 eulerAngles;

		public Quaternion rotation {
			get { return Quaternion.Euler(eulerAngles); }
		}

		/// <summary>
		/// Moves in the object's own axes, so a yaw of 180 moves it the other way.
		/// </summary>
		public void Translate(Vector3 translation) {
			position = position + rotation * translation;
		}
	}
}
