// Stand-in for the engine's scripting API (UnityEngine): vectors, colours, maths, random numbers,
// time and screen, with only the members this project calls. These machines have no engine.
using System;

namespace UnityEngine {

	public struct Vector2 {
		public float x;
		public float y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public void Normalize() {
			float length = Mathf.Sqrt(x * x + y * y);
			if (length > 0) {
				x /= length;
				y /= length;
			}
		}

		public static float Distance(Vector2 a, Vector2 b) {
			return Vector3.Distance(a, b);
		}

		public static Vector2 operator *(Vector2 v, float d) {
			return new Vector2(v.x * d, v.y * d);
		}

		public static implicit operator Vector3(Vector2 v) {
			return new Vector3(v.x, v.y, 0);
		}
	}

	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z = 0) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static float Distance(Vector3 a, Vector3 b) {
			Vector3 d = a - b;
			return Mathf.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
			return a + (b - a) * Math.Clamp(t, 0, 1);
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 v, float d) {
			return new Vector3(v.x * d, v.y * d, v.z * d);
		}

		public static implicit operator Vector2(Vector3 v) {
			return new Vector2(v.x, v.y);
		}

		public override string ToString() {
			return $"({x:0.00}, {y:0.00})";
		}
	}

	/// Kept as its Euler angles.
	public struct Quaternion {
		public Vector3 eulerAngles { get; set; }

		public static Quaternion identity {
			get { return new Quaternion(); }
		}
	}

	public struct Color {
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a = 1) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white {
			get { return new Color(1, 1, 1); }
		}

		public static Color red {
			get { return new Color(1, 0, 0); }
		}

		public static Color black {
			get { return new Color(0, 0, 0); }
		}

		public static Color Lerp(Color a, Color b, float t) {
			t = Math.Clamp(t, 0, 1);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}
	}

	public struct Rect {
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public struct Bounds {
		public Vector3 center;
		public Vector3 size;

		public Bounds(Vector3 center, Vector3 size) {
			this.center = center;
			this.size = size;
		}

		// In the plane: 2D physics ignores z.
		internal bool overlaps(Bounds other) {
			return Math.Abs(center.x - other.center.x) * 2 < size.x + other.size.x && Math.Abs(center.y - other.center.y) * 2 < size.y + other.size.y;
		}
	}

	public static class Mathf {
		public static float Abs(float f) {
			return Math.Abs(f);
		}

		public static float Sqrt(float f) {
			return (float) Math.Sqrt(f);
		}

		public static float Sin(float f) {
			return (float) Math.Sin(f);
		}

		public static float Cos(float f) {
			return (float) Math.Cos(f);
		}

		public static float Atan2(float y, float x) {
			return (float) Math.Atan2(y, x);
		}

		/// 1 for zero, as in the engine.
		public static float Sign(float f) {
			return f >= 0 ? 1 : -1;
		}

		public static float Ceil(float f) {
			return (float) Math.Ceiling(f);
		}

		public static int FloorToInt(float f) {
			return (int) Math.Floor(f);
		}
	}

	public static class Random {
		static System.Random source = new System.Random();

		public static void InitState(int seed) {
			source = new System.Random(seed);
		}

		/// Never returns max.
		public static int Range(int min, int max) {
			return source.Next(min, max);
		}

		public static float Range(float min, float max) {
			return min + (float) source.NextDouble() * (max - min);
		}

		public static float value {
			get { return (float) source.NextDouble(); }
		}

		public static Vector2 insideUnitCircle {
			get {
				double angle = source.NextDouble() * 2 * Math.PI, radius = Math.Sqrt(source.NextDouble());
				return new Vector2((float) (radius * Math.Cos(angle)), (float) (radius * Math.Sin(angle)));
			}
		}
	}

	public static class Time {
		/// One fixed step a frame.
		public static float deltaTime {
			get { return 0.02f; }
		}

		public static int frameCount { get; internal set; }
	}

	public static class Screen {
		public static int width {
			get { return 1280; }
		}

		public static int height {
			get { return 720; }
		}
	}
}
