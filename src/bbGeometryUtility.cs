/*
 * Static helpers for Unity vectors: rescaling and axis-snapping, per-component abs and sign,
 * barycentric weights, closest-point and ray intersection solvers, Euler-angle conversions,
 * squared distances, and batch transforms of vertex arrays. The solvers share one pattern: they
 * return false when the geometry is degenerate and otherwise write a parameter mu through an out
 * argument, which PointOnLine (or origin + direction * mu for rays) turns into a position. No
 * state is kept between calls, so methods can be called in any order.
 */
using UnityEngine;

public static class bbGeometryUtility
{
	// Gets a vector that points in the same direction with a specified magnitude. 
	// Saves having to this.normalized then multiply by magnitude seperately.
	public static Vector3 AtMagnitude (Vector3 argVector, float argMagnitude)
	{
		// The vector is scaled by argMagnitude / length, so (3,4,0) at magnitude 10 is scaled by 2
		// to give (6,8,0); a negative magnitude flips the direction, and a zero vector has no
		// direction and comes back unchanged.
		float mag = argVector.magnitude;
		if (mag == 0F)
		{
			return argVector;
		}
		mag = argMagnitude / mag;
		return new Vector3(argVector.x * mag, argVector.y * mag, argVector.z * mag);
	}

	public static Vector3 AddedMagnitude (Vector3 argVector, float argMagnitude)
	{
		// The scale factor is 1 + argMagnitude / length, which grows the length by argMagnitude:
		// (3,4,0) with 5 is scaled by 2 to (6,8,0), length 10, while -10 gives factor -1 and
		// (-3,-4,0), so subtracting more than the length reverses the vector.
		float mag = argVector.magnitude;
		if (mag == 0F)
		{
			return argVector;
		}
		mag = 1F + (argMagnitude / mag);
		return new Vector3(argVector.x * mag, argVector.y * mag, argVector.z * mag);
	}

	// Returns a normalizd vector that is only defined along the longest axis. ie. {1, 1, 0} becomes {1, 0, 0}
	public static Vector3 AxisNormalized (Vector3 argVector)
	{
		// z wins only when strictly larger than both others, and y only when strictly larger than
		// x, so ties resolve x before y before z: (0,1,1) becomes (0,1,0). Dividing by the
		// absolute value keeps just the sign, and if every component is at or below Epsilon the
		// zero vector is returned.
		var absX = Mathf.Abs(argVector.x);
		var absY = Mathf.Abs(argVector.y);
		var absZ = Mathf.Abs(argVector.z);
		if (absZ > absX && absZ > absY && absZ > Mathf.Epsilon)
			return new Vector3(0, 0, argVector.z / absZ);
		if (absY > absX && absY > Mathf.Epsilon)
			return new Vector3(0, argVector.y / absY, 0);
		if (absX > Mathf.Epsilon)
			return new Vector3(argVector.x / absX, 0, 0);
		return Vector3.zero;
	}

	public static Vector2 Abs (Vector2 argVector)
	{
		return new Vector2(Mathf.Abs(argVector.x), Mathf.Abs(argVector.y));
	}

	public static Vector3 Abs (Vector3 argVector)
	{
		return new Vector3(Mathf.Abs(argVector.x), Mathf.Abs(argVector.y), Mathf.Abs(argVector.z));
	}

	public static Vector4 Abs (Vector4 argVector)
	{
		return new Vector4(Mathf.Abs(argVector.x), Mathf.Abs(argVector.y), Mathf.Abs(argVector.z), Mathf.Abs(argVector.w));
	}

	public static Vector2 Sign (Vector2 argVector)
	{
		return new Vector2(bbMath.SignOrZero(argVector.x), bbMath.SignOrZero(argVector.y));
	}

	public static Vector3 Sign (Vector3 argVector)
	{
		return new Vector3(bbMath.SignOrZero(argVector.x), bbMath.SignOrZero(argVector.y), bbMath.SignOrZero(argVector.z));
	}

	public static Vector4 Sign (Vector4 argVector)
	{
		return new Vector4(bbMath.SignOrZero(argVector.x), bbMath.SignOrZero(argVector.y), bbMath.SignOrZero(argVector.z), bbMath.SignOrZero(argVector.w));
	}

