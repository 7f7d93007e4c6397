using Xunit;

public class AttackTests : FightTest
{
	// Fighter 1 runs up to fighter 2 and taps attack: anticipation, strike, one hit.
	[Fact]
	public void TapAttackStrikesOtherFighter()
	{
		Fight();
		Run("hold D", "wait 48", "release D", "hold T", "wait 1");
		Assert.Equal("StandingAttackNormalAnticipation", Anim(P1));
		Run("release T", "wait 8");
		Assert.Equal("StandingAttackNormalStrike", Anim(P1));
		Assert.Equal(3, P2.health);
		Assert.Equal("KnockedDown", Anim(P2));
	}

	// The strike that GetStrikeAnimationName picks for the direction held, the charge (frames
	// attack is held) and whether the fighter is in the air, dashing, rolling or in a down strike.
	[Theory]
	[InlineData("", 3, "StandingAttackNormalStrike")]
	[InlineData("", 30, "Spin_Attack")]
	[InlineData("D", 3, "StandingAttackForwardStrike")]
	[InlineData("D", 30, "Standing_DownStrike_Sword")]
	[InlineData("W", 3, "UppercutNormalStrike")]
	[InlineData("S", 3, "SmackDownNormalStrike")]
	[InlineData("press W|wait 5", 3, "AirAttackForwardStrike")]
	[InlineData("press W|wait 5|hold D", 3, "StandingAttackForwardStrike")]
	[InlineData("press W|wait 5|hold D", 30, "Dash_Forward_Sword")]
	[InlineData("press D|wait 3|press D", 3, "Dash_Forward_Sword")]
	[InlineData("hold D|wait 10|press S", 3, "Dash_Forward_Sword")]
	[InlineData("hold D|hold T|wait 30|release T|wait 12", 3, "Standing_Somersault_Forward_Attack")]
	public void StrikeForDirectionAndCharge(string before, int chargeFrames, string strike)
	{
		Fight();
		Run(before.Length == 1 ? new[] { "hold " + before } : before.Split('|', System.StringSplitOptions.RemoveEmptyEntries));
		Run("hold T", "wait " + chargeFrames, "release T", "wait 6");
		Assert.Equal(strike, Anim(P1));
	}

	// A damage frame hits a hurt box once per activation, whatever the later calls; only the
	// call at the start of the frame counts without continuous damage.
	[Fact]
	public void DamageFrameHitsOncePerActivation()
	{
		Fight();
		Place(40, 1, 50, -1);
		DamageFrame strike = Play(P1, "StandingAttackNormalStrike", 0);
		Assert.True(strike.SendDamage(1, true));
		Assert.True(strike.SendDamage(1, false));
		Assert.Equal(3, P2.health);
		strike.continuousDamage = false;
		strike.Activate();
		Assert.False(strike.SendDamage(1, false));
		Assert.True(strike.SendDamage(1, true));
		Assert.Equal(2, P2.health);
	}

	// The gun button plays the gun move for the direction held, whose frame flashes the screen,
	// throws dust and turns one health into temporary health, never the last one.
	[Theory]
	[InlineData("", 4, "StandingFireGunStraight", 3)]
	[InlineData("S", 4, "StandingFireGunDown", 3)]
	[InlineData("W", 4, "StandingFireGunUp", 3)]
	[InlineData("", 1, "StandingFireGunStraight", 1)]
	public void GunThrowsDust(string key, int health, string move, int healthAfter)
	{
		Fight();
		P1.health = health;
		Run(key.Length > 0 ? "hold " + key : "wait 1", "wait 1", "press U", "wait 6");
		Assert.Equal(move, Anim(P1));
		Assert.Equal(healthAfter, P1.health);
		Assert.Equal(health - healthAfter, P1.tempHealth);
		Assert.Contains(UnityEngine.Object.FindObjectsOfType<Puff>(), p => p.name.StartsWith("Dust Attack"));
		Assert.True(Find<AmplifyColorEffect>().enabled);
	}
}
