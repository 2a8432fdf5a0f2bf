// Stand-in for Unity's Mathf and Random: float maths, and random numbers from System.Random.
using System;

namespace UnityEngine
{
	public static class Mathf
	{
		public const float PI = MathF.PI;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;
		public const float Epsilon = float.Epsilon;

		public static float Abs(float f)
		{
			return MathF.Abs(f);
		}

		public static float Max(float a, float b)
		{
			return a > b ? a : b;
		}

		public static float Clamp(float v, float min, float max)
		{
			if (v < min)
				return min;
			if (v > max)
				return max;
			return v;
		}

		public static float Clamp01(float v)
		{
			return Clamp(v, 0f, 1f);
		}

		public static float Lerp(float a, float b, float t)
		{
			return a + (b - a) * Clamp01(t);
		}

		public static float MoveTowards(float current, float target, float maxDelta)
		{
			if (Abs(target - current) <= maxDelta)
				return target;
			return current + Sign(target - current) * maxDelta;
		}

		public static float Sqrt(float f)
		{
			return MathF.Sqrt(f);
		}

		public static float Pow(float f, float p)
		{
			return MathF.Pow(f, p);
		}

		public static float Exp(float p)
		{
			return MathF.Exp(p);
		}

		public static float Sin(float f)
		{
			return MathF.Sin(f);
		}

		public static float Cos(float f)
		{
			return MathF.Cos(f);
		}

		public static float Acos(float f)
		{
			return MathF.Acos(f);
		}

		public static float Floor(float f)
		{
			return MathF.Floor(f);
		}

		public static int FloorToInt(float f)
		{
			return (int)MathF.Floor(f);
		}

		public static int RoundToInt(float f)
		{
			return (int)MathF.Round(f);
		}

		public static float Sign(float f)
		{
			return f >= 0f ? 1f : -1f;
		}

		public static bool Approximately(float a, float b)
		{
			return Abs(b - a) < Max(1e-6f * Max(Abs(a), Abs(b)), Epsilon * 8f);
		}
	}

	public static class Random
	{
		static System.Random m_random = new System.Random();

		/// <summary>
		/// The same seed gives a different sequence from Unity's own generator.
		/// </summary>
		public static void InitState(int seed)
		{
			m_random = new System.Random(seed);
		}

		public static float value
		{
			get
			{
				return (float)(m_random.Next() / (double)(int.MaxValue - 1));
			}
		}

		public static float Range(float min, float max)
		{
			return min + (max - min) * value;
		}

		public static int Range(int min, int max)
		{
			if (max > min)
				return m_random.Next(min, max);
			return min;
		}
	}
}