	// http://answers.unity3d.com/questions/383804/calculate-uv-coordinates-of-3d-point-on-plane-of-m.html
	// Returns the weighting of points a, b and c
	public static Vector3 BarycentricFromPoint (Vector3 p, Vector3 a, Vector3 b, Vector3 c)
	{
		// Solves p - a = v(b - a) + w(c - a) through the 2x2 system of dot products, so a point
		// off the triangle's plane gets the weights of its projection onto it; u = 1 - v - w makes
		// the weights sum to 1, e.g. p = a gives (1,0,0) and p = c gives (0,0,1). Collinear
		// corners make the determinant zero and the weights infinite or NaN.
		Vector3 v0 = b - a, v1 = c - a, v2 = p - a;
		float d00 = Vector3.Dot(v0, v0), d01 = Vector3.Dot(v0, v1), d11 = Vector3.Dot(v1, v1), d20 = Vector3.Dot(v2, v0), d21 = Vector3.Dot(v2, v1);
		float denom = 1 / (d00 * d11 - d01 * d01), v = (d11 * d20 - d01 * d21) * denom, w = (d00 * d21 - d01 * d20) * denom, u = 1 - v - w;
		return new Vector3(u, v, w);
	}

	// Returns the point of the barycentric coordinate
	public static Vector3 BarycentricToPoint (Vector3 coord, Vector3 a, Vector3 b, Vector3 c)
	{
		// Weights summing to 1 give a point in the triangle's plane, e.g. (0.5, 0.5, 0) is the
		// midpoint of a and b.
		return a * coord.x + b * coord.y + c * coord.z;
	}

	// These functions do not bother with optimization to get a global point within a line segment or ray because we don't usually want to limit the ray, 
	// and we actually usually need the position argMu to do intersection testing for when we do want a limited segment/ray.
	public static bool ClosestPointLinePoint (out float argMuA, Vector3 argA1, Vector3 argA2, Vector3 argPoint)
	{
		// muA is 0 at argA1 and 1 at argA2 and is not clamped: for A1 = (0,0,0), A2 = (2,0,0) and
		// point (3,5,0), dir·(point - A1) = 6 over 4 gives 1.5, which PointOnLine maps to (3,0,0).
		var dir = argA2 - argA1;
		var dotSqr = dir.sqrMagnitude;
		if (dotSqr.IsZero())
		{
			argMuA = 0f;
			return false;
		}
		argMuA = Vector3.Dot(dir, argPoint - argA1) / dotSqr;
		return true;
	}

	public static bool ClosestPointRayPoint (out float argMuA, Vector3 argRayOrigin, Vector3 argRayDirection, Vector3 argPoint)
	{
		// muA is measured in lengths of argRayDirection, so the closest point is origin +
		// direction * muA, and a negative value lies behind the origin.
		var dotSqr = argRayDirection.sqrMagnitude;
		if (dotSqr.IsZero())
		{
			argMuA = 0f;
			return false;
		}
		argMuA = Vector3.Dot(argRayDirection, argPoint - argRayOrigin) / dotSqr;
		return true;
	}

	public static bool ClosestPointsLineLine (out float argMuA, out float argMuB, Vector3 argA1, Vector3 argA2, Vector3 argB1, Vector3 argB2)
	{
		// Minimises the distance between A1 + muA * dirA and B1 + muB * dirB; with d5 = |dirA|²,
		// d4 = |dirB|² and d2 = dirA·dirB, denom is zero for parallel lines, which have no single
		// closest pair, so false is returned.
		var dirA = argA2 - argA1;
		var dirB = argB2 - argB1;
		if (dirB.IsZero() || dirA.IsZero())
		{
			argMuB = 0f;
			argMuA = 0f;
			return false;
		}
		var sLngth = argA1 - argB1;
		var d1 = Vector3.Dot(sLngth, dirB);
		var d2 = Vector3.Dot(dirB, dirA);
		var d3 = Vector3.Dot(sLngth, dirA);
		var d4 = Vector3.Dot(dirB, dirB);
		var d5 = Vector3.Dot(dirA, dirA);
		var denom = d5 * d4 - d2 * d2;
		if (denom.IsZero())
		{
			argMuB = 0f;
			argMuA = 0f;
			return false;
		}
		// muB follows from muA by projecting the point on line A onto line B; neither value is
		// clamped to its segment.
		argMuA = (d1 * d2 - d3 * d4) / denom;
		argMuB = (d1 + d2 * argMuA) / d4;
		return true;
	}

