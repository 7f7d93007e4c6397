/*
 * Extension methods for Vector2.
 */
using UnityEngine;

public static class Vector2Extensions
{
	// The vector in the xy plane, with z 0.
	public static Vector3 ToVector3(this Vector2 vector)
	{
		return new Vector3(vector.x, vector.y, 0);
	}
}
