// Stand-in of Unity's Random: a seedable xorshift generator (InitState); every run starts from seed 0.
using System;

namespace UnityEngine
{
	public static class Random
	{
		static uint s0, s1, s2, s3;

		// Every run starts from seed 0, so runs repeat.
		static Random()
		{
			InitState(0);
		}

		public static void InitState(int seed)
		{
			uint s = (uint)seed;
			s0 = s = s * 1812433253u + 1u;
			s1 = s = s * 1812433253u + 1u;
			s2 = s = s * 1812433253u + 1u;
			s3 = s * 1812433253u + 1u;
		}

		static uint Next()
		{
			uint t = s0 ^ (s0 << 11);
			s0 = s1;
			s1 = s2;
			s2 = s3;
			s3 = s3 ^ (s3 >> 19) ^ t ^ (t >> 8);
			return s3;
		}

		// 0 to 1, both inclusive.
		public static float value
		{
			get { return (Next() & 0x7FFFFFu) / (float)0x7FFFFF; }
		}

		// min to max, both inclusive.
		public static float Range(float min, float max)
		{
			return min + (max - min) * value;
		}

		// min inclusive, max exclusive; min when they are equal.
		public static int Range(int min, int max)
		{
			if (min == max)
			{
				return min;
			}
			if (max > min)
			{
				return min + (int)(Next() % (uint)(max - min));
			}
			return min - (int)(Next() % (uint)(min - max));
		}

		public static Vector2 insideUnitCircle
		{
			get
			{
				float angle = value * Mathf.PI * 2f;
				float r = Mathf.Sqrt(value);
				return new Vector2(Mathf.Cos(angle) * r, Mathf.Sin(angle) * r);
			}
		}

		public static Vector3 onUnitSphere
		{
			get
			{
				float z = Range(-1f, 1f);
				float angle = value * Mathf.PI * 2f;
				float r = Mathf.Sqrt(1f - z * z);
				return new Vector3(Mathf.Cos(angle) * r, Mathf.Sin(angle) * r, z);
			}
		}
	}
}