	public static bool ClosestPointsRayRay (out float argMuA, out float argMuB, Vector3 argRayAOrigin, Vector3 argRayADirection, Vector3 argRayBOrigin, Vector3 argRayBDirection)
	{
		if (argRayBDirection.IsZero() || argRayADirection.IsZero())
		{
			argMuB = 0f;
			argMuA = 0f;
			return false;
		}
		// Same solution as ClosestPointsLineLine, with the given directions used in place of point
		// differences.
		var w0 = argRayAOrigin - argRayBOrigin;
		var d1 = Vector3.Dot(w0, argRayBDirection);
		var d2 = Vector3.Dot(argRayBDirection, argRayADirection);
		var d3 = Vector3.Dot(w0, argRayADirection);
		var d4 = Vector3.Dot(argRayBDirection, argRayBDirection);
		var d5 = Vector3.Dot(argRayADirection, argRayADirection);
		float denom = d5 * d4 - d2 * d2;
		if (denom.IsZero())
		{
			argMuB = 0f;
			argMuA = 0f;
			return false;
		}
		argMuA = (d1 * d2 - d3 * d4) / denom;
		argMuB = (d1 + d2 * argMuA) / d4;
		return true;
	}

	public static Vector3 EulerAnglesToForward (float argX, float argY, float argZ)
	{
		// Pitch then yaw applied to +z: X = 0, Y = 90 gives (1,0,0), and positive X tilts the
		// vector downward because y = -sin X.
		float radX = argX * Mathf.Deg2Rad;
		float sinX = Mathf.Sin(radX), cosX = Mathf.Cos(radX);
		float radY = argY * Mathf.Deg2Rad;
		float sinY = Mathf.Sin(radY), cosY = Mathf.Cos(radY);
		return new Vector3(sinY * cosX, -sinX, cosY * cosX);
	}

	public static void EulerAnglesToVectors (out Vector3 argForward, out Vector3 argRight, out Vector3 argUp, float argX, float argY, float argZ)
	{
		// Each vector is the +z, +x or +y axis rotated by Z, then X, then Y, the order Unity
		// applies Euler angles, so with all angles 0 the results are (0,0,1), (1,0,0) and (0,1,0).
		float radX = argX * Mathf.Deg2Rad;
		float sinX = Mathf.Sin(radX), cosX = Mathf.Cos(radX);
		float radY = argY * Mathf.Deg2Rad;
		float sinY = Mathf.Sin(radY), cosY = Mathf.Cos(radY);
		float radZ = argZ * Mathf.Deg2Rad;
		float sinZ = Mathf.Sin(radZ), cosZ = Mathf.Cos(radZ);
		// Forward
		argForward.x = sinY * cosX;
		argForward.y = -sinX;
		argForward.z = cosY * cosX;
		// Right
		argRight.x = sinZ * sinX * sinY + cosZ * cosY;
		argRight.y = sinZ * cosX;
		argRight.z = sinZ * sinX * cosY - cosZ * sinY;
		// Up
		argUp.x = cosZ * sinX * sinY - sinZ * cosY;
		argUp.y = cosZ * cosX;
		argUp.z = cosZ * sinX * cosY + sinZ * sinY;
	}


	// yz
	public static Vector3 FromEulerAngleX (float argAngle, float argMagnitude)
	{
		// Angle 0 gives (0,0,m) and 90 gives (0,m,0); ToEulerAngleX recovers the angle.
		float rad = argAngle * Mathf.Deg2Rad;
		return new Vector3(0, Mathf.Sin(rad) * argMagnitude, Mathf.Cos(rad) * argMagnitude);
	}

	// xz
	public static Vector3 FromEulerAngleY (float argAngle, float argMagnitude)
	{
		// Angle 0 gives (0,0,m) and 90 gives (m,0,0), the inverse of ToEulerAngleY.
		float rad = argAngle * Mathf.Deg2Rad;
		return new Vector3(Mathf.Sin(rad) * argMagnitude, 0, Mathf.Cos(rad) * argMagnitude);
	}

