/*
 * Small maths helpers for the effects: a sine lookup table (SetupLookupTables must run before Sin),
 * points on the unit circle, and the angle of a direction. Angles are in radians.
 */
using UnityEngine;

public static class ObnozoMath
{
	private const int SinTableSize = 4096;
	private static float[] sinTable;

	public static void SetupLookupTables()
	{
		if (sinTable != null)
		{
			return;
		}

		sinTable = new float[SinTableSize];
		for (int i = 0; i < SinTableSize; i++)
		{
			sinTable[i] = Mathf.Sin(i * Mathf.PI * 2 / SinTableSize);
		}
	}

	// The angle wraps into one turn and reads the nearest table entry.
	public static float Sin(float angle)
	{
		int index = (int)(Mathf.Repeat(angle, Mathf.PI * 2) / (Mathf.PI * 2) * SinTableSize + 0.5f);
		return sinTable[index % SinTableSize];
	}

	public static Vector3 RandomPointOnCircle()
	{
		return Point3OnCircle(Random.value * Mathf.PI * 2, 1);
	}

	public static Vector3 Point3OnCircle(float angle, float radius)
	{
		return new Vector3(Mathf.Cos(angle) * radius, Mathf.Sin(angle) * radius, 0);
	}

	public static float GetAngle(Vector2 direction)
	{
		return Mathf.Atan2(direction.y, direction.x);
	}
}
