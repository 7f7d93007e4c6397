using System;
using UnityEngine;
using Xunit;

public class BbMathTests : GameTest
{
	static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True((expected - actual).magnitude < 1e-3f, expected + " != " + actual);
	}

	// Exactly zero is zero, NaN is not zero yet signs as 1, and Mathf.Epsilon itself is neither zero nor signed.
	[Theory]
	[InlineData(0f, true, 0f)]
	[InlineData(float.Epsilon, false, 0f)]
	[InlineData(-float.Epsilon, false, 0f)]
	[InlineData(float.NaN, false, 1f)]
	[InlineData(1e-30f, false, 1f)]
	[InlineData(-2f, false, -1f)]
	public void ZeroAndSign(float value, bool zero, float sign)
	{
		Assert.Equal(zero, value.IsZero());
		Assert.Equal(zero, new Vector3(0, value, 0).IsZero());
		Assert.Equal(sign, bbMath.SignOrZero(value));
		Assert.Equal(new Vector3(sign, 1, -1), bbMath.SignOrZero(new Vector3(value, float.NaN, -3)));
	}

	// Shortest angles lie in (-180, 180], longest ones and Repeat in [0, 360), WrapAngle in [0, 360].
	[Theory]
	[InlineData(190f, -170f, 190f, 190f)]
	[InlineData(-170f, -170f, 190f, 190f)]
	[InlineData(540f, 180f, 180f, 180f)]
	[InlineData(-400f, -40f, 320f, 320f)]
	[InlineData(800f, 80f, 80f, 80f)]
	[InlineData(360f, 0f, 0f, 360f)]
	[InlineData(-360f, 0f, 0f, 0f)]
	[InlineData(720f, 0f, 0f, 360f)]
	public void AnglesWrapIntoTheirRanges(float angle, float shortest, float longest, float wrapped)
	{
		Assert.Equal(shortest, bbMath.ToShortestAngle(angle));
		Assert.Equal(longest, bbMath.ToLongestAngle(angle));
		Assert.Equal(longest, bbMath.Repeat(angle, 360f));
		Assert.Equal(wrapped, bbMath.WrapAngle(angle));
	}

	// Slice drains a value evenly; the last step takes the rest; zero duration gives 0; SliceAngle wraps the rest.
	[Fact]
	public void SlicesDrainOverTheDuration()
	{
		float value = 10, duration = 2;
		Assert.Equal((2.5f, 7.5f, 1.5f), (bbMath.Slice(ref value, ref duration, .5f), value, duration));
		Assert.Equal(2.5f, bbMath.Slice(ref value, ref duration, .5f), 4);
		Assert.Equal(5f, bbMath.Slice(ref value, ref duration, 3f), 4);
		Assert.Equal((0f, 0f), (value, duration));
		float angle = -100, time = 1;
		Assert.Equal((-50f, 310f, .5f), (bbMath.SliceAngle(ref angle, ref time, .5f), angle, time));
		Assert.Equal((0f, 0f, 310f), (bbMath.Slice(ref angle, ref duration, 1f), bbMath.SliceAngle(ref angle, ref duration, 1f), angle));
	}

	// Quantizing to a step (exact halves round to even); a zero step leaves the value.
	[Theory]
	[InlineData(7.3f, 2f, 6f, 8f, 8f)]
	[InlineData(5f, 2f, 4f, 6f, 4f)]
	[InlineData(-3f, 2f, -4f, -2f, -4f)]
	[InlineData(7.3f, 0f, 7.3f, 7.3f, 7.3f)]
	public void QuantizeSnapsToSteps(float value, float step, float floor, float ceil, float round)
	{
		Assert.Equal((floor, ceil, round), (bbMath.QuantizeFloor(value, step), bbMath.QuantizeCeil(value, step), bbMath.QuantizeRound(value, step)));
		Assert.Equal(new Vector3(ceil, ceil, ceil), bbMath.QuantizeCeil(Vector3.one * value, step));
		Assert.Equal((Vector4)(Vector3.one * round), bbMath.QuantizeRound((Vector4)(Vector3.one * value), step));
	}

	// Weights normalize in place or into a copy; a zero sum gives NaN; the weighted roll follows the weights.
	[Fact]
	public void WeightsNormalizeAndChoose()
	{
		float[] weights = { 1, 3 };
		Assert.Equal(4f, bbMath.NormalizeNumberWeights(ref weights));
		Assert.Equal(new[] { .25f, .75f }, weights);
		Assert.Equal(1f, bbMath.NormalizeNumberWeights(ref weights));
		float[] zero = { 0, 0 };
		Assert.Equal((0f, float.NaN), (bbMath.NormalizeNumberWeights(ref zero), zero[0]));
		float[] raw = { 1, 3 };
		Assert.Equal(new[] { .25f, .75f }, bbMath.NormalizedNumberWeights(raw));
		Assert.NotSame(weights, bbMath.NormalizedNumberWeights(weights));
		Assert.Equal(new[] { 2f, 1f, 3f }, bbMath.ModifiedWeights(new[] { 1f, 2f, 3f }, new[] { 2f, .5f }, new[] { 1f, 1f, 1f, 9f }));
		Assert.Equal(new[] { 1f, 3f }, raw);
		Assert.Equal(-1, bbMath.WeightedRandomNumber(new float[0]));
		int[] counts = new int[3];
		for (int i = 0; i < 400; i++)
		{
			counts[bbMath.WeightedRandomNumber(new[] { 1f, 3f, 0f })]++;
		}
		Assert.InRange(counts[0], 60, 140);
		Assert.Equal(0, counts[2]);
	}

	// A NaN time lerps as 0 with a warning; Lerp extrapolates, Lerp01 clamps; angles go the short way; a slerp along one direction blends linearly.
	[Fact]
	public void LerpsGuardNaNAndClampOnlyIn01()
	{
		Assert.Equal(0f, bbMath.Lerp(0, 10, float.NaN));
		Assert.Contains("bbMath::Lerp : NaN time detected, check for zero divisions", Lines);
		Assert.Equal((20f, float.PositiveInfinity), (bbMath.Lerp(0f, 10f, 2f), bbMath.Lerp(0f, 10f, float.PositiveInfinity)));
		Assert.Equal((10f, 0f, 0f), (bbMath.Lerp01(0f, 10f, 2f), bbMath.Lerp01(0f, 10f, -1f), bbMath.Lerp01(0f, 10f, float.NaN)));
		Assert.Equal(Vector3.one, bbMath.Lerp(Vector3.one, Vector3.zero, float.NaN));
		Assert.Equal(360f, bbMath.LerpAngle(350f, 10f, .5f));
		Near(new Vector3(.7071f, .7071f, 0), bbMath.Slerp(Vector3.right, Vector3.up, .5f));
		Near(new Vector3(3, 0, 0), bbMath.Slerp(Vector3.right, new Vector3(5, 0, 0), .5f));
	}

	// Projections onto lines and poly-lines, degenerate lines, and the unclamped last segment.
	[Fact]
	public void ProjectionsOntoLines()
	{
		Vector3 a = Vector3.zero, b = new Vector3(4, 0, 0), p = new Vector3(6, 1, 0);
		Assert.Equal(.5f, bbMath.InverseLerp(new Vector3(5, 3, 0), a, new Vector3(10, 0, 0)));
		Assert.Equal(0f, bbMath.InverseLerp(p, b, b));
		Near(new Vector3(6, 0, 0), bbMath.LinePointIntersection(a, b, p));
		Near(b, bbMath.LinePointIntersectionClamped(a, b, p));
		Assert.Equal((1f, 4f), (bbMath.LinePointIntersectionAlphaClamped(a, b, p), bbMath.LinePointIntersectionDistanceClamped(a, b, p)));
		Near(b, bbMath.LinePointIntersection(b, b, p));
		Vector3[] poly = { a, new Vector3(10, 0, 0), new Vector3(10, 10, 0) };
		Near(new Vector3(10, 20, 0), bbMath.ClosestPointToPolyLine(poly, new Vector3(10, 20, 0)));
		Near(a, bbMath.ClosestPointToPolyLine(poly, new Vector3(-5, 1, 0)));
		Near(new Vector3(-5, 0, 0), bbMath.ClosestPointToPolyLine(new[] { a, b }, new Vector3(-5, 1, 0)));
		Near(Vector3.zero, bbMath.ClosestPointToPolyLine(new[] { p }, b));
	}

	// Decibels (-80 floor), integer wraps (a zero limit throws), nearer first (ties swap), unnormalized weights.
	[Fact]
	public void DecibelsWrapsSortingAndBarycentric()
	{
		Assert.Equal((0f, -80f, -80f), (bbMath.VolumeToDB(1), bbMath.VolumeToDB(0), bbMath.VolumeToDB(-1)));
		Assert.Equal(-6.0206f, bbMath.VolumeToDB(.5f), 3);
		Assert.Equal(.5f, bbMath.DBToVolume(bbMath.VolumeToDB(.5f)), 4);
		Assert.Equal((3, 2, 0, 3), (bbMath.Wrap(-7, 5), bbMath.Wrap(7, 5), bbMath.Wrap(-5, 5), bbMath.Repeat(-7, 5)));
		Assert.Throws<DivideByZeroException>(() => bbMath.Wrap(3, 0));
		Assert.Equal(.0001f, bbMath.DBToVolume(-80), 6);
		Vector3 near = Vector3.right, far = Vector3.left * 3;
		bbMath.SortByDistance(ref far, ref near, Vector3.zero);
		Assert.Equal((Vector3.right, Vector3.left * 3), (far, near));
		Vector3 tieA = Vector3.up, tieB = Vector3.down;
		bbMath.SortByDistance(ref tieA, ref tieB, Vector3.zero);
		Assert.Equal((Vector3.down, Vector3.up), (tieA, tieB));
		Assert.Equal(23f, bbMath.GetPointFromBary(10, 20, 30, new Vector3(.2f, .3f, .5f)), 4);
		Assert.Equal(60f, bbMath.GetPointFromBary(10, 20, 30, Vector3.one));
	}
}
