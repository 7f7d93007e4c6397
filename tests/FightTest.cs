// Base of the fight tests: a stage loaded through the host's builder with its two test players,
// fighter 1 on WASD (attack T, bow Y, gun U) and fighter 2 on the arrows (attack Comma, bow Period).
using UnityEngine;

public abstract class FightTest : GameTest
{
	protected static Punchy P1
	{
		get { return (Punchy)HeroController.heroes[0]; }
	}

	protected static Punchy P2
	{
		get { return (Punchy)HeroController.heroes[1]; }
	}

	/// <summary>Loads a stage and waits out the round-start fanfare.</summary>
	protected void Fight()
	{
		Load("KombatMikeForest");
		Run("wait 200");
	}

	/// <summary>Stands the fighters at x1 and x2 facing f1 and f2 (1 right, -1 left).</summary>
	protected void Place(float x1, int f1, float x2, int f2)
	{
		P1.x = x1;
		P1.Face(f1);
		P2.x = x2;
		P2.Face(f2);
		Run("wait 1");
	}

	/// <summary>Plays a move from a frame as after a clash (sending no damage); returns that frame.</summary>
	protected static DamageFrame Play(Character fighter, string move, int frame)
	{
		CharacterAnimatorMoveData animator = (CharacterAnimatorMoveData)fighter.GetComponent<CharacterAnimator>();
		animator.PlayAnimation(move, frame, true);
		return animator.currentMoveData.currentFrame as DamageFrame;
	}

	protected static string Anim(Character fighter)
	{
		return fighter.GetComponent<CharacterAnimator>().GetCurrentAnimationName();
	}
}