	// xy
	public static Vector3 FromEulerAngleZ (float argAngle, float argMagnitude)
	{
		// Angle 0 gives (0,m,0) and 90 gives (m,0,0), the inverse of ToEulerAngleZ.
		float rad = argAngle * Mathf.Deg2Rad;
		return new Vector3(Mathf.Sin(rad) * argMagnitude, Mathf.Cos(rad) * argMagnitude, 0);
	}

	public static bool IntersectRayPlane (out float argMu, Vector3 argRayOrigin, Vector3 argRayDirection, Vector3 argPlaneNormal, float argPlaneDistance)
	{
		// The plane is the set of points x with normal·x = argPlaneDistance. For normal (0,1,0),
		// distance 2, origin (0,5,0) and direction (0,-1,0): d = -1, originDistance = 5, mu = (2 -
		// 5) / -1 = 3, the point (0,2,0). Rays nearly parallel to the plane are rejected, and a
		// negative mu lies behind the origin.
		float d = Vector3.Dot(argPlaneNormal, argRayDirection);
		if (Mathf.Abs(d) < Mathf.Epsilon)
		{
			argMu = 0F;
			return false;
		}
		float originDistance = Vector3.Dot(argPlaneNormal, argRayOrigin);
		argMu = (argPlaneDistance - originDistance) / d;
		return true;
	}

	public static bool IntersectRaySphere (out float argMu, Vector3 argRayOrigin, Vector3 argRayDirection, Vector3 argSphereOrigin, float argSphereRadius)
	{
		// The quadratic is solved with its leading coefficient taken as 1, so mu is a distance
		// only for a unit-length direction. The smaller root, where the ray enters, is returned; a
		// tangent ray (detSqr of 0) counts as a miss, and an origin inside the sphere yields a
		// negative mu.
		Vector3 rayOriginToSphere = argRayOrigin - argSphereOrigin;
		float dirOntoO = Vector3.Dot(rayOriginToSphere, argRayDirection);
		float det = (Vector3.Dot(rayOriginToSphere, rayOriginToSphere) - (argSphereRadius * argSphereRadius));
		float detSqr = (dirOntoO * dirOntoO) - det;
		if (detSqr > 0)
		{
			argMu = -dirOntoO - Mathf.Sqrt(detSqr);
			return true;
		}
		argMu = 0F;
		return false;
	}

	public static bool IntersectRaySphere (out float argMu1, out float argMu2, Vector3 argRayOrigin, Vector3 argRayDirection, Vector3 argSphereOrigin, float argSphereRadius)
	{
		// Full quadratic |O + mu D - C|² = r² with qA = |D|², so any non-zero direction length
		// works; qC expands |O - C|² - r².
		float qA = argRayDirection.sqrMagnitude;
		if (Mathf.Abs(qA) > Mathf.Epsilon)
		{
			float qB = 2 * Vector3.Dot(argRayDirection, (argRayOrigin - argSphereOrigin));
			float qC = argSphereOrigin.sqrMagnitude;
			qC += argRayOrigin.sqrMagnitude;
			qC -= 2 * Vector3.Dot(argSphereOrigin, argRayOrigin);
			qC -= argSphereRadius * argSphereRadius;
			float det = qB * qB - 4 * qA * qC;
			if (det >= 0)
			{
				float sDet = Mathf.Sqrt(det);
				float hA = 0.5f / qA;
				// hA is positive, so argMu1 is the far root and argMu2 the near one; a tangent ray
				// gives two equal roots and still returns true.
				argMu1 = (-qB + sDet) * hA;
				argMu2 = (-qB - sDet) * hA;
				return true;
			}
		}
		argMu1 = 0;
		argMu2 = 0;
		return false;
	}

