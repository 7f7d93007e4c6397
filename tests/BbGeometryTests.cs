/*
 * Checks bbGeometryUtility's vector helpers, closest points of lines and rays, ray hits on planes
 * and spheres, polygon, barycentric and projection helpers, and per-axis direction angles. The
 * inputs are small and worked by hand, and results are compared exactly, to three decimals, or
 * through Near.
 */
using UnityEngine;
using Xunit;

public class BbGeometryTests : GameTest
{
	/// <summary>
	/// A failure prints both vectors with one decimal, so a failing pair can look equal in the
	/// message.
	/// </summary>
	static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True((expected - actual).magnitude < 1e-3f, expected + " != " + actual);
	}

	// Magnitudes keep the direction and leave a zero vector alone; the longest axis wins, x on ties; NaN signs as 1.
	[Fact]
	public void MagnitudesAxesSignsAndZeroVectors()
	{
		Vector3 v = new Vector3(3, -4, 0);
		// (3, -4, 0) has length 5, so both calls reach length 10.
		Near(new Vector3(6, -8, 0), bbGeometryUtility.AtMagnitude(v, 10));
		Near(new Vector3(6, -8, 0), bbGeometryUtility.AddedMagnitude(v, 5));
		Assert.Equal(Vector3.zero, bbGeometryUtility.AtMagnitude(Vector3.zero, 10));
		Assert.Equal(new Vector3(0, -1, 0), bbGeometryUtility.AxisNormalized(new Vector3(0, -2, 1)));
		Assert.Equal(new Vector3(0, 0, -1), bbGeometryUtility.AxisNormalized(new Vector3(0, 0, -3)));
		Assert.Equal(Vector3.right, bbGeometryUtility.AxisNormalized(new Vector3(1, 1, -1)));
		Assert.Equal(Vector3.zero, bbGeometryUtility.AxisNormalized(new Vector3(float.Epsilon, 0, 0)));
		Assert.Equal(new Vector3(3, 4, 0), bbGeometryUtility.Abs(v));
		Assert.Equal(new Vector4(1, -1, 0, 1), bbGeometryUtility.Sign(new Vector4(3, -4, 0, float.NaN)));
	}

	// Closest points of two lines (and the same as rays); parallel lines and zero directions fail with 0.
	[Theory]
	[InlineData(0f, 0f, 2f, 0f, 1f, -1f, 1f, 1f, true, .5f, .5f)]
	[InlineData(0f, 0f, 1f, 0f, 3f, 1f, 3f, 2f, true, 3f, -1f)]
	[InlineData(0f, 0f, 1f, 0f, 0f, 1f, 2f, 1f, false, 0f, 0f)]
	[InlineData(0f, 0f, 0f, 0f, 0f, 1f, 2f, 1f, false, 0f, 0f)]
	public void ClosestPointsOfLinesAndRays(float ax1, float ay1, float ax2, float ay2, float bx1, float by1, float bx2, float by2, bool found, float muA, float muB)
	{
		// Row one: A runs along y = 0 and B along x = 1, and they cross at (1, 0), halfway along
		// each. Row two meets at (3, 0), which gives 3 and -1, so the parameters are not clamped
		// to the segments. Parallel or zero-length lines expect false and zeros.
		Vector3 a1 = new Vector3(ax1, ay1), a2 = new Vector3(ax2, ay2), b1 = new Vector3(bx1, by1), b2 = new Vector3(bx2, by2);
		Assert.Equal(found, bbGeometryUtility.ClosestPointsLineLine(out float lineA, out float lineB, a1, a2, b1, b2));
		Assert.Equal((muA, muB), (lineA, lineB));
		Assert.Equal(found, bbGeometryUtility.ClosestPointsRayRay(out float rayA, out float rayB, a1, a2 - a1, b1, b2 - b1));
		Assert.Equal((muA, muB), (rayA, rayB));
	}

	// Rays meeting planes and spheres: parallel, miss, tangent (only the two-root form hits), zero direction.
	[Fact]
	public void RaysMeetPlanesAndSpheres()
	{
		Assert.False(bbGeometryUtility.IntersectRayPlane(out float mu, Vector3.up, Vector3.right, Vector3.up, 0));
		Assert.True(bbGeometryUtility.IntersectRayPlane(out mu, new Vector3(0, 5, 0), Vector3.down, Vector3.up, 0));
		Assert.Equal(5f, mu);
		Vector3 left = new Vector3(-10, 0, 0);
		// The radius-2 sphere is entered 8 units along the ray and left at 12. The one-output form
		// gives 8; the two-output form gives 12 first, then 8.
		Assert.True(bbGeometryUtility.IntersectRaySphere(out mu, left, Vector3.right, Vector3.zero, 2));
		Assert.True(bbGeometryUtility.IntersectRaySphere(out float far, out float near, left, Vector3.right, Vector3.zero, 2));
		Assert.Equal((8f, 12f, 8f), (mu, far, near));
		// A ray grazing the sphere at height 2 is a miss only for the one-output form.
		Vector3 tangent = new Vector3(-10, 2, 0);
		Assert.False(bbGeometryUtility.IntersectRaySphere(out mu, tangent, Vector3.right, Vector3.zero, 2));
		Assert.True(bbGeometryUtility.IntersectRaySphere(out far, out near, tangent, Vector3.right, Vector3.zero, 2));
		Assert.Equal((10f, 10f), (far, near));
		// Failed calls are expected to reset every output to 0, overwriting the earlier hits.
		Assert.False(bbGeometryUtility.IntersectRaySphere(out mu, new Vector3(-10, 5, 0), Vector3.right, Vector3.zero, 2));
		Assert.False(bbGeometryUtility.IntersectRaySphere(out far, out near, left, Vector3.zero, Vector3.zero, 2));
		Assert.Equal((0f, 0f, 0f), (mu, far, near));
	}

	// Concave polygons, barycentric round trip, plane projection (zero normal gives zero), bounce, segment distance (also to a segment that is one point).
	[Fact]
	public void PolygonsProjectionsAndDistances()
	{
		// An L shape; (3, 3) lies in its notch, inside the bounding box yet outside the polygon.
		Vector3[] l = { new Vector3(0, 0), new Vector3(4, 0), new Vector3(4, 1), new Vector3(1, 1), new Vector3(1, 4), new Vector3(0, 4) };
		Vector3[] points = { new Vector3(.5f, 3), new Vector3(3, .5f), new Vector3(3, 3), new Vector3(-1, .5f) };
		Assert.Equal(new[] { true, true, false, false }, System.Array.ConvertAll(points, q => bbGeometryUtility.PointInPolygon(l, q)));
		Vector3 a = Vector3.zero, b = new Vector3(4, 0), c = new Vector3(0, 4), p = new Vector3(1, 2);
		// (1, 2) = 0.25 a + 0.25 b + 0.5 c, since 0.25 (4, 0) + 0.5 (0, 4) = (1, 2).
		Vector3 bary = bbGeometryUtility.BarycentricFromPoint(p, a, b, c);
		Near(new Vector3(.25f, .25f, .5f), bary);
		Near(p, bbGeometryUtility.BarycentricToPoint(bary, a, b, c));
		Assert.Equal(Vector3.zero, bbGeometryUtility.ProjectPointOnPlane(new Vector3(1, 5, 2), Vector3.zero, 2));
		Near(new Vector3(1, 2, 2), bbGeometryUtility.ProjectPointOnPlane(new Vector3(1, 5, 2), Vector3.up, 2));
		Near(new Vector3(1, .5f, 0), bbGeometryUtility.ReflectWithBounce(new Vector3(1, -1, 0), Vector3.up, .5f));
		// (6, 1) lies past b, so the nearest point is b: 2² + 1² = 5. (2, 3) lies over the
		// segment: 3² = 9.
		Assert.Equal((5f, 9f), (bbGeometryUtility.SqrDistanceLineSegmentPoint(a, b, new Vector3(6, 1)), bbGeometryUtility.SqrDistanceLineSegmentPoint(a, b, new Vector3(2, 3))));
		Assert.Equal(5f, bbGeometryUtility.SqrDistanceLineSegmentPoint(b, b, new Vector3(6, 1)));
	}

	// A direction's angle about each axis lies in [0, 360): straight back is 180.
	[Theory]
	[InlineData(0f, 0f, 0f, 0f, 0f, 0f)]
	[InlineData(1f, 1f, 1f, 45f, 45f, 45f)]
	[InlineData(-1f, -1f, 1f, 315f, 315f, 225f)]
	[InlineData(1f, 0f, 0f, 0f, 90f, 90f)]
	[InlineData(-1f, -1f, 0f, 270f, 270f, 225f)]
	[InlineData(0f, 0f, -1f, 180f, 180f, 0f)]
	[InlineData(0f, -1f, 0f, 270f, 0f, 180f)]
	public void EulerAnglesOfADirectionStayInOneTurn(float x, float y, float z, float angleX, float angleY, float angleZ)
	{
		// Negative angles are shifted into one turn: (-1, -1, 1) gives 315, not -45.
		Vector3 v = new Vector3(x, y, z);
		Assert.Equal(angleX, bbGeometryUtility.ToEulerAngleX(v), 3);
		Assert.Equal(angleY, bbGeometryUtility.ToEulerAngleY(v), 3);
		Assert.Equal(angleZ, bbGeometryUtility.ToEulerAngleZ(v), 3);
	}
}
