// A plain stand-in for the Unity engine, not Unity itself: no renderer, no sound device and no real
// physics engine. It holds only the members that src/, the example and the tests call.
// This file: plain box physics, with gravity, push-out from fixed boxes and the contact messages.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float gravityScale = 1;
		public bool isKinematic;
	}

	public class Collider2D : Component {
		public bool isTrigger;
	}

	/// <summary>
	/// A box of size times the absolute scale around the object's position.
	/// </summary>
	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2(1, 1);

		internal Vector2 min {
			get { return new Vector2(transform.position.x - half.x, transform.position.y - half.y); }
		}

		internal Vector2 max {
			get { return new Vector2(transform.position.x + half.x, transform.position.y + half.y); }
		}

		private Vector2 half {
			get { return new Vector2(size.x * Math.Abs(transform.localScale.x) / 2, size.y * Math.Abs(transform.localScale.y) / 2); }
		}
	}

	public struct ContactPoint2D {
		public Vector2 point;
	}

	public class Collision2D {
		public Transform transform;
		public ContactPoint2D[] contacts;
	}

	public struct RaycastHit2D {
		public Collider2D collider;
	}

	public static class Physics2D {
		public static Vector2 gravity = new Vector2(0, -9.81f);

		private static HashSet<Tuple<BoxCollider2D, BoxCollider2D>> touching = new HashSet<Tuple<BoxCollider2D, BoxCollider2D>>();
		private static HashSet<Tuple<BoxCollider2D, BoxCollider2D>> overlapping = new HashSet<Tuple<BoxCollider2D, BoxCollider2D>>();

		internal static void reset() {
			touching.Clear();
			overlapping.Clear();
		}

		private static BoxCollider2D[] boxes() {
			return Array.ConvertAll(Object.FindObjectsOfType(typeof(BoxCollider2D)), o => (BoxCollider2D)o);
		}

		/// <summary>
		/// The nearest box crossed by the segment from origin to origin + direction × distance, not
		/// counting a box that holds the origin; a distance below 0 finds nothing.
		/// </summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) {
			RaycastHit2D hit = new RaycastHit2D();
			if (distance < 0) {
				return hit;
			}
			float nearest = float.MaxValue;
			Vector2 end = new Vector2(origin.x + direction.x * distance, origin.y + direction.y * distance);
			foreach (BoxCollider2D box in boxes()) {
				Vector2 min = box.min;
				Vector2 max = box.max;
				if (origin.x >= min.x && origin.x <= max.x && origin.y >= min.y && origin.y <= max.y) {
					continue;
				}
				float enter = 0;
				float leave = 1;
				float[] from = { origin.x, origin.y };
				float[] along = { end.x - origin.x, end.y - origin.y };
				float[] low = { min.x, min.y };
				float[] high = { max.x, max.y };
				for (int axis = 0; axis < 2; axis++) {
					if (along[axis] == 0) {
						if (from[axis] < low[axis] || from[axis] > high[axis]) {
							leave = -1;
						}
						continue;
					}
					float a = (low[axis] - from[axis]) / along[axis];
					float b = (high[axis] - from[axis]) / along[axis];
					enter = Math.Max(enter, Math.Min(a, b));
					leave = Math.Min(leave, Math.Max(a, b));
				}
				if (enter <= leave && enter < nearest) {
					nearest = enter;
					hit.collider = box;
				}
			}
			return hit;
		}

		/// <summary>
		/// Moves the bodies, then for each overlapping pair where one has a body: trigger messages
		/// where either is a trigger, else a push out of a box that has no body and the collision
		/// messages.
		/// </summary>
		internal static void step() {
			BoxCollider2D[] all = boxes();
			foreach (GameObject go in Engine.objects) {
				Rigidbody2D body = go.GetComponent<Rigidbody2D>();
				if (body != null) {
					if (!body.isKinematic) {
						body.velocity = new Vector2(body.velocity.x + gravity.x * body.gravityScale * Time.deltaTime, body.velocity.y + gravity.y * body.gravityScale * Time.deltaTime);
					}
					go.transform.position = new Vector3(go.transform.position.x + body.velocity.x * Time.deltaTime, go.transform.position.y + body.velocity.y * Time.deltaTime, go.transform.position.z);
				}
			}
			HashSet<Tuple<BoxCollider2D, BoxCollider2D>> nowTouching = new HashSet<Tuple<BoxCollider2D, BoxCollider2D>>();
			HashSet<Tuple<BoxCollider2D, BoxCollider2D>> nowOverlapping = new HashSet<Tuple<BoxCollider2D, BoxCollider2D>>();
			for (int i = 0; i < all.Length; i++) {
				for (int j = i + 1; j < all.Length; j++) {
					BoxCollider2D a = all[i];
					BoxCollider2D b = all[j];
					Rigidbody2D bodyA = a.rigidbody2D;
					Rigidbody2D bodyB = b.rigidbody2D;
					Vector2 low = new Vector2(Math.Max(a.min.x, b.min.x), Math.Max(a.min.y, b.min.y));
					Vector2 high = new Vector2(Math.Min(a.max.x, b.max.x), Math.Min(a.max.y, b.max.y));
					float overlapX = high.x - low.x;
					float overlapY = high.y - low.y;
					if ((bodyA == null && bodyB == null) || overlapX <= 0 || overlapY <= 0) {
						continue;
					}
					Tuple<BoxCollider2D, BoxCollider2D> pair = Tuple.Create(a, b);
					if (a.isTrigger || b.isTrigger) {
						nowOverlapping.Add(pair);
						if (!overlapping.Contains(pair)) {
							Engine.send(a.gameObject, "OnTriggerEnter2D", b);
							Engine.send(b.gameObject, "OnTriggerEnter2D", a);
						}
						continue;
					}
					Vector2 point = new Vector2((low.x + high.x) / 2, (low.y + high.y) / 2);
					if (bodyA == null || bodyB == null) {
						pushOut(bodyA != null ? a : b, bodyA != null ? b : a, overlapX, overlapY);
					}
					nowTouching.Add(pair);
					string message = touching.Contains(pair) ? "OnCollisionStay2D" : "OnCollisionEnter2D";
					ContactPoint2D[] contacts = { new ContactPoint2D { point = point } };
					Engine.send(a.gameObject, message, new Collision2D { transform = b.transform, contacts = contacts });
					Engine.send(b.gameObject, message, new Collision2D { transform = a.transform, contacts = contacts });
				}
			}
			foreach (Tuple<BoxCollider2D, BoxCollider2D> pair in touching) {
				if (!nowTouching.Contains(pair) && !pair.Item1.gameObject.destroyed && !pair.Item2.gameObject.destroyed) {
					Engine.send(pair.Item1.gameObject, "OnCollisionExit2D", new Collision2D { transform = pair.Item2.transform, contacts = new ContactPoint2D[0] });
					Engine.send(pair.Item2.gameObject, "OnCollisionExit2D", new Collision2D { transform = pair.Item1.transform, contacts = new ContactPoint2D[0] });
				}
			}
			touching = nowTouching;
			overlapping = nowOverlapping;
		}

		/// <summary>
		/// Pushes the body's box out along the shorter overlap and zeroes its velocity on that axis.
		/// </summary>
		private static void pushOut(BoxCollider2D moving, BoxCollider2D fixedBox, float overlapX, float overlapY) {
			Transform t = moving.transform;
			Rigidbody2D body = moving.rigidbody2D;
			if (overlapX < overlapY) {
				float side = t.position.x < fixedBox.transform.position.x ? -1 : 1;
				t.position = new Vector3(t.position.x + side * overlapX, t.position.y, t.position.z);
				body.velocity = new Vector2(0, body.velocity.y);
			} else {
				float side = t.position.y < fixedBox.transform.position.y ? -1 : 1;
				t.position = new Vector3(t.position.x, t.position.y + side * overlapY, t.position.z);
				body.velocity = new Vector2(body.velocity.x, 0);
			}
		}
	}
}
