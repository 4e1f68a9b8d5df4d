// Stand-in for the game engine's math types (Vector3, Quaternion, Color, Mathf, Random): angles in
// degrees, Euler angles applied z, then x, then y.
using System;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }
		public static Vector3 forward { get { return new Vector3 (0, 0, 1); } }
		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public float magnitude { get { return (float)Math.Sqrt (sqrMagnitude); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this * (1 / m) : zero; } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator * (float d, Vector3 a) { return a * d; }

		public static float Distance (Vector3 a, Vector3 b) {
			return (a - b).magnitude;
		}

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) {
			return a + (b - a) * Mathf.Clamp (t, 0, 1);
		}

		internal static float Dot (Vector3 a, Vector3 b) {
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}

		internal static Vector3 Cross (Vector3 a, Vector3 b) {
			return new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		public override string ToString () {
			return string.Format ("({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion (0, 0, 0, 1); } }

		public static Quaternion Euler (float x, float y, float z) {
			return AngleAxis (y, Vector3.up) * AngleAxis (x, new Vector3 (1, 0, 0)) * AngleAxis (z, Vector3.forward);
		}

		internal static Quaternion AngleAxis (float angle, Vector3 axis) {
			double half = angle * Math.PI / 360;
			Vector3 n = axis.normalized * (float)Math.Sin (half);
			return new Quaternion (n.x, n.y, n.z, (float)Math.Cos (half));
		}

		internal static Quaternion LookRotation (Vector3 forward) {
			Vector3 f = forward.normalized;
			return Euler ((float)(-Math.Asin (f.y) * 180 / Math.PI), (float)(Math.Atan2 (f.x, f.z) * 180 / Math.PI), 0);
		}

		public static Quaternion operator * (Quaternion a, Quaternion b) {
			return new Quaternion (
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v) {
			var u = new Vector3 (q.x, q.y, q.z);
			Vector3 t = Vector3.Cross (u, v) * 2;
			return v + t * q.w + Vector3.Cross (u, t);
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color red { get { return new Color (1, 0, 0, 1); } }
	}

	public static class Mathf {
		public const float Infinity = float.PositiveInfinity;

		public static float Clamp (float value, float min, float max) {
			return value < min ? min : value > max ? max : value;
		}

		public static float Lerp (float a, float b, float t) {
			return a + (b - a) * Clamp (t, 0, 1);
		}
	}

	public static class Random {
		static readonly System.Random random = new System.Random ();

		/// <summary>The maximum is excluded.</summary>
		public static int Range (int min, int max) {
			return random.Next (min, max);
		}

		public static float Range (float min, float max) {
			// This never returns max, unlike Unity, whose float Range includes it.
			return min + (float)random.NextDouble () * (max - min);
		}
	}
}
