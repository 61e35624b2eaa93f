// A plain stand-in for the Unity engine: the value types that the scripts and the start use.
using System;

namespace UnityEngine {
	public record struct Vector3(float x, float y, float z) {
		public static Vector3 zero => new(0, 0, 0);
		public static Vector3 up => new(0, 1, 0);
		public static Vector3 right => new(1, 0, 0);
		public static Vector3 forward => new(0, 0, 1);
		public Vector3 normalized {
			get {
				var length = MathF.Sqrt(x * x + y * y + z * z);
				return length > 0 ? this / length : zero;
			}
		}
		public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator /(Vector3 a, float d) => new(a.x / d, a.y / d, a.z / d);
		internal static Vector3 Cross(Vector3 a, Vector3 b) => new(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
	}

	public record struct Vector2(float x, float y) {
		public Vector2 normalized {
			get {
				var n = new Vector3(x, y, 0).normalized;
				return new(n.x, n.y);
			}
		}
	}

	public record struct Quaternion(float x, float y, float z, float w) {
		public static Quaternion identity => new(0, 0, 0, 1);
		internal static Quaternion AngleAxis(float angle, Vector3 axis) {
			var half = angle * Mathf.Deg2Rad / 2;
			var a = axis.normalized * MathF.Sin(half);
			return new(a.x, a.y, a.z, MathF.Cos(half));
		}
		public static Quaternion operator *(Quaternion a, Quaternion b) => new(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		public static Vector3 operator *(Quaternion q, Vector3 v) {
			var u = new Vector3(q.x, q.y, q.z);
			var t = Vector3.Cross(u, v) * 2;
			return v + t * q.w + Vector3.Cross(u, t);
		}
	}

	/// <summary>
	/// Has no alpha field, unlike Unity's Color, which also has a.
	/// </summary>
	public record struct Color(float r, float g, float b) {
		public static Color yellow => new(1, 0.92156863f, 0.015686275f);
		public static Color red => new(1, 0, 0);
		public static Color blue => new(0, 0, 1);
	}

	public record struct Rect(float x, float y, float width, float height);

	public static class Mathf {
		public const float Deg2Rad = MathF.PI / 180;
		public static float Pow(float f, float p) => MathF.Pow(f, p);
		public static float Cos(float f) => MathF.Cos(f);
		public static float Sin(float f) => MathF.Sin(f);
	}

	public static class Random {
		/// <summary>
		/// Seeded with 1, and reseeded by PlayerLoop.Start, so runs repeat, unlike Unity, which
		/// seeds differently at each start.
		/// </summary>
		internal static System.Random generator = new(1);
		public static float Range(float min, float max) => min + (float)generator.NextDouble() * (max - min);
		public static int Range(int min, int max) => generator.Next(min, max);
	}
}