	public static bool PointInPolygon (Vector3[] polygon, Vector3 point)
	{
		// Crossing-number test in the XY plane, ignoring z; an empty polygon never enters the loop
		// and is reported outside.
		bool inside = false;
		Vector3 j;
		Vector3 v;
		float a;
		float b;
		int mm1 = polygon.Length - 1;
		for (int i = 0; i < polygon.Length; mm1 = i++) // i = current vert  |  mm1 = last vert
		{
			j = polygon[i];
			v = polygon[mm1];
			// Each edge runs from the previous vertex v to the current vertex j and counts only
			// when it straddles the horizontal line through the point, one end strictly above and
			// the other at or below. The cross-product comparison, flipped with the edge's
			// direction, toggles inside when the crossing lies to the point's right.
			if (point.y < v.y)
			{
				if (j.y <= point.y)
				{
					a = (point.y - j.y) * (v.x - j.x);
					b = (point.x - j.x) * (v.y - j.y);
					if (a > b)
					{
						inside = !inside;
					}
				}
			}
			else if (point.y < j.y)
			{
				a = (point.y - j.y) * (v.x - j.x);
				b = (point.x - j.x) * (v.y - j.y);
				if (a < b)
				{
					inside = !inside;
				}
			}
		}
		return inside;
	}

	public static Vector3 PointOnLine (Vector3 argP1, Vector3 argP2, float argMu)
	{
		// mu 0 gives argP1, 1 gives argP2, and other values extrapolate along the line, matching
		// the mu from the closest-point and intersection methods.
		return new Vector3(argP1.x + (argP2.x - argP1.x) * argMu, argP1.y + (argP2.y - argP1.y) * argMu, argP1.z + (argP2.z - argP1.z) * argMu);
	}

	public static Vector3 ProjectPointOnPlane (Vector3 argPoint, Vector3 argPlaneNormal, float argPlaneDistance)
	{
		if (argPlaneNormal.IsZero())
		{
			return Vector3.zero;
		}
		// Dividing by normal·normal means the normal need not be unit length. For normal (0,1,0),
		// distance 2 and point (1,5,3), the factor is (2 - 5) / -1 = 3, giving (1,2,3).
		float projPointOnANormDist = (argPlaneDistance - Vector3.Dot(argPlaneNormal, argPoint)) / -Vector3.Dot(argPlaneNormal, argPlaneNormal);
		return argPoint - argPlaneNormal * projPointOnANormDist;
	}

	public static Vector3 Reflect (Vector3 argVector, Vector3 argNormal)
	{
		// Assumes a unit normal: (1,-1,0) against (0,1,0) has projection (0,1,0) and reflects to
		// (1,1,0).
		Vector3 projPointOnA = argNormal * -Vector3.Dot(argVector, argNormal);
		return (2f * projPointOnA) + argVector;
	}

	public static Vector3 ReflectWithBounce (Vector3 argVector, Vector3 argNormal, float argBounce)
	{
		Vector3 projPointOnA = argNormal * -Vector3.Dot(argVector, argNormal);
		// argBounce 1 reflects fully, 0 removes the normal part so the vector slides along the
		// surface, and 0.5 turns (1,-1,0) into (1,0.5,0) against normal (0,1,0).
		return ((1 + argBounce) * projPointOnA) + argVector;
	}

	public static float SqrDistance (Vector3 argPointA, Vector3 argPointB)
	{
		// Skipping the square root keeps comparisons cheap; compare the result with a squared
		// threshold.
		float x = argPointB.x - argPointA.x, y = argPointB.y - argPointA.y, z = argPointB.z - argPointA.z;
		return x * x + y * y + z * z;
	}

	public static float SqrDistanceXY (Vector3 argPointA, Vector3 argPointB)
	{
		float x = argPointB.x - argPointA.x, y = argPointB.y - argPointA.y;
		return x * x + y * y;
	}

	public static float SqrDistanceXZ (Vector3 argPointA, Vector3 argPointB)
	{
		float x = argPointB.x - argPointA.x, z = argPointB.z - argPointA.z;
		return x * x + z * z;
	}

	public static float SqrDistanceYZ (Vector3 argPointA, Vector3 argPointB)
	{
		float y = argPointB.y - argPointA.y, z = argPointB.z - argPointA.z;
		return y * y + z * z;
	}

