using UnityEngine;
using Xunit;

// The firing vectors take gravity signed (down is negative); the Max variant and the ranges take its size.
public class BbPhysicsTests : GameTest
{
	static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True((expected - actual).magnitude < 1e-3f, expected + " != " + actual);
	}

	// The height of the shot where it passes the target, checking it heads that way.
	static float HeightAtTarget(Vector3 direction, float speed, float gravity, Vector3 target)
	{
		Vector3 flat = new Vector3(direction.x, 0, direction.z);
		Near(new Vector3(target.x, 0, target.z).normalized, flat.normalized);
		float time = new Vector3(target.x, 0, target.z).magnitude / (flat.magnitude * speed);
		return direction.y * speed * time + gravity * time * time / 2;
	}

	// Drag removes a share of the velocity, clamped to 0..1.
	[Fact]
	public void DragRemovesAClampedShareOfVelocity()
	{
		Rigidbody body = new GameObject("Body").AddComponent<Rigidbody>();
		body.velocity = new Vector3(10, -20, 0);
		bbPhysicsUtility.Drag(body, .1f);
		Near(new Vector3(9, -18, 0), body.velocity);
		bbPhysicsUtility.Drag(body, 2);
		Assert.Equal(Vector3.zero, body.velocity);
	}

	// A reachable target gets a low and a high arc of unit length that both pass through it.
	[Theory]
	[InlineData(10f, 0f, 0f, 10f)]
	[InlineData(6f, 2f, 8f, 12f)]
	[InlineData(-5f, -3f, 0f, 8f)]
	public void FiringVectorsHitAReachableTarget(float x, float y, float z, float speed)
	{
		Vector3 target = new Vector3(x, y, z);
		Assert.Equal(bbTrajectoryResult.Hit, bbPhysicsUtility.ProjectileFiringVectorLow(out Vector3 low, target, speed, -9.81f));
		Assert.Equal(bbTrajectoryResult.Hit, bbPhysicsUtility.ProjectileFiringVectorHigh(out Vector3 high, target, speed, -9.81f));
		Assert.Equal(bbTrajectoryResult.Hit, bbPhysicsUtility.ProjectileFiringVectors(out Vector3 bothLow, out Vector3 bothHigh, target, speed, -9.81f));
		Assert.Equal(y, HeightAtTarget(low, speed, -9.81f, target), 2);
		Assert.Equal(y, HeightAtTarget(high, speed, -9.81f, target), 2);
		Assert.True(high.y > low.y);
		Assert.Equal(1f, low.magnitude, 4);
		Assert.Equal(1f, high.magnitude, 4);
		Near(low, bothLow);
		Near(high, bothHigh);
	}

	// Straight above gives TooClose and forward; out of reach gives TooFar and the 45 degree fallback.
	[Theory]
	[InlineData(0f, 5f, bbTrajectoryResult.TooClose, 0f, 0f, 1f)]
	[InlineData(100f, 0f, bbTrajectoryResult.TooFar, .7071f, .7071f, 0f)]
	public void FiringVectorsReportTooCloseAndTooFar(float x, float y, bbTrajectoryResult result, float dx, float dy, float dz)
	{
		Vector3 target = new Vector3(x, y, 0), expected = new Vector3(dx, dy, dz);
		Assert.Equal(result, bbPhysicsUtility.ProjectileFiringVectorLow(out Vector3 low, target, 10, -9.81f));
		Assert.Equal(result, bbPhysicsUtility.ProjectileFiringVectorHigh(out Vector3 high, target, 10, -9.81f));
		Assert.Equal(result, bbPhysicsUtility.ProjectileFiringVectors(out Vector3 bothLow, out Vector3 bothHigh, target, 10, -9.81f));
		Assert.Equal(x != 0, bbPhysicsUtility.ProjectileFiringVectorMax(out Vector3 max, target, 10, 9.81f));
		foreach (Vector3 direction in new[] { low, high, bothLow, bothHigh })
		{
			Near(expected, direction);
		}
		Near(x != 0 ? new Vector3(1, 1, 0).normalized : Vector3.forward, max);
	}

	// The farthest elevation (45 degrees on the level, steeper uphill) gives ProjectileRangeMax; out of reach is NaN.
	[Fact]
	public void RangesAndTheFarthestElevationAgree()
	{
		Assert.True(bbPhysicsUtility.ProjectileFiringVectorMax(out Vector3 level, new Vector3(0, 0, -30), 10, 9.81f));
		Near(new Vector3(0, 1, -1).normalized, level);
		Assert.Equal(100 / 9.81f, bbPhysicsUtility.ProjectileRangeMax(0, 10, 9.81f), 3);
		Assert.Equal(100 / 9.81f, bbPhysicsUtility.ProjectileRange(Mathf.PI / 4, 0, 10, 9.81f), 3);
		Assert.True(bbPhysicsUtility.ProjectileFiringVectorMax(out Vector3 raised, new Vector3(10, 2, 0), 12, 9.81f));
		Assert.Equal(1f, raised.magnitude, 4);
		float elevation = (float)System.Math.Asin(raised.y), best = bbPhysicsUtility.ProjectileRangeMax(2, 12, 9.81f);
		Assert.True(elevation > Mathf.PI / 4);
		Assert.Equal(best, bbPhysicsUtility.ProjectileRange(elevation, 2, 12, 9.81f), 3);
		Assert.True(bbPhysicsUtility.ProjectileRange(elevation - .05f, 2, 12, 9.81f) < best);
		Assert.True(bbPhysicsUtility.ProjectileRange(elevation + .05f, 2, 12, 9.81f) < best);
		Assert.True(float.IsNaN(bbPhysicsUtility.ProjectileRange(Mathf.PI / 4, 100, 10, 9.81f)));
	}
}
