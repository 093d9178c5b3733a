// Stands in for part of the Unity engine: vectors, colours, gradients and Random.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static Vector2 zero => new Vector2(0f, 0f);
		public static Vector2 up => new Vector2(0f, 1f);
		public static Vector2 right => new Vector2(1f, 0f);

		public float sqrMagnitude => x * x + y * y;
		public float magnitude => (float)Math.Sqrt(sqrMagnitude);

		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator -(Vector2 a) { return new Vector2(-a.x, -a.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }
		public static bool operator ==(Vector2 a, Vector2 b) { return (a - b).sqrMagnitude < 9.99999944E-11f; }
		public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }

		public override bool Equals(object other) { return other is Vector2 v && x == v.x && y == v.y; }
		public override int GetHashCode() { return HashCode.Combine(x, y); }
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero => new Vector3(0f, 0f, 0f);
		public static Vector3 one => new Vector3(1f, 1f, 1f);
		public static Vector3 up => new Vector3(0f, 1f, 0f);
		public static Vector3 right => new Vector3(1f, 0f, 0f);
		public static Vector3 forward => new Vector3(0f, 0f, 1f);

		public float sqrMagnitude => x * x + y * y + z * z;
		public float magnitude => (float)Math.Sqrt(sqrMagnitude);

		public void Scale(Vector3 scale) { x *= scale.x; y *= scale.y; z *= scale.z; }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 9.99999944E-11f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }

		public override bool Equals(object other) { return other is Vector3 v && x == v.x && y == v.y && z == v.z; }
		public override int GetHashCode() { return HashCode.Combine(x, y, z); }
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color(float r, float g, float b) : this(r, g, b, 1f) { }

		public static Color white => new Color(1f, 1f, 1f, 1f);

		public static Color operator +(Color x, Color y) { return new Color(x.r + y.r, x.g + y.g, x.b + y.b, x.a + y.a); }
		public static Color operator -(Color x, Color y) { return new Color(x.r - y.r, x.g - y.g, x.b - y.b, x.a - y.a); }
		public static Color operator *(Color x, float d) { return new Color(x.r * d, x.g * d, x.b * d, x.a * d); }
		public static Color operator *(Color a, Color b) { return new Color(a.r * b.r, a.g * b.g, a.b * b.b, a.a * b.a); }
		public static Color operator /(Color x, float d) { return new Color(x.r / d, x.g / d, x.b / d, x.a / d); }
	}

	public struct GradientColorKey
	{
		public Color color;
		public float time;

		public GradientColorKey(Color col, float time) { color = col; this.time = time; }
	}

	public struct GradientAlphaKey
	{
		public float alpha;
		public float time;

		public GradientAlphaKey(float alpha, float time) { this.alpha = alpha; this.time = time; }
	}

	public class Gradient
	{
		// Unity's new Gradient is plain opaque white.
		GradientColorKey[] _colorKeys = { new GradientColorKey(Color.white, 0f) };
		GradientAlphaKey[] _alphaKeys = { new GradientAlphaKey(1f, 0f) };

		// Copies the keys, as Unity does; they are expected in time order.
		public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys)
		{
			_colorKeys = (GradientColorKey[])colorKeys.Clone();
			_alphaKeys = (GradientAlphaKey[])alphaKeys.Clone();
		}

		/// <summary>
		/// Blends linearly between the keys around the clamped time and holds the first or last key
		/// beyond them, as Unity's default Blend mode does; this stub has no Fixed mode.
		/// </summary>
		public Color Evaluate(float time)
		{
			float t = Math.Clamp(time, 0f, 1f);
			Color c = _colorKeys[_colorKeys.Length - 1].color;
			for (int i = 0; i < _colorKeys.Length; i++)
			{
				if (t <= _colorKeys[i].time)
				{
					c = _colorKeys[i].color;
					if (i > 0)
						c = _colorKeys[i - 1].color + (c - _colorKeys[i - 1].color) * Fraction(_colorKeys[i - 1].time, _colorKeys[i].time, t);
					break;
				}
			}
			float alpha = _alphaKeys[_alphaKeys.Length - 1].alpha;
			for (int i = 0; i < _alphaKeys.Length; i++)
			{
				if (t <= _alphaKeys[i].time)
				{
					alpha = _alphaKeys[i].alpha;
					if (i > 0)
						alpha = _alphaKeys[i - 1].alpha + (alpha - _alphaKeys[i - 1].alpha) * Fraction(_alphaKeys[i - 1].time, _alphaKeys[i].time, t);
					break;
				}
			}
			c.a = alpha;
			return c;
		}

		static float Fraction(float from, float to, float t)
		{
			return to > from ? (t - from) / (to - from) : 1f;
		}
	}

	public static class Random
	{
		static System.Random _random = new System.Random();

		/// <summary>
		/// A seed gives a repeatable sequence here as in Unity, but not Unity's numbers, since
		/// these come from System.Random.
		/// </summary>
		public static void InitState(int seed) { _random = new System.Random(seed); }

		// The upper bound is excluded.
		public static int Range(int minInclusive, int maxExclusive)
		{
			return maxExclusive <= minInclusive ? minInclusive : _random.Next(minInclusive, maxExclusive);
		}

		// Both bounds are included.
		public static float Range(float minInclusive, float maxInclusive)
		{
			return minInclusive + (maxInclusive - minInclusive) * (_random.Next((1 << 24) + 1) / (float)(1 << 24));
		}
	}
}
