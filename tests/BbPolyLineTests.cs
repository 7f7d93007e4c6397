/*
 * Checks bbPolyLineUtility's splines, path walking and function sampling by comparing each result
 * with hand-worked numbers. The Bezier checks also compare the warnings gathered in Lines. The
 * float, Vector2, Vector3 and Vector4 overloads are fed the same knots, so one table of expected
 * values covers all of them.
 */
using UnityEngine;
using Xunit;

public class BbPolyLineTests : GameTest
{
	static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True((expected - actual).magnitude < 1e-3f, expected + " != " + actual);
	}

	// Catmull-Rom splines (every overload) pass through the knots, closed ones back to the first; too few give none.
	[Theory]
	[InlineData(new float[] { 0, 10 }, 2, false, new float[] { 0, 5, 10 })]
	[InlineData(new float[] { 0, 10, 20 }, 1, true, new float[] { 0, 10, 20, 0 })]
	[InlineData(new float[] { 0, 10, 40 }, 2, false, new float[] { 0, 3.125f, 10, 25.625f, 40 })]
	[InlineData(new float[] { 5 }, 4, false, new float[0])]
	[InlineData(new float[0], 4, true, new float[0])]
	public void CatmullRomSplinesPassThroughTheirKnots(float[] knots, int steps, bool closed, float[] expected)
	{
		// This is an exact comparison, so the expected values must come out exactly. Open splines
		// give (knots - 1) * steps + 1 points, and closed ones give knots * steps + 1. The end
		// knots act as their own outer neighbours: between 0 and 10, with 40 beyond, the midpoint
		// is (0 + 9*0 + 9*10 - 40) / 16 = 3.125.
		Assert.Equal(expected, bbPolyLineUtility.CatmullRomSpline(knots, steps, closed));
		// Every component is either a constant or a linear map of the knot, so each component
		// traces the float spline or stays fixed.
		Vector2[] spline2 = bbPolyLineUtility.CatmullRomSpline(System.Array.ConvertAll(knots, k => new Vector2(k, -k)), steps, closed);
		Vector3[] spline3 = bbPolyLineUtility.CatmullRomSpline(System.Array.ConvertAll(knots, k => new Vector3(k, 1, -k)), steps, closed);
		Vector4[] spline4 = bbPolyLineUtility.CatmullRomSpline(System.Array.ConvertAll(knots, k => new Vector4(1, k, 2, -k)), steps, closed);
		Assert.Equal(System.Array.ConvertAll(expected, e => new Vector2(e, -e)), spline2);
		Assert.Equal(System.Array.ConvertAll(expected, e => new Vector3(e, 1, -e)), spline3);
		Assert.Equal(System.Array.ConvertAll(expected, e => new Vector4(1, e, 2, -e)), spline4);
	}

	// Four knots make one Bezier curve of stepCount + 1 points, first knot to last; a bad segment only warns.
	[Fact]
	public void BezierSplineRunsFromFirstToLastKnot()
	{
		Vector3[] knots = { Vector3.zero, new Vector3(0, 4, 0), new Vector3(4, 4, 0), new Vector3(4, 0, 0) };
		Vector3[] spline = bbPolyLineUtility.BezierSpline(knots, 4, false);
		Assert.Empty(Lines);
		Assert.Equal(5, spline.Length);
		Near(knots[0], spline[0]);
		// At t = 0.5 a cubic Bezier gives (P0 + 3 P1 + 3 P2 + P3) / 8, which is (0 + 0 + 12 + 4, 0
		// + 12 + 12 + 0) / 8 = (2, 3).
		Near(new Vector3(2, 3, 0), spline[2]);
		Near(knots[3], spline[4]);
		spline = new Vector3[5];
		// Three bad calls follow: 3 knots is not a multiple of 4, segment 1 does not exist among 4
		// knots, and start index 5 is past a 5-long array. Each one logs and writes nothing, so
		// the array stays all zeros.
		bbPolyLineUtility.BezierSplineSegment(spline, 0, 0, new Vector3[3], 4, false);
		bbPolyLineUtility.BezierSplineSegment(spline, 0, 1, knots, 4, false);
		bbPolyLineUtility.BezierSplineSegment(spline, 5, 0, knots, 4, false);
		Assert.Equal(new Vector3[5], spline);
		Assert.Equal(new[] { "Bezier knot count must be divisible by 4, got 3 (knots.Length)", "Segment out of range, max 1 got 1 (knots.Length)", "StartIndex out of range, max 5 got 5 (spline.Length)" }, Lines);
	}

	// A walk passes waypoints and stops partway, facing on; a negative distance walks forward; none faces forward.
	[Fact]
	public void MoveOnPathWalksTheWaypoints()
	{
		Vector3[] path = { new Vector3(10, 0, 0), new Vector3(10, 10, 0), new Vector3(0, 10, 0) };
		// The return value counts the waypoints passed. From the origin it is 10 to (10,0,0), then
		// the remaining 5 go up to (10,5,0).
		Assert.Equal(1, bbPolyLineUtility.MoveOnPath(out Vector3 position, out Vector3 direction, path, 0, Vector3.zero, 15));
		Near(new Vector3(10, 5, 0), position);
		Near(Vector3.up, direction);
		// A distance of -12 walks 12 forward: 5 up to (10,10,0), then 7 left to (3,10,0), passing
		// one waypoint.
		Assert.Equal(1, bbPolyLineUtility.MoveOnPath(out position, out direction, path, 1, new Vector3(10, 5, 0), -12));
		Near(new Vector3(3, 10, 0), position);
		Near(Vector3.left, direction);
		// With a distance of 0 the walker passes nothing and stays at the start, facing
		// Vector3.forward.
		Assert.Equal(0, bbPolyLineUtility.MoveOnPath(out position, out direction, path, 0, Vector3.one, 0));
		Assert.Equal((Vector3.one, Vector3.forward), (position, direction));
	}

	// Knots sampled as y of x: none without knots, in any order, first value before them, wrapping after them.
	[Fact]
	public void FunctionSampleReadsTheKnots()
	{
		Vector2[] knots = { new Vector2(2, 20), new Vector2(0, 0), new Vector2(1, 10) };
		// The value is only asserted after the empty case. There it is reset to 0.
		Assert.False(bbPolyLineUtility.CatmullRomFunctionSample(out float value, null, 1));
		Assert.False(bbPolyLineUtility.CatmullRomFunctionSample(out value, new Vector2[0], 1));
		Assert.Equal(0f, value);
		Assert.True(bbPolyLineUtility.CatmullRomFunctionSample(out value, new[] { new Vector2(3, 7) }, 99) && value == 7);
		float[] times = { -1, 0, 1, 2, 3, 4 };
		// The knots are read sorted by x, so they match at x 0, 1 and 2. After the last knot, x
		// wraps over the knots' span of 2: x 3 reads like x 1 and x 4 like x 0.
		float[] expected = { 0, 0, 10, 20, 10, 0 };
		for (int i = 0; i < times.Length; i++)
		{
			Assert.True(bbPolyLineUtility.CatmullRomFunctionSample(out value, knots, times[i]));
			Assert.Equal(expected[i], value, 4);
		}
	}
}
