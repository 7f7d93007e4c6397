using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// A fighter drawn by CharacterAnimatorSpriteSM, whose AnimatedTextureAnimations hold the host's moves' frames.
public class SpriteAnimationTests : GameTest
{
	CharacterAnimatorSpriteSM animator;
	SpriteSM sprite;

	// The first stage, with player 1 on the sprite-sheet animator in place of the MoveData one; Idle's frames sit in
	// columns 0 to 3 of the sheet, one row up.
	void LoadSpriteFighter()
	{
		Engine.RegisterScene("Sprite Stage", () =>
		{
			Scenes.Stage("KombatMikeForest");
			GameObject fighter = Array.Find(UnityEngine.Object.FindObjectsOfType<Punchy>(), p => p.playerNum == 0).gameObject;
			UnityEngine.Object.DestroyImmediate(fighter.GetComponent<CharacterAnimatorMoveData>());
			fighter.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Sprites/Default"));
			sprite = fighter.AddComponent<SpriteSM>();
			sprite.pixelDimensions = new Vector2(16, 32);
			sprite.lowerLeftPixel = new Vector2(0, 32);
			var animations = new List<AnimatedTextureAnimation>();
			foreach (MoveData move in FighterPrefab.Moves())
			{
				MoveData copy = UnityEngine.Object.Instantiate(move);
				copy.transform.parent = fighter.transform;
				animations.Add(new AnimatedTextureAnimation { name = move.name, frames = copy.animationFrames, loop = move.loop, canBeInterrupted = move.canBeInterrupted, canMove = move.canMove });
			}
			for (int i = 0; i < 4; i++)
			{
				animations[0].frames[i].collumn = i;
				animations[0].frames[i].row = 1;
			}
			animator = fighter.AddComponent<CharacterAnimatorSpriteSM>();
			animator.animations = animations.ToArray();
		});
		Load("Sprite Stage");
	}

	// The fighter idles frame by frame across the sheet, looping; moves play by name and end by their end method;
	// an unknown name or a start past the last frame logs the error.
	[Fact]
	public void SpriteFighterPlaysNamedAnimationsFrameByFrame()
	{
		LoadSpriteFighter();
		var columns = new List<float>();
		for (int i = 0; i < 60; i++)
		{
			Engine.Step();
			if (columns.Count == 0 || columns[columns.Count - 1] != sprite.lowerLeftPixel.x)
			{
				columns.Add(sprite.lowerLeftPixel.x);
			}
		}
		Assert.Equal("Idle", animator.GetCurrentAnimationName());
		Assert.Equal(new float[] { 0, 16, 32, 48, 0, 16, 32, 48, 0 }, columns.GetRange(0, 9));
		Assert.Equal(64, sprite.lowerLeftPixel.y);
		animator.PlayAnimation("Moonwalk");
		Assert.Equal("Idle", animator.GetCurrentAnimationName());
		animator.PlayAnimation("Bow", 9);
		Assert.Equal(new[] { "Animation Name Moonwalk Not Found", "Animation Name Bow Not Found" }, Lines.FindAll(l => l.StartsWith("Animation")));
		animator.PlayAnimation("dashforward");
		Assert.Equal("DashForward", animator.GetCurrentAnimationName());
		Engine.Step(20);
		Assert.Equal("Idle", animator.GetCurrentAnimationName());
	}
}
