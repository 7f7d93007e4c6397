using System.Linq;
using UnityEngine;
using Xunit;

public class HealthTests : FightTest
{
	// A strike turns one health into temporary health, stutters local time, sprays blood and a
	// slash and knocks the fighter down; unhealed, the temporary health drains and its orb pops.
	[Fact]
	public void HitTurnsHealthIntoDrainingTemporaryHealth()
	{
		Fight();
		Place(40, 1, 60, -1);
		Run("press T", "wait 8");
		Assert.Equal(3, P2.health);
		Assert.Equal(1, P2.tempHealth);
		Assert.Equal("KnockedDown", Anim(P2));
		Assert.True(P2.GetLocalTimeScale() < 1);
		Assert.NotNull(Find<HitSlashEffect>());
		Assert.Equal(8, Object.FindObjectsOfType<HealthSpirit>().Length);
		Run("wait 200");
		Assert.Equal(3, P2.health);
		Assert.Equal(0, P2.tempHealth);
		Assert.Equal(7, Object.FindObjectsOfType<HealthSpirit>().Length);
		Assert.Equal("Idle", Anim(P2));
	}

	// Temporary health regenerates into health when the fighter is no longer losing it.
	[Fact]
	public void TemporaryHealthRegenerates()
	{
		Fight();
		P2.Damage(new DamageObject(P1, 2, DamageType.Normal, 100, 50, 0, Vector3.zero, P2.transform.position));
		P2.SetLosingHealth(false);
		Run("wait 20");
		Assert.Equal(2, P2.health);
		Run("wait 80");
		Assert.Equal(3, P2.health);
		Run("wait 60");
		Assert.Equal(4, P2.health);
		Assert.Equal(0, P2.tempHealth);
	}

	// A killing blow from above splits the fighter, one from below beheads it, any other knocks
	// it down; the death drops its grave, its temporary health pops, and the survivor wins the round.
	[Theory]
	[InlineData(40, -200, "SplitVertically", false)]
	[InlineData(40, 200, "DecapitatedKnockedDown", true)]
	[InlineData(200, 40, "KnockedDown", false)]
	public void KillingBlowSplitsOrBeheads(float xI, float yI, string move, bool head)
	{
		Fight();
		P2.health = 1;
		P2.Damage(new DamageObject(P1, 1, DamageType.Normal, xI, yI, 0, Vector3.zero, P2.transform.position));
		Assert.Equal(0, P2.health);
		Assert.Equal(move, Anim(P2));
		Assert.Equal(head, Object.FindObjectsOfType<Rigidbody>().Any(r => r.name.StartsWith("Decapitated Head")));
		Assert.Equal(2, HeroController.PlayerGravesRemaining(1));
		Assert.Contains(Object.FindObjectsOfType<GraveStone>(), g => g.name == "Grave 2-1");
		Run("wait 200");
		Assert.Equal(0, P2.tempHealth);
		Assert.Equal(1, GameController.GetPlayerScore(0));
	}

	// A knocked-down fighter can't dash away; after timeBeforeRecovery a double
	// tap recovers it instead. Hit again in the air, it waits timeBeforeRecovery from that hit.
	[Fact]
	public void KnockedDownFighterRecoversInsteadOfDashing()
	{
		Fight();
		P2.Damage(new DamageObject(P1, 1, DamageType.Normal, 0, 400, 0, Vector3.zero, P2.transform.position));
		Run("wait 12", "press RightArrow", "wait 2", "press RightArrow");
		Assert.Equal("KnockedDown", Anim(P2));
		Run("wait 50", "press RightArrow", "wait 2", "press RightArrow");
		Assert.Equal("KnockedDown", Anim(P2));
		Assert.Contains("Recover! ", Lines);
		Run("wait 20");
		P2.Damage(new DamageObject(P1, 1, DamageType.Normal, 0, 400, 0, Vector3.zero, P2.transform.position));
		Run("wait 40", "press RightArrow", "wait 2", "press RightArrow");
		Assert.Single(Lines, "Recover! ");
	}

	// A beheaded body lands, the death gong sounds and blood flows from it.
	[Fact]
	public void BeheadedBodyLandsAndSpurtsBlood()
	{
		Fight();
		Punchy body = P2;
		body.health = 1;
		body.Damage(new DamageObject(P1, 1, DamageType.Normal, 40, 200, 0, Vector3.zero, body.transform.position));
		Run("wait 150");
		Assert.Equal("LandKnockedDecapitated", Anim(body));
		Assert.Contains("sound: deathGongSounds", Lines);
		Assert.Equal(LayerMask.NameToLayer("MiddleGround"), body.gameObject.layer);
		Run("wait 75");
		Assert.Contains(Object.FindObjectsOfType<Puff>(), puff => puff.name.Contains("Blood"));
	}

	// A fighter knocked into the air recovers with jump, but only after timeBeforeRecovery.
	[Theory]
	[InlineData(40, false)]
	[InlineData(70, true)]
	public void StunnedFighterRecoversWithJump(int frames, bool recovers)
	{
		Fight();
		P2.Damage(new DamageObject(P1, 1, DamageType.Normal, 0, 400, 0, Vector3.zero, P2.transform.position));
		Run("wait " + frames);
		float yI = P2.yI;
		Run("hold UpArrow", "wait 2");
		Assert.Equal(recovers, P2.yI > yI + 100);
	}
}
