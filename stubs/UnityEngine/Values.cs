// A stand-in for the Unity engine: its value types, with the maths handed to System.Numerics.
using N = System.Numerics;

namespace UnityEngine
{
	/// <summary>
	/// Only LeftShift exists here, unlike Unity's full key list; Input.GetKey turns it into the
	/// name "left shift".
	/// </summary>
	public enum KeyCode { LeftShift }

	public struct Vector2
	{
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public override string ToString () => $"({x:0.###}, {y:0.###})";
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 up => new Vector3(0, 1, 0);
		public float magnitude => ((N.Vector3)this).Length();
		public static implicit operator N.Vector3 (Vector3 v) => new N.Vector3(v.x, v.y, v.z);
		public static implicit operator Vector3 (N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
		public static Vector3 operator + (Vector3 a, Vector3 b) => (N.Vector3)a + (N.Vector3)b;
		public static Vector3 operator - (Vector3 a, Vector3 b) => (N.Vector3)a - (N.Vector3)b;
		public static Vector3 operator * (Vector3 v, float f) => (N.Vector3)v * f;
		public static Vector3 operator * (float f, Vector3 v) => (N.Vector3)v * f;
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) => N.Vector3.Lerp(a, b, Mathf.Clamp01(t));
		public static float Distance (Vector3 a, Vector3 b) => N.Vector3.Distance(a, b);
		public override string ToString () => $"({x:0.###}, {y:0.###}, {z:0.###})";
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion(0, 0, 0, 1);
		public static implicit operator N.Quaternion (Quaternion q) => new N.Quaternion(q.x, q.y, q.z, q.w);
		public static implicit operator Quaternion (N.Quaternion q) => new Quaternion(q.X, q.Y, q.Z, q.W);
		public static Vector3 operator * (Quaternion q, Vector3 v) => N.Vector3.Transform(v, q);

		// Angles in degrees; Unity turns about z, then x, then y.
		public static Quaternion Euler (float x, float y, float z) => N.Quaternion.CreateFromYawPitchRoll(y * Rad, x * Rad, z * Rad);

		public static Quaternion LookRotation (Vector3 forward)
		{
			if (forward.magnitude == 0) return identity;
			var f = N.Vector3.Normalize(forward);
			var right = N.Vector3.Normalize(N.Vector3.Cross(N.Vector3.UnitY, f));
			var up = N.Vector3.Cross(f, right);
			return N.Quaternion.CreateFromRotationMatrix(new N.Matrix4x4(right.X, right.Y, right.Z, 0, up.X, up.Y, up.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1));
		}

		public static Quaternion FromToRotation (Vector3 from, Vector3 to) =>
			N.Quaternion.Normalize(new N.Quaternion(N.Vector3.Cross(from, to), N.Vector3.Dot(from, to) + from.magnitude * to.magnitude));

		public static Quaternion Slerp (Quaternion a, Quaternion b, float t) => N.Quaternion.Slerp(a, b, Mathf.Clamp01(t));
		const float Rad = System.MathF.PI / 180;
		public override string ToString () => $"({x:0.###}, {y:0.###}, {z:0.###}, {w:0.###})";
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color Lerp (Color c, Color d, float t)
		{
			t = Mathf.Clamp01(t);
			return new Color(Mathf.Lerp(c.r, d.r, t), Mathf.Lerp(c.g, d.g, t), Mathf.Lerp(c.b, d.b, t), Mathf.Lerp(c.a, d.a, t));
		}
		public override string ToString () => $"RGBA({r:0.###}, {g:0.###}, {b:0.###}, {a:0.###})";
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains (Vector2 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		public override string ToString () => $"(x {x:0.##}, y {y:0.##}, width {width:0.##}, height {height:0.##})";
	}

	public static class Mathf
	{
		public static float Abs (float f) => System.Math.Abs(f);
		public static float Clamp (float value, float min, float max) => System.Math.Clamp(value, min, max);
		public static float Clamp01 (float value) => Clamp(value, 0, 1);
		public static float Lerp (float a, float b, float t) => a + (b - a) * Clamp01(t);

		public static float SmoothStep (float from, float to, float t)
		{
			t = Clamp01(t);
			t = -2 * t * t * t + 3 * t * t;
			return to * t + from * (1 - t);
		}
	}
}
