using Xunit;

public class ClashTests : FightTest
{
	// Both fighters strike face to face: the defence boxes clash both, with a gong, and
	// neither takes damage.
	[Fact]
	public void StrikesFaceToFaceClash()
	{
		Fight();
		Place(-10, 1, 10, -1);
		Run("hold T Comma", "wait 1", "release T Comma", "wait 8");
		Assert.Equal(4, P1.health);
		Assert.Equal(4, P2.health);
		Assert.Equal("ClashKnockBack", Anim(P1));
		Assert.True(P1.x < -10 && P2.x > 10);
		Assert.Contains("sound: gongs", Lines);
	}

	// A strike meeting a defence box clashes only when the defender faces the striker; a
	// prepared box (anticipation) clashes whichever way it faces. A clash deals no damage; against
	// a charged strike the uncharged defender is stunned.
	[Theory]
	[InlineData(10, -1, "StandingAttackNormalStrike", 0, 0, 4, "ClashKnockBack")]
	[InlineData(10, -1, "StandingAttackNormalStrike", 0, 0.3f, 4, "AirClashStun")]
	[InlineData(10, 1, "StandingAttackNormalStrike", 0, 0, 3, "KnockedDown")]
	[InlineData(5, 1, "StandingAttackNormalAnticipation", 2, 0, 4, "StandingAttackNormalStrike")]
	public void DefenceGuardsOnlyFacingButPreparedAlways(float x2, int f2, string move, int frame, float charge, int p2Health, string p2Move)
	{
		Fight();
		Place(-10, 1, x2, f2);
		Play(P2, move, frame);
		P1.chargeAttackTime = charge;
		Assert.True(Play(P1, "StandingAttackNormalStrike", 0).SendDamage(1, true));
		Assert.Equal(p2Health, P2.health);
		Assert.Equal(p2Move, Anim(P2));
		Assert.Equal(4, P1.health);
	}

	// A smack-down into the rock clashes with the ground (fighter 2 is far off; the strike's
	// bounce makes the stun an air one); on open ground it strikes on.
	[Theory]
	[InlineData(-92, "AirClashStun")]
	[InlineData(0, "SmackDownNormalStrike")]
	public void SmackDownClashesWithGround(float x1, string move)
	{
		Fight();
		Place(x1, -1, 60, -1);
		Run("hold S T", "wait 3", "release T", "wait 6");
		Assert.Equal(move, Anim(P1));
	}

	// Bowing with the honour boxes facing each other restores honour: one more health to
	// regenerate into; facing away it restores nothing.
	[Theory]
	[InlineData(6, -1, 5)]
	[InlineData(0, 1, 4)]
	public void BowFacingRestoresHonour(float x2, int f2, int health)
	{
		Fight();
		Place(-6, 1, x2, f2);
		Run("press Y Period", "wait 150");
		Assert.Equal(health, P1.maxHealth);
		Assert.Equal(health, P2.health);
		Assert.Equal(health == 5, P1.HasHonour());
	}
}
