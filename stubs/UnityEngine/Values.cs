// A stand-in for the Unity engine: the value types and maths that the scripts use.
using System;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(); } }
		public float magnitude { get { return (float) Math.Sqrt(Dot(this, this)); } }

		public static float Dot(Vector3 a, Vector3 b) {
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}
	}

	// Keeps the Euler angles it was made from; nothing here needs rotation maths.
	public struct Quaternion {
		public Vector3 eulerAngles;
		public static Quaternion identity { get { return new Quaternion(); } }

		public static Quaternion Euler(float x, float y, float z) {
			Quaternion q = new Quaternion();
			q.eulerAngles = new Vector3(x, y, z);
			return q;
		}
	}

	// Only what the GUI needs: a translation, a turn about z in degrees and a scale.
	public struct Matrix4x4 {
		public Vector3 position, scale;
		public float turn;
		public static Matrix4x4 identity { get { return TRS(Vector3.zero, Quaternion.identity, new Vector3(1, 1, 1)); } }

		public static Matrix4x4 TRS(Vector3 position, Quaternion rotation, Vector3 scale) {
			Matrix4x4 m = new Matrix4x4();
			m.position = position;
			m.turn = rotation.eulerAngles.z;
			m.scale = scale;
			return m;
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains(Vector3 point) {
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}
	}

	public static class Mathf {
		public const float PI = (float) Math.PI;
		public const float Rad2Deg = 180 / PI;

		public static float Abs(float f) {
			return Math.Abs(f);
		}

		public static float Atan2(float y, float x) {
			return (float) Math.Atan2(y, x);
		}

		public static float Clamp(float value, float min, float max) {
			return Math.Clamp(value, min, max);
		}

		public static float Repeat(float t, float length) {
			return t - (float) Math.Floor(t / length) * length;
		}

		// The shortest turn from current to target, in degrees.
		public static float DeltaAngle(float current, float target) {
			return Repeat(target - current + 180, 360) - 180;
		}
	}
}
