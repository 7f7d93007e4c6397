/*
 * Extension methods for Vector3.
 */
using UnityEngine;

public static class Vector3Extensions
{
	// A copy of the vector with y replaced.
	public static Vector3 WithY(this Vector3 vector, float y)
	{
		return new Vector3(vector.x, y, vector.z);
	}
}
