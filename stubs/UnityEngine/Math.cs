// Stand-in for the Unity engine: the vector, rotation and colour types the scripts use, on System.Numerics.
using System;
using Numerics = System.Numerics;

namespace UnityEngine {

public struct Vector3 {
	public float x, y, z;

	public Vector3(float x, float y, float z) {
		this.x = x;
		this.y = y;
		this.z = z;
	}

	public static Vector3 forward {
		get { return new Vector3(0f, 0f, 1f); }
	}

	public static Vector3 operator -(Vector3 a, Vector3 b) {
		return From(a.N - b.N);
	}

	public static Vector3 operator *(Vector3 a, float d) {
		return From(a.N * d);
	}

	public static float Distance(Vector3 a, Vector3 b) {
		return Numerics.Vector3.Distance(a.N, b.N);
	}

	internal Numerics.Vector3 N {
		get { return new Numerics.Vector3(x, y, z); }
	}

	internal static Vector3 From(Numerics.Vector3 v) {
		return new Vector3(v.X, v.Y, v.Z);
	}
}

public struct Quaternion {
	internal Numerics.Quaternion q;

	public static Quaternion identity {
		get { return new Quaternion { q = Numerics.Quaternion.Identity }; }
	}

	/// The rotation that turns Vector3.forward to forward, keeping the world's up above it.
	public static Quaternion LookRotation(Vector3 forward) {
		// A zero forward gives NaN components here, where Unity logs a message and returns the
		// identity rotation.
		Numerics.Vector3 f = Numerics.Vector3.Normalize(forward.N);
		Numerics.Vector3 right = Numerics.Vector3.Normalize(Numerics.Vector3.Cross(Numerics.Vector3.UnitY, f));
		Numerics.Vector3 up = Numerics.Vector3.Cross(f, right);
		Numerics.Matrix4x4 m = new Numerics.Matrix4x4(right.X, right.Y, right.Z, 0f, up.X, up.Y, up.Z, 0f, f.X, f.Y, f.Z, 0f, 0f, 0f, 0f, 1f);
		return new Quaternion { q = Numerics.Quaternion.CreateFromRotationMatrix(m) };
	}

	/// t is clamped to [0, 1].
	public static Quaternion Slerp(Quaternion a, Quaternion b, float t) {
		return new Quaternion { q = Numerics.Quaternion.Slerp(a.q, b.q, Math.Clamp(t, 0f, 1f)) };
	}

	public static Vector3 operator *(Quaternion rotation, Vector3 point) {
		return Vector3.From(Numerics.Vector3.Transform(point.N, rotation.q));
	}
}

public struct Color {
	public float r, g, b, a;

	public Color(float r, float g, float b, float a) {
		this.r = r;
		this.g = g;
		this.b = b;
		this.a = a;
	}

	public static Color red {
		get { return new Color(1f, 0f, 0f, 1f); }
	}
}
}
