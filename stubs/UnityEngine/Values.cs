// A plain stand-in for the Unity engine, not Unity itself: no renderer, no sound device and no real
// physics engine. It holds only the members that src/, the example and the tests call.
// This file: vectors, rotations and the maths helpers.
using System;
using System.Globalization;

namespace UnityEngine {

	public struct Vector2 {
		public float x;
		public float y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 right {
			get { return new Vector2(1, 0); }
		}

		public static Vector2 operator *(Vector2 v, float d) {
			return new Vector2(v.x * d, v.y * d);
		}

		public static implicit operator Vector3(Vector2 v) {
			return new Vector3(v.x, v.y, 0);
		}

		public static implicit operator Vector2(Vector3 v) {
			return new Vector2(v.x, v.y);
		}

		public override string ToString() {
			return string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00})", x, y);
		}
	}

	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}
	}

	/// <summary>
	/// Holds its Euler angles in degrees; the engine turns z first, then x, then y.
	/// </summary>
	public struct Quaternion {
		public Vector3 eulerAngles;

		public static Quaternion identity {
			get { return new Quaternion(); }
		}

		public static Quaternion Euler(Vector3 euler) {
			return new Quaternion { eulerAngles = euler };
		}

		public static Vector3 operator *(Quaternion rotation, Vector3 point) {
			double z = rotation.eulerAngles.z * Math.PI / 180;
			double x = rotation.eulerAngles.x * Math.PI / 180;
			double y = rotation.eulerAngles.y * Math.PI / 180;
			point = new Vector3((float)(Math.Cos(z) * point.x - Math.Sin(z) * point.y), (float)(Math.Sin(z) * point.x + Math.Cos(z) * point.y), point.z);
			point = new Vector3(point.x, (float)(Math.Cos(x) * point.y - Math.Sin(x) * point.z), (float)(Math.Sin(x) * point.y + Math.Cos(x) * point.z));
			return new Vector3((float)(Math.Cos(y) * point.x + Math.Sin(y) * point.z), point.y, (float)(-Math.Sin(y) * point.x + Math.Cos(y) * point.z));
		}
	}

	public static class Mathf {
		/// <summary>
		/// Wraps t into 0..length.
		/// </summary>
		public static float Repeat(float t, float length) {
			return Math.Clamp(t - (float)Math.Floor(t / length) * length, 0, length);
		}
	}

	public static class Random {
		private static System.Random numbers = new System.Random(1);

		/// <summary>
		/// Starts the numbers again from this seed, so that a run can be repeated.
		/// </summary>
		public static int seed {
			set { numbers = new System.Random(value); }
		}

		/// <summary>
		/// From min up to, but not including, max.
		/// </summary>
		public static int Range(int min, int max) {
			return numbers.Next(min, max);
		}
	}
}