	public static float SqrDistanceLineSegmentPoint (Vector3 argA1, Vector3 argA2, Vector3 argPoint)
	{
		var dir = argA2 - argA1;
		var dotSqr = dir.sqrMagnitude;
		if (dotSqr.IsZero())
		{
			return (argPoint - argA1).sqrMagnitude;
		}
		// Clamping keeps the nearest point on the segment: A1 = (0,0,0), A2 = (2,0,0) and point
		// (3,4,0) give 1.5, clamped to 1, so (2,0,0) and a squared distance of 17.
		var scale = Mathf.Clamp(Vector3.Dot(dir, argPoint - argA1) / dotSqr, 0.0F, 1.0F);
		var onLinePoint = argA1 + (dir * scale);
		return (argPoint - onLinePoint).sqrMagnitude;
	}

	public static bool TestRect (Vector3 argPoint, float argMinX, float argMinY, float argMaxX, float argMaxY)
	{
		// Bounds are inclusive and only x and y are tested; a min above its max never matches.
		return (argPoint.x >= argMinX && argPoint.x <= argMaxX && argPoint.y >= argMinY && argPoint.y <= argMaxY);
	}

	public static Vector3 ToEulerAngles (Vector3 argVector)
	{
		var r = new Vector3();
		// Straight up gives x = 270 and straight down 90, agreeing with EulerAnglesToForward where
		// y = -sin X; yaw stays 0 because it is undefined there.
		if (argVector.x == 0F && argVector.z == 0F)
		{
			r.x = argVector.y > 0 ? 270 : 90;
			return r;
		}
		if (argVector.z != 0)
		{
			// Yaw comes straight from Atan2, in the range -180 to 180 rather than wrapped to
			// 0..360 as in ToEulerAngleY.
			r.y = Mathf.Atan2(argVector.x, argVector.z) * Mathf.Rad2Deg;
		}
		else
		{
			r.y = argVector.x > 0 ? 90 : 270;
		}
		// Pitch is negated so upward vectors give negative angles: (1,1,0) gives yaw 90 and pitch
		// -45, which EulerAnglesToForward maps back to about (0.707, 0.707, 0).
		r.x = -Mathf.Atan2(argVector.y, Mathf.Sqrt(argVector.z * argVector.z + argVector.x * argVector.x)) * Mathf.Rad2Deg;
		return r;
	}

	public static float ToEulerAngleX (Vector3 argVector)
	{
		// Angle of (y, z) measured from +z, wrapped into 0..360; the zero vector gives 0.
		if (argVector.y == 0F && argVector.z == 0F)
		{
			return 0;
		}
		if (argVector.z != 0)
		{
			if (argVector.y >= 0)
			{
				return Mathf.Atan2(argVector.y, argVector.z) * Mathf.Rad2Deg;
			}
			return 360 + Mathf.Atan2(argVector.y, argVector.z) * Mathf.Rad2Deg;
		}
		if (argVector.y > 0)
		{
			return 90;
		}
		return 270;
	}

	public static float ToEulerAngleY (Vector3 argVector)
	{
		// Angle of (x, z) measured from +z, wrapped into 0..360: (-1,0,-1) gives Atan2 = -135,
		// returned as 225.
		if (argVector.x == 0F && argVector.z == 0F)
		{
			return 0;
		}
		if (argVector.z != 0)
		{
			if (argVector.x >= 0)
			{
				return Mathf.Atan2(argVector.x, argVector.z) * Mathf.Rad2Deg;
			}
			return 360 + Mathf.Atan2(argVector.x, argVector.z) * Mathf.Rad2Deg;
		}
		if (argVector.x > 0)
		{
			return 90;
		}
		return 270;
	}

	public static float ToEulerAngleZ (Vector3 argVector)
	{
		// Angle of (x, y) measured from +y, wrapped into 0..360; (0,-1,0) gives 180.
		if (argVector.x == 0F && argVector.y == 0F)
		{
			return 0;
		}
		if (argVector.y != 0)
		{
			if (argVector.x >= 0)
			{
				return Mathf.Atan2(argVector.x, argVector.y) * Mathf.Rad2Deg;
			}
			return 360 + Mathf.Atan2(argVector.x, argVector.y) * Mathf.Rad2Deg;
		}
		if (argVector.x > 0)
		{
			return 90;
		}
		return 270;
	}

	public static void TransformDirection (Vector3[] argVerts, Transform argTransform)
	{
		TransformDirection(argVerts, argTransform, false);
	}

