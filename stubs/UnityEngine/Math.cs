// Stand-in of the Unity engine's API: vectors, colours and random numbers.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 operator * (Vector2 a, float d)
		{
			return new Vector2 (a.x * d, a.y * d);
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z = 0)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float magnitude {
			get { return MathF.Sqrt (x * x + y * y + z * z); }
		}

		// The zero vector stays zero.
		public Vector3 normalized {
			get { return magnitude > 1e-5f ? this * (1 / magnitude) : new Vector3 (); }
		}

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t)
		{
			t = Math.Clamp (t, 0, 1);
			return a + (b - a) * t;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float d)
		{
			return new Vector3 (a.x * d, a.y * d, a.z * d);
		}

		public static implicit operator Vector2 (Vector3 v)
		{
			return new Vector2 (v.x, v.y);
		}

		public static implicit operator Vector3 (Vector2 v)
		{
			return new Vector3 (v.x, v.y);
		}
	}

	public struct Vector4
	{
		public float x, y, z, w;

		public Vector4 (float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public static implicit operator Color (Vector4 v)
		{
			return new Color { r = v.x, g = v.y, b = v.z, a = v.w };
		}
	}

	/// <summary>
	/// Empty here, with no x, y, z or w and no identity; Unity's Quaternion holds those four
	/// components.
	/// </summary>
	public struct Quaternion
	{
	}

	public static class Mathf
	{
		public static float Sqrt (float f)
		{
			return MathF.Sqrt (f);
		}

		public static float Pow (float f, float p)
		{
			return MathF.Pow (f, p);
		}

		public static float Abs (float f)
		{
			return Math.Abs (f);
		}
	}

	public static class Random
	{
		static System.Random random = new System.Random ();

		// Between 0 and 1, both included.
		public static float value {
			get { return random.Next (0, 16777217) / 16777216f; }
		}

		// The max is excluded.
		public static int Range (int min, int max)
		{
			return max > min ? random.Next (min, max) : min;
		}

		// Both ends are included.
		public static float Range (float min, float max)
		{
			return min + (max - min) * value;
		}
	}
}
