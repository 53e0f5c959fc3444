// Stands in for the Unity engine: vectors, rotations (Unity's Z, then X, then Y Euler order) and
// the math helpers that the game's scripts call. System.Numerics does the arithmetic.
using Num = System.Numerics;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		internal Vector3(Num.Vector3 v) : this(v.X, v.Y, v.Z) {}
		internal Num.Vector3 N { get { return new Num.Vector3(x, y, z); } }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 back { get { return new Vector3(0, 0, -1); } }
		public float magnitude { get { return N.Length(); } }
		public Vector3 normalized { get { return magnitude < 1e-5f ? zero : this / magnitude; } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.N + b.N); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.N - b.N); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.N); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.N * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.N / d); }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Mathf.Clamp01(t); }
		public override string ToString() { return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z); }
	}

	public struct Quaternion {
		public float x, y, z, w;
		Quaternion(Num.Quaternion q) { x = q.X; y = q.Y; z = q.Z; w = q.W; }
		Num.Quaternion N { get { return new Num.Quaternion(x, y, z, w); } }
		public static Quaternion identity { get { return new Quaternion(Num.Quaternion.Identity); } }
		public static Quaternion AngleAxis(float angle, Vector3 axis) {
			return new Quaternion(Num.Quaternion.CreateFromAxisAngle(Num.Vector3.Normalize(axis.N), angle * Mathf.Deg2Rad));
		}
		public static Quaternion Euler(float x, float y, float z) {
			return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
		}
		public static Quaternion Euler(Vector3 euler) { return Euler(euler.x, euler.y, euler.z); }
		public static Quaternion Inverse(Quaternion q) { return new Quaternion(Num.Quaternion.Inverse(q.N)); }
		/// <summary>
		/// A zero forward gives NaN components here; Unity logs a message and returns identity.
		/// </summary>
		public static Quaternion LookRotation(Vector3 forward) {
			var f = Num.Vector3.Normalize(forward.N);
			var r = Num.Vector3.Normalize(Num.Vector3.Cross(Num.Vector3.UnitY, f));
			var u = Num.Vector3.Cross(f, r);
			return new Quaternion(Num.Quaternion.CreateFromRotationMatrix(new Num.Matrix4x4(r.X, r.Y, r.Z, 0, u.X, u.Y, u.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1)));
		}
		public static Quaternion operator *(Quaternion a, Quaternion b) { return new Quaternion(a.N * b.N); }
		public static Vector3 operator *(Quaternion q, Vector3 v) { return new Vector3(Num.Vector3.Transform(v.N, q.N)); }
		public Vector3 eulerAngles {
			get {
				float sx = Mathf.Clamp(2 * (x * w - y * z), -1, 1);
				float ex = System.MathF.Asin(sx), ey, ez = 0;
				if(System.MathF.Abs(sx) < 0.9999f) {
					ey = System.MathF.Atan2(2 * (x * z + y * w), 1 - 2 * (x * x + y * y));
					ez = System.MathF.Atan2(2 * (x * y + z * w), 1 - 2 * (x * x + z * z));
				}else {
					ey = System.MathF.Atan2(-2 * (x * z - y * w), 1 - 2 * (y * y + z * z));
				}
				return new Vector3(Deg(ex), Deg(ey), Deg(ez));
			}
		}
		static float Deg(float rad) { float d = rad * Mathf.Rad2Deg % 360; return d < 0 ? d + 360 : d; }
	}

	public static class Mathf {
		public const float Deg2Rad = System.MathF.PI / 180, Rad2Deg = 180 / System.MathF.PI;
		public static float Tan(float f) { return System.MathF.Tan(f); }
		public static float Abs(float f) { return System.MathF.Abs(f); }
		public static float Max(float a, float b) { return System.MathF.Max(a, b); }
		/// <summary>
		/// Throws when min exceeds max, unlike Unity's Mathf.Clamp, which never throws.
		/// </summary>
		public static float Clamp(float v, float min, float max) { return System.Math.Clamp(v, min, max); }
		public static float Clamp01(float v) { return Clamp(v, 0, 1); }
	}

	public static class Random {
		static System.Random _rng = new System.Random();
		/// <summary>
		/// Never returns max here, while Unity's float Range includes max.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)_rng.NextDouble() * (max - min); }
	}
}