	public static void TransformDirection (Vector3[] argVerts, Transform argTransform, bool argInverse)
	{
		// Overwrites the caller's array with directions rotated by the transform, unaffected by
		// its position and scale; a null array is ignored.
		if (argVerts == null)
		{
			return;
		}
		var vsmm1 = argVerts.Length - 1;
		if (argInverse)
		{
			for (int i = 0; i <= vsmm1; i++)
			{
				argVerts[i] = argTransform.InverseTransformDirection(argVerts[i]);
			}
		}
		else
		{
			for (int i = 0; i <= vsmm1; i++)
			{
				argVerts[i] = argTransform.TransformDirection(argVerts[i]);
			}
		}
	}

	public static Vector3[] TransformedDirection (Vector3[] argVerts, Transform argTransform)
	{
		return TransformedDirection(argVerts, argTransform, false);
	}

	public static Vector3[] TransformedDirection (Vector3[] argVerts, Transform argTransform, bool argInverse)
	{
		// Fills a new array and leaves argVerts unchanged; a null input returns an empty array.
		if (argVerts == null)
		{
			return new Vector3[0];
		}
		var vsmm1 = argVerts.Length - 1;
		var verts = new Vector3[vsmm1 + 1];
		if (argInverse)
		{
			for (int i = 0; i <= vsmm1; i++)
			{
				verts[i] = argTransform.InverseTransformDirection(argVerts[i]);
			}
		}
		else
		{
			for (int i = 0; i <= vsmm1; i++)
			{
				verts[i] = argTransform.TransformDirection(argVerts[i]);
			}
		}
		return verts;
	}

	public static Vector3[] TransformedPoint (Vector3[] argVerts, Transform argTransform)
	{
		return TransformedPoint(argVerts, argTransform, false);
	}

	public static Vector3[] TransformedPoint (Vector3[] argVerts, Transform argTransform, bool argInverse)
	{
		// Unlike the direction variants, points take the transform's position, rotation and scale
		// into account.
		if (argVerts == null)
		{
			return new Vector3[0];
		}
		var vsmm1 = argVerts.Length - 1;
		var verts = new Vector3[vsmm1 + 1];
		if (argInverse)
		{
			for (int i = 0; i <= vsmm1; i++)
			{
				verts[i] = argTransform.InverseTransformPoint(argVerts[i]);
			}
		}
		else
		{
			for (int i = 0; i <= vsmm1; i++)
			{
				verts[i] = argTransform.TransformPoint(argVerts[i]);
			}
		}
		return verts;
	}

	public static void TransformPoint (Vector3[] argVerts, Transform argTransform)
	{
		TransformPoint(argVerts, argTransform, false);
	}

	public static void TransformPoint (Vector3[] argVerts, Transform argTransform, bool argInverse)
	{
		// Overwrites the caller's array in place, so every other holder of that array sees the
		// moved points.
		if (argVerts == null)
		{
			return;
		}
		var vsmm1 = argVerts.Length - 1;
		if (argInverse)
		{
			for (int i = 0; i <= vsmm1; i++)
			{
				argVerts[i] = argTransform.InverseTransformPoint(argVerts[i]);
			}
		}
		else
		{
			for (int i = 0; i <= vsmm1; i++)
			{
				argVerts[i] = argTransform.TransformPoint(argVerts[i]);
			}
		}
	}

	// Adds a value to each vertex
	public static void Translate (Vector3[] argVerts, Vector3 argValue)
	{
		// Changes the caller's array in place; Translated leaves the input untouched.
		if (argVerts == null)
		{
			return;
		}
		var vsmm1 = argVerts.Length - 1;
		for (int i = 0; i <= vsmm1; i++)
		{
			argVerts[i] += argValue;
		}
	}

	/// <summary>
	/// Translated the argVerts and OUTPUT them into a NEW array
	/// </summary>
	public static Vector3[] Translated (Vector3[] argVerts, Vector3 argValue)
	{
		// A null input returns an empty array rather than null.
		if (argVerts == null)
		{
			return new Vector3[0];
		}
		var vsmm1 = argVerts.Length - 1;
		var verts = new Vector3[vsmm1 + 1];
		for (int i = 0; i <= vsmm1; i++)
		{
			verts[i] = argVerts[i] + argValue;
		}
		return verts;
	}
}
