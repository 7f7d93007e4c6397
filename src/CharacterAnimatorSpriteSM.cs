/*
 * Animates a character by moving the texture window of a SpriteSM across a sprite sheet, playing
 * one AnimatedTextureAnimation at a time. Awake caches the sheet's cell size and its base
 * lower-left pixel. The PlayAnimation overloads choose an animation, reset frame, counter and
 * clash state, and then call SetFrame. SetFrame swaps the sheet texture when a frame uses another
 * one, fires the frame's start method, applies force and damage, and shifts the window to the
 * frame's column and row. Most overrides read currentAnimation without a null check, so an
 * animation must be set before they run.
 */
using UnityEngine;

[ System.Serializable ]
public class AnimatedTextureAnimation
{
	public AnimationFrame [] frames;
	public bool canBeInterrupted;
	public string name = "Name";
	public bool loop = true;
	public bool canMove = true;
	public bool canHitMultipleTimes = true;
}

public class CharacterAnimatorSpriteSM : CharacterAnimator
{
	public AnimatedTextureAnimation[] animations;
	protected AnimatedTextureAnimation currentAnimation;

	protected SpriteSM sprite;
	/// <summary>
	/// Cached in Awake as the cell at column 0, row 0; each frame's column and row are counted from
	/// here.
	/// </summary>
	protected Vector2 lowerLeftPixel;
	protected float pixelHeight = 10;
	protected float pixelWidth = 10;

	protected override void Awake()
	{
		base.Awake();
		// Requires a SpriteSM on the same GameObject.
		sprite = gameObject.GetComponent<SpriteSM>();
		pixelWidth = sprite.pixelDimensions.x;
		pixelHeight = sprite.pixelDimensions.y;
		lowerLeftPixel = sprite.lowerLeftPixel;
	}

	protected override int Frames
	{
		get
		{
			return currentAnimation.frames.Length;
		}
	}

	protected override bool Loop
	{
		get
		{
			return currentAnimation.loop;
		}
	}

	protected override float MaxYIToTrigger
	{
		get
		{
			// Reads the current frame's threshold, with no check for a next frame.
			return currentAnimation.frames[ frame ].maxYIToTrigger;
		}
	}

	public void PlayAnimation( AnimatedTextureAnimation animation, int frameStart, bool hasClashed = false )
	{
		if ( animation != null )
		{
			// Always restarts from frameStart, even when this animation is already playing.
			currentAnimation = animation;
			frame = frameStart;
			counter = 0;
			animating = true;
			if ( hasClashed )
			{
				// Damage resumes only once frame minus clashedFrame exceeds 2; -100 lets damage be
				// sent from the first frame.
				clashedFrame = frame;
			}
			else
			{
				clashedFrame = -100;
			}
			
			SetFrame();
		}
		else
		{
			Debug.LogError( "Animation Is Null" );
		}
	}

	public override void PlayAnimation( string animationName, int frameStart, bool hasClashed = false )
	{
		// Saved because SetCurrentAnimation switches the animation as soon as it finds a match.
		var previousAnimation = currentAnimation;
		bool found = SetCurrentAnimation( animationName );

		if ( found && ( currentAnimation.frames.Length > frameStart ) )
		{
			frame = frameStart;
			counter = 0;
			animating = true;
			if ( hasClashed )
			{
				clashedFrame = frame;
			}
			else
			{
				clashedFrame = -100;
			}
			SetFrame();
		}
		else
		{
			currentAnimation = previousAnimation;
			Debug.LogError( "Animation Name " + animationName + " Not Found" );
		}
	}

	public override void PlayAnimation( string animationName )
	{
		bool found = SetCurrentAnimation( animationName );

		// The previous animation is not restored here, so a found animation with no frames stays
		// current.
		if ( found && currentAnimation.frames.Length > 0 )
		{
			frame = 0;
			counter = 0;
			animating = true;
			clashedFrame = frame - 100;
			SetFrame();
		}
		else
		{
			Debug.LogError( "Animation Name " + animationName + " Not Found" );
		}
	}

	protected bool SetCurrentAnimation( string animationName ) 
	{
		for ( int i = 0; i < animations.Length; i++ )
		{
			// The comparison ignores case, and the first match wins.
			if ( animations[i].name.ToLower() == animationName.ToLower() )
			{
				currentAnimation = animations[i];

				return true;
			}
		}

		return false;
	}

