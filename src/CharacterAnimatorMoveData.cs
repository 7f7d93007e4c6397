/*
 * Drives a character's animation from MoveData objects, each an ordered list of AnimationFrame
 * objects; the base CharacterAnimator steps through frames using the Frames, Loop and hook
 * overrides here. Start clones every assigned move under this object, and playback uses those
 * clones. Each PlayAnimation variant picks a move, resets frame, counter and clash state, and then
 * calls SetFrame. SetFrame activates the frame, fires its start method, and applies force, damage
 * and hurt boxes. Every query reads currentMoveData, and several index it without a null check, so
 * a move must have been played first.
 */
using UnityEngine;

public class CharacterAnimatorMoveData : CharacterAnimator
{
	/// <summary>
	/// Start replaces each entry with a clone parented to this object, so later name lookups find
	/// the clones.
	/// </summary>
	public MoveData [] moves;
	public MoveData currentMoveData;
	public BoxCollider defaultHurtBox;
	public Material spriteMaterial;

	protected override void Awake()
	{
		base.Awake();
	}

	protected override void Start()
	{
		base.Start();

		// Needs HeroController.instance to be set and heroMaterials to have an entry for this
		// character's player number.
		spriteMaterial = HeroController.instance.heroMaterials[character.playerNum];
		
		for ( int i = 0; i < moves.Length; i++ )
		{
			string name = moves[i].name;
			// Instantiate appends "(Clone)" to the name, so the original name is saved and
			// restored; SetCurrentAnimation matches moves by name.
			moves[i] = Instantiate( moves[i], transform.position, Quaternion.identity );
			moves[i].name = name;
			moves[i].transform.parent = transform;
			// Frames are hidden before the move object is switched on, so no frame shows until
			// SetFrame picks one.
			moves[i].HideFrames();
			moves[i].gameObject.SetActive( true );
		}
	}

	protected override int Frames
	{
		get
		{
			return currentMoveData.animationFrames.Length;
		}
	}
	
	protected override bool Loop
	{
		get
		{
			return currentMoveData.loop;
		}
	}

	protected override float MaxYIToTrigger
	{
		get
		{
			// Reads the next frame's threshold, not the current one's. For a 4-frame move, frame 2
			// reads frame 3, and frame 3 gets 50000.
			if ( currentMoveData.animationFrames.Length > frame + 1 )
			{
				return currentMoveData.animationFrames[ frame + 1 ].maxYIToTrigger;
			}
			else
			{
				return 50000f;
			}			
		}
	}

