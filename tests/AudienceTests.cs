using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class AudienceTests : GameTest
{
	// The members at x -150, 0 and 150, left to right.
	AudienceMember[] LoadAudience()
	{
		Load("KombatMikeForest");
		return Object.FindObjectsOfType<AudienceMember>().OrderBy(m => m.transform.position.x).ToArray();
	}

	// Player 1's strike at x -60 makes the near members cheer, the nearest most, facing the action and
	// animating; the far member has turned toward the fighters, who both stand on its left.
	[Fact]
	public void StrikeMakesNearMembersCheer()
	{
		AudienceMember[] members = LoadAudience();
		Run("wait 200", "hold LeftArrow", "wait 45", "release LeftArrow", "hold T", "wait 20", "release T", "wait 20");
		Assert.True(HeroController.heroes[1].health < 4);
		Assert.True(members[1].cheerAmount > members[0].cheerAmount && members[0].cheerAmount > 0);
		Assert.Equal(0, members[2].cheerAmount);
		Assert.Equal(new[] { 1f, -1, -1 }, members.Select(m => m.transform.localScale.x));
		Assert.Contains(members[1].GetComponent<SpriteRenderer>().sprite, members[1].spriteFrames.Skip(1));
	}

	// The cheer falls off linearly to nothing at 100 units; a strong cheer throws confetti only after a
	// second of cheering, and the whole crowd applauds at most once every 1.5 s.
	[Fact]
	public void CheerFallsOffAndApplauseWaitsOneAndAHalfSeconds()
	{
		AudienceMember[] members = LoadAudience();
		Engine.Step(120);
		AudienceController.DoSomethingCool(-60);
		Assert.Equal(new[] { 0.6f, 1.2f, 0 }, members.Select(m => (float)System.Math.Round(m.cheerAmount, 4)));
		ParticleEmitter confetti = EffectsController.instance.confettiEmmitter1;
		var applause = new List<float>();
		for (int i = 0; i < 240; i++)
		{
			int before = Lines.Count(l => l == "sound: audienceApplauseSounds");
			AudienceController.DoSomethingCool(-120);
			AudienceController.DoSomethingCool(30);
			if (Lines.Count(l => l == "sound: audienceApplauseSounds") > before)
			{
				applause.Add(Time.time);
			}
			if (Time.time < 2.99f)
			{
				Assert.Equal(0, confetti.particleCount);
			}
			Engine.Step();
		}
		Assert.True(confetti.particleCount > 0);
		Assert.Equal(2, applause.Count);
		Assert.InRange(applause[0], 3, 3.05f);
		Assert.InRange(applause[1] - applause[0], 1.5f, 1.55f);
	}
}
