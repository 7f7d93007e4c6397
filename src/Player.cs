/*
 * Reads one player's buttons each frame and turns them into calls on the Character on the same
 * GameObject. Each button keeps its current and previous state, and comparing the two separates
 * press, hold and release. Input is cleared while the character is dead or stunned, during the
 * intro fanfare, and while the game is paused.
 */
using UnityEngine;
using CnControls;

public class Player : MonoBehaviour
{
	public ControlScheme controlScheme;
	protected Character character;

	[ HideInInspector ]
	public bool up;

	[ HideInInspector ]
	public bool wasUp;
	
	[ HideInInspector ]
	public bool down;

	[ HideInInspector ]
	public bool wasDown;
	
	[ HideInInspector ]
	public bool left;

	[ HideInInspector ]
	public bool wasLeft;
	
	[ HideInInspector ]
	public bool right;

	[ HideInInspector ]
	public bool wasRight;
	
	[ HideInInspector ]
	public bool fire;

	[ HideInInspector ]
	public bool wasFire;
	
	[ HideInInspector ]
	public bool special;

	[ HideInInspector ]
	public bool wasSpecial;
	
	[ HideInInspector ]
	public bool jump;

	[ HideInInspector ]
	public bool wasJump;

	[ HideInInspector ]
	public bool dashLeft;

	[ HideInInspector ]
	public bool wasDashLeft;
	
	[ HideInInspector ]
	public bool dashRight;

	[ HideInInspector ]
	public bool wasDashRight;

	[ HideInInspector ]
	public bool gun;

	[ HideInInspector ]
	public bool wasGun;

	protected float lastLeftTime;
	protected float lastRightTime;

	protected Vector3 mouseStart;

	protected void Start()
	{
		character = gameObject.GetComponent<Character>();
	}

	protected void Update()
	{
		// Read again every frame from the static table by player number, so any value set in the
		// inspector is overwritten.
		controlScheme = HeroController.heroControlSchemes[ character.playerNum ];

		// Copied before the new reads below, so each was field holds the previous frame's state.
		wasUp = up;
		wasDown = down;
		wasLeft = left;
		wasRight = right;
		wasFire = fire;
		wasSpecial = special;
		wasJump = jump;

		wasDashLeft = dashLeft;
		wasDashRight = dashRight;
		wasGun = gun;

		if ( !GameController.IsPaused && InputWrapper.GetButtonDown( InputButton.Pause ) )
		{
			// Pause is accepted only in scenes whose name starts with kombat, in any case.
			if ( UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.ToLower().StartsWith( "kombat" ) )
			{
				GameController.Pause();
			}
		}

		if ( character.health <= 0 || ( character.stunTime > 0 ) ||
			( UIController.HasInstance && UIController.Instance.IsDoingIntroFanfare ) ||
			GameController.IsPaused )
		{
			// Because this returns before the handlers run, a button that was held when input was
			// cleared gets no release call; on the next frame its previous state is already false.
			up = down = left = right = fire = special = jump = dashLeft = dashRight = gun = false;
			return;
		}

		up = InputWrapper.GetButton( InputButton.Up, controlScheme );
		down = InputWrapper.GetButton( InputButton.Down, controlScheme );
		left = InputWrapper.GetButton( InputButton.Left, controlScheme );
		right = InputWrapper.GetButton( InputButton.Right, controlScheme );
		fire = InputWrapper.GetButton( InputButton.Attack, controlScheme );
		special = InputWrapper.GetButton( InputButton.Bow, controlScheme );
		jump = InputWrapper.GetButton( InputButton.Jump, controlScheme );
		dashLeft = InputWrapper.GetButton( InputButton.DashLeft, controlScheme );
		dashRight = InputWrapper.GetButton( InputButton.DashRight, controlScheme );
		gun = InputWrapper.GetButton( InputButton.Gun, controlScheme );

		// A new jump press takes priority over up in the same frame. ReleaseUp fires only when
		// jump was not just pressed and up is no longer held.
		if ( jump && !wasJump )
		{
			character.StartJump();
		}
		else if ( up )
		{
			character.HoldUp();
		}
		else if ( !up && wasUp )
		{
			character.ReleaseUp();
		}

		if ( down && !wasDown )
		{
			character.PressDown();
		}

		if ( dashLeft && !wasDashLeft )
		{
			character.BoostLeft();
		}

		if ( dashRight && !wasDashRight )
		{
			character.BoostRight();
		}

		// Left and right are handled separately, so holding both calls both handlers.
		if ( left )
		{
			if ( !wasLeft )
			{
				lastLeftTime = Time.time;
				character.PressLeft();
			}
			else
			{
				character.HoldLeft();
			}
		}
		
		if ( right )
		{
			if ( !wasRight )
			{
				lastLeftTime = Time.time;
				character.PressRight();
			}
			else
			{
				character.HoldRight();
			}
		}

		// Attack and special call press on the first frame, hold on later frames, and release on
		// the first frame after the button is let go.
		if ( fire )
		{
			if ( !wasFire )
			{
				character.PressAttack1();
			}
			else
			{
				character.HoldAttack1();
			}
		}
		else if ( wasFire )
		{
			character.ReleaseAttack1();
		}

		if ( special )
		{
			if ( !wasSpecial )
			{
				character.PressSpecial1();
			}
			else
			{
				character.HoldSpecial1();
			}
		}
		else if ( wasSpecial )
		{
			character.ReleaseSpecial1();
		}

		// Gun reacts only to the press, not to holding.
		if ( gun && !wasGun )
		{
			character.FireGun();
		}
	}
}