	protected override void SetFrame()
	{
		if ( activeFrame != null )
		{
			activeFrame.Deactivate();
		}

		activeFrame = null;

		// The sheet texture is replaced only when this frame's texture differs from the sprite's,
		// and RecalcTexture then updates the sprite for the new texture.
		if ( currentAnimation.frames[ frame ].GetComponent<Renderer>().material.mainTexture != sprite.GetComponent<Renderer>().sharedMaterial.mainTexture )
		{
			sprite.GetComponent<Renderer>().material.mainTexture = currentAnimation.frames[ frame ].GetComponent<Renderer>().sharedMaterial.mainTexture;
			sprite.RecalcTexture();
		}

		// A name of more than one character is called; "strike" in any case goes to Strike(0), and
		// other names go through Invoke with no delay.
		if ( currentAnimation.frames[ frame ].callMethodAtStart.Length > 1 )
		{
			if ( currentAnimation.frames[ frame ].callMethodAtStart.ToLower() == "strike" )
			{
				character.Strike( 0 );
			}
			else 
			{
				character.Invoke( currentAnimation.frames[ frame ].callMethodAtStart, 0 );
			}
		}

		if ( frame < currentAnimation.frames.Length )
		{
			activeFrame = currentAnimation.frames[ frame ];
			currentAnimation.frames[ frame ].SetCharacter( character );

			currentAnimation.frames[ frame ].Activate();
			// The frame object is moved back to the animator's origin each time it becomes active.
			currentAnimation.frames[ frame ].transform.localPosition = Vector3.zero;
			frameRate = currentAnimation.frames[ frame ].frameRate;
			// Multiplying by localScale.x mirrors xForce when the character faces the other way.
			character.SetForce( currentAnimation.frames[ frame ].xForce * character.transform.localScale.x, currentAnimation.frames[ frame ].yForce, currentAnimation.frames[ frame ].additiveForce );
			
			if ( currentAnimation.frames[ frame ].clampXForce >= 0 )
			{
				character.ClampXForce( currentAnimation.frames[ frame ].clampXForce );
			}

			// After a clash at frame 5, damage is sent again from frame 8.
			if ( frame - clashedFrame > 2 )
			{
				bool hasHit = currentAnimation.frames[ frame ].SendDamage( 1, true );
				
				if ( hasHit && !currentAnimation.canHitMultipleTimes )
				{
					SetClashedDamageDelay();
				}
			}

			// Moves the window by whole cells: with a base of (0, 64), 32 by 32 cells, column 2
			// and row 1, the result is (64, 96).
			sprite.SetLowerLeftPixel( new Vector2( lowerLeftPixel.x + currentAnimation.frames[ frame ].collumn * pixelWidth, lowerLeftPixel.y + currentAnimation.frames[ frame ].row * pixelHeight ) );
			// Only the z offset changes, to the frame's zOffset; x and y keep their current
			// values.
			sprite.SetOffset( new Vector3( sprite.offset.x, sprite.offset.y, currentAnimation.frames[ frame ].zOffset ) );
		}
		else
		{
			Debug.LogError( "Not a frame!" );
		}
	}

	public override string GetCurrentAnimationName()
	{
		if ( currentAnimation != null )
		{
			return currentAnimation.name;
		}

		return "None";
	}

	
	public override float GetGravityM()
	{
		// Without an animation, or with frame past the end, gravity stays unscaled at 1.
		if ( currentAnimation != null && frame < currentAnimation.frames.Length )
		{
			return currentAnimation.frames[ frame ].gravityM;
		}
		else
		{
			return 1f;
		}
	}

	public override bool CanMove()
	{
		if ( currentAnimation != null )
		{
			return currentAnimation.canMove;
		}
		else
		{
			return true;
		}
	}

	public override bool CanInterruptCurrentAnimation()
	{
		if ( currentAnimation != null )
		{
			return ( !animating || currentAnimation.canBeInterrupted );
		}
		else
		{
			return true;
		}
	}

	public override void ModifySpeed( ref float xI, ref float yI )
	{
		if ( currentAnimation != null && frame < currentAnimation.frames.Length )
		{
			xI *= currentAnimation.frames[ frame ].xSpeedM;
			yI *= currentAnimation.frames[ frame ].ySpeedM;
		}
	}

	public override bool CanCancelFrame()
	{
		// Cancelling is allowed when there is no animation, when frame has run past the end, or on
		// frames flagged canCancel.
		if ( currentAnimation == null || frame >= currentAnimation.frames.Length || currentAnimation.frames[ frame ].canCancel )
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	protected override bool CurrentAnimationHasEndMethod()
	{
		// Assumes frame is a valid index, as do the end-method call and MustMoveToNextFrame below.
		return currentAnimation.frames[ frame ].callMethodAtEnd.Length > 1;
	}

	protected override void CallMethodAtFrameEnd()
	{
		base.CallMethodAtFrameEnd();

		if ( currentAnimation.frames[ frame ].callMethodAtEnd.ToLower() == "strike" )
		{
			character.Strike( 0 );
		}
		else
		{
			character.Invoke( currentAnimation.frames[ frame ].callMethodAtEnd, 0 );
		}
	}

	protected override bool MustMoveToNextFrame()
	{
		return currentAnimation.frames[ frame ].triggerJustAboveGround && character.IsJustAboveGround( currentAnimation.frames[ frame ].justAboveGroundHeight );
	}

	protected override void TrySetClashedDamageDelay( bool hasHit )
	{
		if ( hasHit && !currentAnimation.canHitMultipleTimes )
		{
			SetClashedDamageDelay();
		}
	}
}
