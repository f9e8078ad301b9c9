// A plain stand-in for the Unity engine (not Unity's code): vectors, rotations, colours and random
// numbers, with only the members that the game calls.
using System;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 operator + (Vector2 a, Vector2 b) {
			return new Vector2(a.x + b.x, a.y + b.y);
		}

		public override string ToString () {
			return "(" + x.ToString("F1") + ", " + y.ToString("F1") + ")";
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static readonly Vector3 zero = new Vector3(0, 0, 0);
		public static readonly Vector3 up = new Vector3(0, 1, 0);
		public static readonly Vector3 forward = new Vector3(0, 0, 1);
		public static readonly Vector3 right = new Vector3(1, 0, 0);

		public float magnitude {
			get { return MathF.Sqrt(x * x + y * y + z * z); }
		}

		public Vector3 normalized {
			get { return magnitude > 1e-5f ? this / magnitude : zero; }
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator - (Vector3 a) {
			return new Vector3(-a.x, -a.y, -a.z);
		}

		public static Vector3 operator * (Vector3 a, float d) {
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public static Vector3 operator / (Vector3 a, float d) {
			return new Vector3(a.x / d, a.y / d, a.z / d);
		}

		public static float Distance (Vector3 a, Vector3 b) {
			return (a - b).magnitude;
		}

		public static float Dot (Vector3 a, Vector3 b) {
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}

		public static Vector3 Cross (Vector3 a, Vector3 b) {
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		/// <summary>Turns current towards target by at most maxRadiansDelta; its length moves towards
		/// target's by at most maxMagnitudeDelta.</summary>
		public static Vector3 RotateTowards (Vector3 current, Vector3 target, float maxRadiansDelta, float maxMagnitudeDelta) {
			float length = current.magnitude + Math.Clamp(target.magnitude - current.magnitude, -maxMagnitudeDelta, maxMagnitudeDelta);
			float angle = MathF.Acos(Math.Clamp(Dot(current.normalized, target.normalized), -1.0f, 1.0f));
			if (angle <= maxRadiansDelta) {
				return target.normalized * length;
			}
			Vector3 axis = Cross(current, target);
			if (axis.magnitude < 1e-5f) {
				axis = Cross(current, MathF.Abs(current.normalized.y) < 0.9f ? up : right);
			}
			return (Quaternion.AngleAxis(maxRadiansDelta * Mathf.Rad2Deg, axis) * current).normalized * length;
		}

		public override string ToString () {
			return "(" + x.ToString("F1") + ", " + y.ToString("F1") + ", " + z.ToString("F1") + ")";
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

		public static readonly Quaternion identity = new Quaternion(0, 0, 0, 1);

		public static Quaternion operator * (Quaternion a, Quaternion b) {
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v) {
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = Vector3.Cross(u, v) * 2.0f;
			return v + t * q.w + Vector3.Cross(u, t);
		}

		public static Quaternion Inverse (Quaternion q) {
			return new Quaternion(-q.x, -q.y, -q.z, q.w);
		}

		public static Quaternion AngleAxis (float angle, Vector3 axis) {
			Vector3 a = axis.normalized * MathF.Sin(angle * Mathf.Deg2Rad / 2);
			return new Quaternion(a.x, a.y, a.z, MathF.Cos(angle * Mathf.Deg2Rad / 2));
		}

		/// <summary>Turns z degrees about z, then x about x, then y about y.</summary>
		public static Quaternion Euler (float x, float y, float z) {
			return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
		}

		/// <summary>Yaw and pitch that point z along forward with no roll, so that a direction along
		/// the up axis works too.</summary>
		public static Quaternion LookRotation (Vector3 forward) {
			Vector3 f = forward.normalized;
			return Euler(-MathF.Asin(Math.Clamp(f.y, -1.0f, 1.0f)) * Mathf.Rad2Deg, MathF.Atan2(f.x, f.z) * Mathf.Rad2Deg, 0);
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
	}

	public static class Mathf {
		public const float PI = MathF.PI;
		public const float Deg2Rad = PI / 180.0f;
		public const float Rad2Deg = 1.0f / Deg2Rad;

		public static float Lerp (float a, float b, float t) {
			return a + (b - a) * Math.Clamp(t, 0.0f, 1.0f);
		}

		public static float Ceil (float f) {
			return MathF.Ceiling(f);
		}
	}

	public static class Random {
		private static readonly System.Random random = new System.Random(1);

		/// <summary>An int from min up to max, max left out.</summary>
		public static int Range (int min, int max) {
			return random.Next(min, max);
		}

		public static float Range (float min, float max) {
			return min + (float) random.NextDouble() * (max - min);
		}

		/// <summary>A rotation drawn evenly from all rotations.</summary>
		public static Quaternion rotation {
			get {
				float u = (float) random.NextDouble(), v = 2 * Mathf.PI * (float) random.NextDouble(), w = 2 * Mathf.PI * (float) random.NextDouble();
				return new Quaternion(MathF.Sqrt(1 - u) * MathF.Sin(v), MathF.Sqrt(1 - u) * MathF.Cos(v), MathF.Sqrt(u) * MathF.Sin(w), MathF.Sqrt(u) * MathF.Cos(w));
			}
		}
	}
}
