using UnityEngine;
using Xunit;

public class TimeTests : FightTest
{
	// F1 in a stage slows the fight to a tenth (the TimeController); F1 again restores it.
	[Fact]
	public void F1SlowsTheFight()
	{
		Fight();
		Run("press F1", "hold D", "wait 30");
		Assert.Equal(0.1f, Time.timeScale);
		Assert.InRange(P1.x, -57, -52);
		Run("press F1", "wait 30");
		Assert.Equal(1, Time.timeScale);
		Assert.True(P1.x > -5);
	}

	// TimeStutter freezes game time for a span of real time, then restores it.
	[Fact]
	public void TimeStutterFreezesForRealTimeSpan()
	{
		Fight();
		TimeController.TimeStutter(0.5f);
		float time = Time.time;
		Run("wait 25");
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(time, Time.time);
		Run("wait 10");
		Assert.Equal(1, Time.timeScale);
	}

	// TimeScaleTestManager's F1 slows time and the physics step to a tenth, and back.
	[Fact]
	public void TimeScaleTestManagerTogglesSlowMotion()
	{
		new GameObject("Time Scale Test").AddComponent<TimeScaleTestManager>();
		Run("press F1");
		Assert.Equal(0.1f, Time.timeScale);
		Assert.Equal(0.002f, Time.fixedDeltaTime, 5);
		Run("press F1");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(0.02f, Time.fixedDeltaTime, 5);
	}

	// A fighter's local time stutter all but stops it for the span, then it moves again.
	[Fact]
	public void LocalTimeStutterSlowsOneFighter()
	{
		Fight();
		P1.LocalTimeStutter(0.5f);
		Run("hold D LeftArrow", "wait 20");
		Assert.InRange(P1.x, -60.5f, -59.5f);
		Assert.True(P2.x < 30);
		Run("wait 20");
		Assert.Equal(1, P1.GetLocalTimeScale());
		Assert.True(P1.x > -50);
	}
}
