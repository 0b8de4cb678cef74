// Stand-in for the Unity engine, which is not on this machine: the plain value types and maths.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero
		{
			get { return new Vector2(0, 0); }
		}

		public static Vector2 operator *(Vector2 a, float d)
		{
			return new Vector2(a.x * d, a.y * d);
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public Vector2 center
		{
			get { return new Vector2(x + width / 2, y + height / 2); }
		}

		public bool Contains(Vector2 point)
		{
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}

		public bool Overlaps(Rect other)
		{
			return other.x + other.width > x && other.x < x + width && other.y + other.height > y && other.y < y + height;
		}

		public override string ToString()
		{
			// Gives x,y,width,height joined by commas and rounded to one decimal, so 12.34 shows
			// as 12.3. Unity's Rect prints labelled fields in parentheses instead.
			return Engine.Number(x) + "," + Engine.Number(y) + "," + Engine.Number(width) + "," + Engine.Number(height);
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color black { get { return new Color(0, 0, 0, 1); } }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color red { get { return new Color(1, 0, 0, 1); } }
		public static Color green { get { return new Color(0, 1, 0, 1); } }
		public static Color blue { get { return new Color(0, 0, 1, 1); } }

		public static Color operator *(Color c, float d)
		{
			return new Color(c.r * d, c.g * d, c.b * d, c.a * d);
		}
	}

	/// <summary>Only rotations about a pivot are used: kept as a 2D affine transform.</summary>
	public struct Matrix4x4
	{
		internal float mA, mB, mC, mD, mX, mY;

		public static Matrix4x4 identity
		{
			get { return new Matrix4x4 { mA = 1, mD = 1 }; }
		}

		internal float Angle
		{
			get { return (float)(Math.Atan2(mB, mA) * 180 / Math.PI); }
		}
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI * 2F / 360F;

		public static float Abs(float f) { return Math.Abs(f); }
		public static float Floor(float f) { return (float)Math.Floor(f); }
		public static float Ceil(float f) { return (float)Math.Ceiling(f); }
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static float Sin(float f) { return (float)Math.Sin(f); }
	}

	/// <summary>Seeded from the setting GAME_SEED (default 1), so runs repeat.</summary>
	public sealed class Random
	{
		static System.Random mRandom = new System.Random(int.TryParse(Environment.GetEnvironmentVariable("GAME_SEED"), out int seed) ? seed : 1);

		public static int Range(int min, int max)
		{
			return max <= min ? min : mRandom.Next(min, max);
		}
	}
}
