/*
 * Checks that TestSweepTest logs once per frame while its box overlaps another one. At x 10, two
 * 4-wide boxes are 6 apart. At (3,1) they overlap by one unit, so two steps give two log lines.
 */
using UnityEngine;
using Xunit;

public class DebugComponentTests : GameTest
{
	// TestSweepTest logs "Hit Something" each frame its collider overlaps the other one.
	[Fact]
	public void SweepTestLogsWhileTheCollidersMeet()
	{
		BoxCollider other = new GameObject("Other").AddComponent<BoxCollider>();
		other.size = new Vector3(4, 4, 4);
		GameObject sweeper = new GameObject("Sweeper");
		sweeper.transform.position = new Vector3(10, 0, 0);
		sweeper.AddComponent<BoxCollider>().size = new Vector3(4, 4, 4);
		sweeper.AddComponent<TestSweepTest>().otherCollider = other;
		Engine.Step(2);
		Assert.DoesNotContain(Lines, line => line.StartsWith("Hit Something"));
		sweeper.transform.position = new Vector3(3, 1, 0);
		Engine.Step(2);
		Assert.Equal(2, Lines.FindAll(line => line.StartsWith("Hit Something")).Count);
	}
}