	public void PlayAnimation( MoveData move, int frameStart, bool hasClashed = false )
	{
		if ( move != null )
		{
			// Playing the move that is already running does not restart it: frame and counter are
			// kept, and only SetFrame is repeated, which sends the frame's force and damage again.
			if ( currentMoveData != move || !animating )
			{
				currentMoveData = move;
				frame = frameStart;
				counter = 0;
				animating = true;
				if ( hasClashed )
				{
					// SetFrame sends damage only once frame minus clashedFrame exceeds 2, so after
					// a clash at frame 5 damage resumes at frame 8. The value -100 keeps the gap
					// large, so damage is sent from the first frame.
					clashedFrame = frame;
				}
				else
				{
					clashedFrame = -100;
				}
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
		var previousMoveData = currentMoveData;
		// SetCurrentAnimation changes currentMoveData as soon as it finds a match, so the old move
		// is saved here to put back on failure.
		bool found = SetCurrentAnimation( animationName );

		// A start frame past the end also counts as a failure: the old move is restored and the
		// same not-found error is logged.
		if ( found && (currentMoveData.animationFrames.Length > frameStart ) )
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
			currentMoveData = previousMoveData;
			Debug.LogError( "Animation Name " + animationName + " Not Found" );
		}
	}

	public override void PlayAnimation( string animationName )
	{
		bool found = SetCurrentAnimation( animationName );

		if ( found && currentMoveData.animationFrames.Length > 0 )
		{
			frame = 0;
			counter = 0;
			animating = true;
			clashedFrame = frame - 100;
			SetFrame();
		}
		else
		{
			// Unlike the overload above, nothing is restored here, so a move that is found but has
			// no frames stays current.
			Debug.LogError( "Animation Name " + animationName + " Not Found" );
		}
	}

	protected bool SetCurrentAnimation( string animationName ) 
	{
		for ( int i = 0; i < moves.Length; i++ )
		{
			// The comparison ignores case, and the first matching move wins.
			if ( moves[i].name.ToLower() == animationName.ToLower() )
			{
				currentMoveData = moves[i];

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

		// A method name needs more than one character to count. "strike", in any case, calls
		// Strike(0) directly; any other name goes through Invoke with no delay. This happens
		// before the new frame is activated.
		if ( frame < Frames && currentMoveData.animationFrames[ frame ].callMethodAtStart.Length > 1 )
		{
			if ( currentMoveData.animationFrames[ frame ].callMethodAtStart.ToLower() == "strike" )
			{
				character.Strike( 0 );
			}
			else
			{
				character.Invoke( currentMoveData.animationFrames[ frame ].callMethodAtStart, 0 );
			}
		}
			
		if ( frame < Frames )
		{
			// MoveData hides all of its frames and shows this one.
			currentMoveData.SetAnimationFrame( frame );
			activeFrame = currentMoveData.animationFrames[ frame ];
			activeFrame.SetCharacter( character );

			activeFrame.Activate();
			frameRate = activeFrame.frameRate;
			// xForce is multiplied by the horizontal scale, so a character flipped to localScale.x
			// of -1 gets the force mirrored.
			character.SetForce( activeFrame.xForce * character.transform.localScale.x, activeFrame.yForce, activeFrame.additiveForce );

			// A negative clampXForce means the speed is not clamped.
			if ( activeFrame.clampXForce >= 0 )
			{
				character.ClampXForce( activeFrame.clampXForce );
			}

			if ( frame - clashedFrame > 2 )
			{
				bool hasHit = activeFrame.SendDamage( 1, true );
				
				if ( hasHit && !currentMoveData.canHitMultipleTimes )
				{
					SetClashedDamageDelay();
				}
			}

			if ( spriteMaterial != null )
			{
				activeFrame.GetComponent<Renderer>().material = spriteMaterial;
			}

			// The default hurt box stands in only on frames that have no hurt box of their own.
			if ( activeFrame.hurtBox == null && defaultHurtBox != null )
			{
				defaultHurtBox.gameObject.SetActive( true );
			}
			else if ( defaultHurtBox != null )
			{
				defaultHurtBox.gameObject.SetActive( false );
			}

			if ( shadowAnimator != null )
			{
				shadowAnimator.IncreaseFrame();
			}
		}
		else
		{
			Debug.LogError( "Not a frame!" );
		}
	}

	public override string GetCurrentAnimationName()
	{
		if ( currentMoveData != null )
		{
			return currentMoveData.name;
		}

		return "None";
	}


	public override float GetGravityM()
	{
		// Without a move, or with frame past the end, gravity stays unscaled at 1.
		if ( currentMoveData != null && frame < currentMoveData.animationFrames.Length )
		{
			return currentMoveData.animationFrames[ frame ].gravityM;
		}
		else
		{
			return 1f;
		}
	}

	public override bool CanMove()
	{
		if ( currentMoveData != null )
		{
			return currentMoveData.canMove;
		}
		else
		{
			return true;
		}
	}

	public override bool CanInterruptCurrentAnimation()
	{
		if ( currentMoveData != null )
		{
			return ( !animating || currentMoveData.canBeInterrupted );
		}
		else
		{
			return true;
		}
	}

	public override void ModifySpeed( ref float xI, ref float yI )
	{
		if ( currentMoveData != null && frame < currentMoveData.animationFrames.Length )
		{
			xI *= currentMoveData.animationFrames[ frame ].xSpeedM;
			yI *= currentMoveData.animationFrames[ frame ].ySpeedM;
		}
	}

	public override bool CanCancelFrame()
	{
		// Cancelling is also allowed when there is no move or frame has run past the last frame.
		if ( currentMoveData == null || frame >= currentMoveData.animationFrames.Length || currentMoveData.animationFrames[ frame ].canCancel )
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
		// Assumes frame is a valid index, as do CallMethodAtFrameEnd and MustMoveToNextFrame.
		return currentMoveData.animationFrames[ frame ].callMethodAtEnd.Length > 1;
	}

	protected override void CallMethodAtFrameEnd()
	{
		base.CallMethodAtFrameEnd();

		if ( currentMoveData.animationFrames[ frame ].callMethodAtEnd.ToLower() == "strike" )
		{
			character.Strike( 0 );
		}
		else
		{
			character.Invoke( currentMoveData.animationFrames[ frame ].callMethodAtEnd, 0 );
		}
	}

	protected override bool MustMoveToNextFrame()
	{
		return currentMoveData.animationFrames[ frame ].triggerJustAboveGround && character.IsJustAboveGround( currentMoveData.animationFrames[ frame ].justAboveGroundHeight );
	}

	protected override void TrySetClashedDamageDelay( bool hasHit )
	{
		if ( hasHit && !currentMoveData.canHitMultipleTimes )
		{
			SetClashedDamageDelay();
		}
	}

	protected override string GetFrameName()
	{
		if ( activeFrame != null )
		{
			return activeFrame.name;
		}
		else
		{
			return "Null";
		}
	}

	public override bool CanReleaseAttack()
	{
		// With minReleaseFrame 3, frames 0 to 2 return false and frame 3 onward return true.
		if ( currentMoveData == null || frame >= currentMoveData.minReleaseFrame )
		{
			return true;
		}
		else
		{
			return false;
		}
	}
}
