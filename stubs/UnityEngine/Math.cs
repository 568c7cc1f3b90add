// Stand-in for the Unity engine's value types and maths: Vector3, Color, Rect, Mathf, Random.
using System;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 left { get { return new Vector3(-1, 0, 0); } }

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this * (1f / m) : zero; } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
		public static Vector3 operator *(float f, Vector3 a) { return a * f; }

		/// <summary>Approximate, as Unity's: closer than 1e-5.</summary>
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object other) { return other is Vector3 v && v.x == x && v.y == y && v.z == z; }
		public override int GetHashCode() { return HashCode.Combine(x, y, z); }

		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }

		/// <summary>Turns the direction spherically and interpolates the length, as Unity's.</summary>
		public static Vector3 Slerp(Vector3 a, Vector3 b, float t) {
			t = Mathf.Clamp(t, 0f, 1f);
			float la = a.magnitude, lb = b.magnitude;
			if (la < 1e-5f || lb < 1e-5f)
				return a + (b - a) * t;
			Vector3 na = a * (1f / la), nb = b * (1f / lb);
			float angle = (float)Math.Acos(Mathf.Clamp(Dot(na, nb), -1f, 1f));
			Vector3 direction = angle < 1e-4f ? na + (nb - na) * t
				: na * (float)(Math.Sin((1 - t) * angle) / Math.Sin(angle)) + nb * (float)(Math.Sin(t * angle) / Math.Sin(angle));
			return direction.normalized * (la + (lb - la) * t);
		}

		public override string ToString() { return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z); }
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color(float r, float g, float b) : this(r, g, b, 1f) { }

		public static Color black { get { return new Color(0, 0, 0); } }
		public static Color white { get { return new Color(1, 1, 1); } }
		public static Color clear { get { return new Color(0, 0, 0, 0); } }
		public static Color green { get { return new Color(0, 1, 0); } }
		public static Color blue { get { return new Color(0, 0, 1); } }

		public static Color operator *(Color c, float f) { return new Color(c.r * f, c.g * f, c.b * f, c.a * f); }

		public override string ToString() { return string.Format("RGBA({0:F2}, {1:F2}, {2:F2}, {3:F2})", r, g, b, a); }
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Mathf {
		public const float Infinity = float.PositiveInfinity;
		public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
		public static bool Approximately(float a, float b) { return Math.Abs(a - b) < Math.Max(1e-6f * Math.Max(Math.Abs(a), Math.Abs(b)), 1e-45f * 8); }
	}

	public static class Random {
		private static readonly System.Random random = new System.Random();
		/// <summary>The maximum is excluded, as in Unity's int form.</summary>
		public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
	}
}
