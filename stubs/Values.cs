// Stand-in for the Unity engine's value types: only the members that the scripts in src/ call.
// Quaternion and matrix math is handed on to System.Numerics, in Unity's left-handed convention.
using System;
using N = System.Numerics;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public override string ToString() { return string.Format("({0:0.###}, {1:0.###})", x, y); }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		internal N.Vector3 numerics { get { return new N.Vector3(x, y, z); } }

		public override string ToString() { return string.Format("({0:0.###}, {1:0.###}, {2:0.###})", x, y, z); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		Quaternion(N.Quaternion q) { x = q.X; y = q.Y; z = q.Z; w = q.W; }

		public static Quaternion identity { get { return new Quaternion(N.Quaternion.Identity); } }

		internal N.Quaternion numerics { get { return new N.Quaternion(x, y, z, w); } }

		/// <summary>The rotation that turns the z axis to forward, keeping y up.</summary>
		public static Quaternion LookRotation(Vector3 forward)
		{
			// A zero forward vector, or one pointing straight up or down, gives NaN components
			// here, because the vector being normalized has no length. Unity instead logs a
			// message and returns identity for a zero forward vector.
			N.Vector3 f = N.Vector3.Normalize(forward.numerics);
			N.Vector3 right = N.Vector3.Normalize(N.Vector3.Cross(N.Vector3.UnitY, f));
			N.Vector3 up = N.Vector3.Cross(f, right);
			N.Matrix4x4 m = new N.Matrix4x4(right.X, right.Y, right.Z, 0f, up.X, up.Y, up.Z, 0f, f.X, f.Y, f.Z, 0f, 0f, 0f, 0f, 1f);
			return new Quaternion(N.Quaternion.CreateFromRotationMatrix(m));
		}

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			return new Quaternion(N.Quaternion.Slerp(a.numerics, b.numerics, Math.Clamp(t, 0f, 1f)));
		}

		public override string ToString() { return string.Format("({0:0.###}, {1:0.###}, {2:0.###}, {3:0.###})", x, y, z, w); }
	}

	public struct Matrix4x4
	{
		N.Matrix4x4 m;

		public static Matrix4x4 identity { get { return new Matrix4x4 { m = N.Matrix4x4.Identity }; } }

		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
		{
			Matrix4x4 matrix = identity;
			matrix.SetTRS(pos, q, s);
			return matrix;
		}

		public void SetTRS(Vector3 pos, Quaternion q, Vector3 s)
		{
			m = N.Matrix4x4.CreateScale(s.numerics) * N.Matrix4x4.CreateFromQuaternion(q.numerics) * N.Matrix4x4.CreateTranslation(pos.numerics);
		}

		internal Vector2 MultiplyPoint(float x, float y)
		{
			N.Vector3 p = N.Vector3.Transform(new N.Vector3(x, y, 0f), m);
			return new Vector2(p.X, p.Y);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

		public override string ToString() { return string.Format("({0:0.#},{1:0.#},{2:0.#},{3:0.#})", x, y, width, height); }
	}
}
