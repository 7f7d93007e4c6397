using UnityEngine;
using Xunit;

public class MovementTests : FightTest
{
	// D runs fighter 1 right, facing right; W jumps and the fighter lands back on the ground.
	[Fact]
	public void RunJumpAndLand()
	{
		Fight();
		Run("hold D", "wait 30");
		Assert.True(P1.transform.position.x > -30);
		Assert.Equal("RunForward", Anim(P1));
		Assert.Equal(1, P1.transform.localScale.x);
		Run("release D", "wait 20", "press W", "wait 15");
		Assert.True(P1.transform.position.y > -30);
		Run("wait 60");
		Assert.Equal(-65, P1.transform.position.y);
		Assert.Equal(ActionState.Idle, P1.actionState);
		Assert.Equal("Idle", Anim(P1));
	}

	// Walking left turns fighter 1 round, and the rock's wall stops it.
	[Fact]
	public void WallStopsTheFighter()
	{
		Fight();
		Run("hold A", "wait 60");
		Assert.Equal(-1, P1.transform.localScale.x);
		Assert.Equal(-95, P1.transform.position.x);
	}

	// Fighter 2 lands on the platform, and holding down drops it through to the ground.
	[Fact]
	public void DownDropsThroughPlatform()
	{
		Fight();
		P2.x = 130;
		P2.y = -10;
		Run("wait 40");
		Assert.Equal(-25, P2.transform.position.y);
		Run("hold DownArrow", "wait 40");
		Assert.Equal(-65, P2.transform.position.y);
	}

	// A double tap dashes (keyboard), so do the bumpers (pad); down while running rolls.
	[Theory]
	[InlineData("press D|wait 3|press D|wait 2", "DashForward")]
	[InlineData("pad 1 press RB|wait 1", "DashForward")]
	[InlineData("pad 1 press LB|wait 1", "DashBackward")]
	[InlineData("hold D|wait 10|press S|wait 1", "LandForwardRoll")]
	public void DashAndRoll(string commands, string move)
	{
		Fight();
		HeroController.heroControlSchemes[0] = commands.StartsWith("pad") ? ControlScheme.Gamepad1 : ControlScheme.KeyboardWASD;
		Run(commands.Split('|'));
		Assert.Equal(move, Anim(P1));
		Assert.True(Mathf.Abs(P1.xI) > P1.walkSpeed);
	}

	// Past the arena's edge a fighter bounces back, unless it was hit within the last second.
	[Theory]
	[InlineData(290, false, 4, "BackTumble")]
	[InlineData(-290, false, 4, "BackTumble")]
	[InlineData(290, true, 0, "KnockedDown")]
	public void OutOfBoundsBouncesOrKills(float x, bool justHit, int health, string move)
	{
		Fight();
		if (justHit)
		{
			P1.ReduceHealth(0);
		}
		P1.x = x;
		Run("wait 2");
		Assert.Equal(health, P1.health);
		Assert.Equal(move, Anim(P1));
		Assert.Equal(justHit, Mathf.Abs(P1.x) > 285);
	}
}
