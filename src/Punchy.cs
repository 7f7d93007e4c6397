/*
 * Runs a player-controlled melee fighter on top of the Character base, covering per-frame physics,
 * attacks driven by input, clash and damage reactions, and the death presentation. Update works in
 * a fixed order: it clamps the timestep t, then runs movement, gun, health, blood and echoes, then
 * handles recovery input, out-of-bounds pushback, dust plumes and the death rattle. An attack
 * flows from PressAttack1 to StartAttack1 (which plays or queues an anticipation animation),
 * through HoldAttack1 (which builds chargeAttackTime) and ReleaseAttack1, to Strike.
 * GetStrikeAnimationName maps the anticipation name, the held directions and the charge to a
 * strike animation. actionState, the animator's current animation name, xI/yI, the charging flags
 * and the queued-animation fields are shared across all of these paths.
 */
using System;
using System.Linq;
using UnityEngine;

public class Punchy : Character
{

	public float punchSpeed = 150;
	public float punchDuration = 0.5f;
	/// <summary>
	/// Jump sets yI to this value. HoldUp keeps yI at no less than this value while jumpTime is
	/// positive.
	/// </summary>
	public float jumpSpeed = 300;
	public float firePower = 900;
	
	/// <summary>
	/// RunPunching sets this just above zero whenever Map.HitUnits reports a hit.
	/// </summary>
	protected float punchCounter;
	protected float punchTime;
	protected float maxSpeed = 250;
	/// <summary>
	/// While this is positive in Falling or Tumbling, CalculateMovement counts it down by t and
	/// damps both velocities instead of applying gravity, so the fighter hangs in the air.
	/// </summary>
	protected float punchCooldown;
	
	/// <summary>
	/// RunVariables lowers this by t every frame. Jump, HitHead and ReleaseUp set it to zero, which
	/// ends HoldUp's upward boost.
	/// </summary>
	protected float jumpTime;
	
	/// <summary>
	/// Set from the start of an attack until a strike resolves. HoldAttack1 only accumulates
	/// chargeAttackTime while this is true.
	/// </summary>
	protected bool charging;
	/// <summary>
	/// PressAttack1 clears this and Strike sets it. Idle drops the charge only when charging and
	/// hasStruck are both true.
	/// </summary>
	protected bool hasStruck;
	/// <summary>
	/// Set when a release arrives before the animator can release. Update calls ReleaseAttack1 each
	/// frame while this is set, and Idle and Land clear it.
	/// </summary>
	protected bool delayedRelease;

	public LineRenderer laserLine;
	public LaserBeamInfo laserBeamInfo;
	
	protected float laserCounter;

	public float tumbleTime;
	/// <summary>
	/// This is the base for walking, air steering, dash and run thresholds, and recovery pushes.
	/// With 120, the run animation starts above 60 horizontal speed and idle returns below 30.
	/// </summary>
	public float walkSpeed = 120;
	/// <summary>
	/// An empty name means nothing is queued. The timestamp uses realtimeSinceStartup, so Idle's
	/// 0.3 second expiry is unaffected by the slowed Time.timeScale during charge-up.
	/// </summary>
	protected string queuedAnimationName = string.Empty;
	protected float queuedAnimationTime;
	protected int queuedAnimationFrameStart;
	
	/// <summary>
	/// Accumulates t while dashing near the ground. One dust plume is emitted per 0.07 seconds, and
	/// the remainder carries over.
	/// </summary>
	protected float plumeCounter;
	/// <summary>
	/// Accumulates distance travelled during ClashKnockBack, emitting a plume every 8 units. Clash
	/// resets it, so each knockback starts its spacing afresh.
	/// </summary>
	protected float plumeClashDistanceCounter;
	
	protected AttackType currentAttackType;

	/// <summary>
	/// Ensures DeathRattle is started only once per death.
	/// </summary>
	protected bool hasShownDeath;
	/// <summary>
	/// Start seeds this between -0.5 and 0. Because the rattle fires above 0.4, the wait after the
	/// corpse settles varies from 0.4 to 0.9 seconds.
	/// </summary>
	protected float deathRattleTime;
	
	/// <summary>
	/// Set by an upward killing blow. It selects the headless animations and suppresses the
	/// knocked-down bounces in Land.
	/// </summary>
	protected bool isDecapitated;
	public Rigidbody decapitatedHeadPrefab;
	
	/// <summary>
	/// Real seconds that must pass after firstHitTime before a stunned fighter may recover with a
	/// dash or a jump.
	/// </summary>
	public float timeBeforeRecovery = 0.9f;
	/// <summary>
	/// Recorded at the first hit of a combo and again on each recovery, so every recovery restarts
	/// the wait.
	/// </summary>
	protected float firstHitTime;
	
	/// <summary>
	/// The first recovery in a fall replays KnockedDown, and a second one goes to Idle. While this
	/// is set, HoldLeft and HoldRight may also steer in the air. Damage and a normal landing clear
	/// it.
	/// </summary>
	protected bool recoveredFalling;
	/// <summary>
	/// RestoreHonour sets this. Any Damage and ReduceHonour clear it.
	/// </summary>
	protected bool hasFullHonour;

	/// <summary>
	/// Captured in Start after base setup. RestoreHonour then raises maxHealth to at most one above
	/// this baseline.
	/// </summary>
	protected int originalMaxHealth = 5;


	protected override void Awake()
	{
		base.Awake();
	}

	// Use this for initialization
	protected override void Start()
	{	
		
		// Base setup runs first. The animator must be fetched before Idle, which reads the current
		// animation.
		base.Start();
		animator = GetComponent<CharacterAnimator>();
		HeroController.RegisterHero(this);

		// A negative start delays the death rattle by a random extra amount of up to half a
		// second.
		deathRattleTime = -UnityEngine.Random.value * 0.5f;

		Idle();
		
		// Blood colour comes from the hero palette, indexed by this fighter's player number.
		bloodColor = HeroController.instance.heroBloodColours[playerNum];

		originalMaxHealth = maxHealth;
	}

	protected override void Update() {
		
		
		RunTime();
		// Every later step this frame uses t, so it must be set here. The clamp keeps a long frame
		// from causing a large jump: at deltaTime 0.1 with localTimeScale 1, t is 0.0334. A
		// negative scale gives 0.
		t = Mathf.Clamp(Time.deltaTime * localTimeScale, 0, 0.0334f);
		
		RunVariables();
		CalculateMovement();
		RunMovement();


		RunGun();
		
		RunHealth();
		
		RunBloodSpurt();

		RunEchoes();

		// Retries a release that arrived while the animator could not yet accept it.
		if (delayedRelease) {
			ReleaseAttack1();
		}

		// Recovery needs a stun animation, health above zero and timeBeforeRecovery real seconds
		// since firstHitTime. Only a freshly pressed dash or jump counts, meaning the input is
		// down now but was not down on the previous frame.
		if (Stunlocked() && health > 0 && Time.realtimeSinceStartup - firstHitTime > timeBeforeRecovery) {
			
			if (player.dashLeft && !player.wasDashLeft) {
				RecoverFromFalling(-1, 0);	
			} else if (player.dashRight && !player.wasDashRight) {
				RecoverFromFalling(1, 0);	
			} else if (player.jump && !player.wasJump) {
				// A jump with no direction held recovers straight up. Otherwise the directions
				// combine: right with down gives (1, -1), and left with right cancels to 0 on x.
				if (!player.left && !player.right && !player.down) {
					RecoverFromFalling(0, 1);	
				} else {
					RecoverFromFalling((player.right ? 1 : 0) + (player.left ? -1 : 0), (player.up ? 1 : 0) + (player.down ? -1 : 0));	
				}
			}
			
		}

		// Past the boundary, a fighter hit within the last second or lying knocked down takes
		// damage equal to its whole health. Any other fighter is set one unit inside the boundary,
		// thrown back with 140 inward and 160 upward, briefly stunned and made to tumble.
		if (health > 0) {
			if (Mathf.Abs(transform.position.x) > LevelController.instance.outOfBoundsDistance) {
				if (Time.time < lastDamageTime + 1 || animator.GetCurrentAnimationName() == "KnockedDown") {
					Damage(new DamageObject(this, health, DamageType.OutOfBounds, transform.position.x, 100, 1, Vector3.down,new Vector3(x, y, 0)));	
				} else {
					if (x > 0) {
						xI = -140;
						x = LevelController.instance.outOfBoundsDistance - 1;
					} else {
						xI = 140;
						x = -LevelController.instance.outOfBoundsDistance + 1;
					}
					yI = 160;
					y += 5;
					actionState = ActionState.Falling;
					CheckFacing();
					stunTime = 0.1f;
					StartAnimation("BackTumble", true, 0);
				}
			}
		}
		
		// Dash plumes need more than 30 percent of walkSpeed (36 at 120) within 26 units of the
		// ground. They spawn 9 units behind the fighter.
		if (Mathf.Abs(xI) > walkSpeed * 0.3f && y < groundHeight + 26) {
			if (animator.GetCurrentAnimationName() == "DashForward" || animator.GetCurrentAnimationName() == "DashBackward") {
				plumeCounter += t;
				if (plumeCounter > 0.07f) {
					plumeCounter -= 0.07f;
					EffectsController.CreateDustPlume(x + transform.localScale.x * -9, groundHeight, Mathf.Sign(xI + transform.localScale.x) * -4, 0f);		
				}
				
			}
		
		}


		// Clash plumes are spaced by the distance the combined blast and walk speed cover, not by
		// time. With |xIBlast + xI| at 240, one plume appears about every 0.033 seconds.
		if (Mathf.Abs(xIBlast) > 50 && animator.GetCurrentAnimationName() == "ClashKnockBack") {
			plumeClashDistanceCounter += Mathf.Abs(xIBlast + xI) * t;
			Debug.Log(plumeClashDistanceCounter);
			if (plumeClashDistanceCounter > 8) {
				plumeClashDistanceCounter -= 8;
				EffectsController.CreateDustPlume(x + transform.localScale.x * 2, groundHeight, Mathf.Sign(xIBlast) * -8, 0f);		
			}
			
		}
		
		// Wait for death to play out
		if (!hasShownDeath && Mathf.Abs(x) < LevelController.instance.outOfBoundsDistance - 10 && health <= 0 && animator.GetCurrentAnimationName() == "LandKnockedDead" && Mathf.Abs(xI) < 2 && y < groundHeight + 4) {
			// Uses unclamped Time.deltaTime, so the rattle delay does not depend on
			// localTimeScale.
			deathRattleTime += Time.deltaTime;
			if (deathRattleTime > 0.4f) {
				hasShownDeath = true;
				animator.PlayAnimation("DeathRattle", 0, false);	
			}
		}
	}
	
	/// <summary>
	/// Worked example with walkSpeed 120, xRecover 1, yRecover 0 and an incoming xI of 100: xI
	/// becomes 20 + 84 = 104 and yI becomes 150. With yRecover 1, yI becomes 234. The fighter turns
	/// only when |xI| exceeds 1.
	/// </summary>
	private void RecoverFromFalling(int xRecover, int yRecover) {
		Debug.Log("Recover! ");
		// Resetting the timer makes a second recovery wait another timeBeforeRecovery.
		firstHitTime = Time.realtimeSinceStartup;	
		
		xI = xI * 0.2f + xRecover * walkSpeed * 0.7f;
		yI = 150 + yRecover * walkSpeed * 0.7f;
		if (xI < -1) {
			Face(-1);
		} else if (xI > 1) {
			Face(1);
		}
		if (recoveredFalling) {
			Idle();	
		} else {
			recoveredFalling = true;
			animator.PlayAnimation("KnockedDown");	
		}

		EffectsController.CreateRingEffect(x, y + 10);
		Sound.GetInstance().PlaySoundEffectAt(soundHolder.effortChantSounds, soundHolder.effortChantVolume * 2, transform.position);
		
	}
	
	void LateUpdate() {
		
		// The shadow stays at ground height, at depth 5, regardless of jump height.
		shadow.transform.position = new Vector3(x, groundHeight, 5);
		// Alpha falls linearly with height: fully opaque on the ground, 0.5 at 30 units up, and
		// transparent at 60 or above.
		shadow.color = LevelController.GetShadowColor().WithAlpha(Mathf.Clamp(1-(y-groundHeight)/60f, 0, 1));
	}

	protected void RunVariables() {
		jumpTime -= t;
	}
	
	protected override void RunMovement()
	{
		// The animator may reshape the velocities first, so both the punch test and the base
		// integration use the adjusted values.
		animator.ModifySpeed(ref xI, ref yI);
	
		if (actionState == ActionState.Punching) {
			RunPunching();
		} 

		base.RunMovement();
	}


	protected override void CalculateMovement()
	{
		switch (actionState) {
			// Charge-up slows global time by the factor 1 - 8t each unpaused frame, down to a
			// floor of 0.4. At t = 0.0334 the factor is about 0.73, so the scale falls from the
			// 0.8 set in MouseDown to the floor in about three frames.
			case ActionState.PunchChargeUp:
			if (!GameController.IsPaused) {
				Time.timeScale *= 1-t*8;
				if (Time.timeScale < 0.4f) {
					Time.timeScale = 0.4f;		
				}
			}
				
				xI *= 1-t*2;
				ApplyGravity();	
				break;
			case ActionState.Falling:
			case ActionState.Tumbling:
				// While punchCooldown remains, gravity is replaced by damping of both axes at 2t
				// per frame.
				if (punchCooldown > 0) {
					punchCooldown -= t;
					xI *= 1-t*2;
					yI *= 1-t*2;
				} else {
					ApplyGravity();
				}
				
				// A rising jump switches to a falling pose once yI drops below 30. The straight
				// variant is used when |xI| is under half of walkSpeed.
				if (animator.GetCurrentAnimationName() == "JumpUp" || animator.GetCurrentAnimationName() == "JumpStraightUp") {
					if (yI < 30) {
						if (Mathf.Abs(xI) < walkSpeed * 0.5f) {	
							StartAnimation("JumpStraightDown", false, 0);	
						} else {
							StartAnimation("JumpDown", false, 0);
						}
					}
				} else {
					// Half a second after the last damage, a knocked-down or dead body in the air
					// loses horizontal speed slowly, at 0.66t per frame.
					if (Time.time - lastDamageTime > 0.5f) {
							if (animator.GetCurrentAnimationName() == "KnockedDown" || health <= 0) {
								xI *= 1-t*0.66f;
							}
						
					}
				}
				
			    break;
			case ActionState.Idle:
				// Idle and running swap with hysteresis: running starts above 0.5 walkSpeed and
				// stops below 0.25 walkSpeed, so speeds in between keep the current animation.
				if (animator.GetCurrentAnimationName() == "Idle") {
					if (Mathf.Abs(xI) > walkSpeed * 0.5f) {
						animator.PlayAnimation("RunForward");			
						if (player.left) {
							Face (-1);	
						} else if (player.right) {
							Face (1);	
						}
					}
				} else if (animator.GetCurrentAnimationName() == "RunForward" || animator.GetCurrentAnimationName() == "RunBackward") {
					if (Mathf.Abs(xI) < walkSpeed * 0.25f) {
						animator.PlayAnimation("Idle");	
					}
				}	
				// Friction is 5t per frame during uninterruptible animations, so attacks keep some
				// slide. It rises to 20t when knocked down, dead, or when no direction is held.
				if (!animator.CanInterruptCurrentAnimation()) {
					xI *= 1-t*5;
				} else if (animator.GetCurrentAnimationName() == "KnockedDown" || health <= 0) {
					xI *= 1-t*20;
				} else if (!player.left && !player.right) {
					xI *= 1-t*20;
					CheckFacing();
				} 
				
				break;
		}
		
		
		
	}
	
	
	protected void RunPunching() {
		if (Map.HitUnits(1, 1, DamageType.Bullet, 11, x, y, xI, yI, true, true)) {
			punchCounter = 0.0001f;	
		}
	}


	/// <summary>
	/// The falling pose only replaces an interruptible animation. The running variant is used when
	/// a horizontal direction is held.
	/// </summary>
	protected override void StartFalling()
	{
		base.StartFalling();
		if (animator.CanInterruptCurrentAnimation()) {
			if (player.left || player.right) {
				animator.PlayAnimation("JumpDown");	
			} else {
				animator.PlayAnimation("JumpStraightDown");	
			}
		}
		
	}
	/// <summary>
	/// A 10 unit dead zone keeps near-zero velocity from flipping the sprite.
	/// </summary>
	protected void ForceFacing () {
		if (xI < -10) {
			Face (-1);	
		} else if (xI > 10) {
			Face (1);	
		}
	}
	protected void ForceBackwardFacing () {
		if (xI < -10) {
			Face (1);	
		} else if (xI > 10) {
			Face (-1);	
		}
	}
	/// <summary>
	/// Turning only happens while alive and interruptible. Speeds beyond 0.8 walkSpeed (96 at 120)
	/// turn the fighter on velocity alone. Slower movement needs the matching direction held and
	/// more than 10 units of speed.
	/// </summary>
	protected void CheckFacing () {
		if (health > 0 && animator.CanInterruptCurrentAnimation()) {
			if (xI < -walkSpeed * 0.8f) {
				Face (-1);	
			} else if (xI > walkSpeed * 0.8f) {
				Face (1);	
			} else {
				if (player.left && xI < -10) {
					Face (-1);	
				} else if (player.right && xI > 10) {
					Face (1);	
				}
			}
		}
	}

	protected virtual void RunGun() {
		
	}

	/// <summary>
	/// Replaces the base terrain reaction with nothing, so the base handling is not called.
	/// </summary>
	protected override void HitTerrain(bool xAxis, bool yAxis) {
		
	}
	
	protected override void HitHead() {
		base.HitHead();
		// Zeroing jumpTime stops HoldUp from pushing upward again after a ceiling hit.
		jumpTime = 0;
	}
	
	public override void MouseDown() {
		base.MouseDown();
		actionState = ActionState.PunchChargeUp;
		// Starts the slowdown at 0.8, and CalculateMovement then lowers it further toward 0.4.
		Time.timeScale = 0.8f;
	}

	/// <summary>
	/// Plays the animation now and clears the queue when forced or interruptible, returning true.
	/// Otherwise it stores the request, replacing any earlier one, and returns false. dealDamage
	/// reaches the animator inverted, so the default passes false.
	/// </summary>
	protected bool StartAnimation(string animationName, bool forced, int frameStart, bool dealDamage = true) {
		if (forced || animator.CanInterruptCurrentAnimation()) {
			animator.PlayAnimation(animationName, frameStart, !dealDamage);
			ClearQueuedAnimation();
			return true;
			
		} else {
			QueueAnimation(animationName, frameStart);
			return false;
		}
	}

	private void QueueAnimation(string animationName, int frameStart) {
		queuedAnimationName = animationName;	
		queuedAnimationTime = Time.realtimeSinceStartup;
		queuedAnimationFrameStart = frameStart;
	}
	/// <summary>
	/// Length checks elsewhere read the empty name as "nothing queued". The frame start is left as
	/// is because it is only read alongside a name.
	/// </summary>
	protected void ClearQueuedAnimation() {
		queuedAnimationName = string.Empty;	
		queuedAnimationTime = -1;	
	}
	
	public override void EndAttack() {
		// The charge is cleared before Idle so that Idle's charging branch does not start a new
		// attack.
		charging = false;
		chargeAttackTime = 0;
		Idle();
		base.EndAttack();
	}
	
	public override void Idle() {
		// The charge time survives Idle only while charging with no strike yet, which lets a held
		// button keep charging through Idle.
		if (!charging) {
			chargeAttackTime = 0;
		}
		if (charging && hasStruck) {
			charging = false;
			chargeAttackTime = 0;	
		}
		delayedRelease = false;
		base.Idle();
		
		// A dead fighter near the ground gets the landed corpse pose from frame 10. In the air it
		// plays from frame 0 so the fall can complete.
		if (health <= 0) {
			if (y <= groundHeight + 5) {
				if (isDecapitated) {
					animator.PlayAnimation("DecapitatedKnockedDown", 0, false);		
				} else {
					animator.PlayAnimation("LandKnockedDead", 10, false);		
				}
				
			} else {
				if (isDecapitated) {
					animator.PlayAnimation("LandKnockedDecapitated", 0, false);		
				} else {
					animator.PlayAnimation("LandKnockedDead", 0, false);		
				}
				
			}
		} else {
			if (animator.GetCurrentAnimationName() == "LandKnockedDown") {
				Face((int)(transform.localScale.x * -1));
			} else {
				CheckFacing();	
			}
			
			// A queued request older than 0.3 real seconds is discarded. With fire released, the
			// queued animation plays and Strike maps it to its strike, since the queue is cleared
			// first. With fire held, Strike still sees the queue and replays that anticipation
			// while charging.
			if (queuedAnimationName.Length > 0 && (Time.realtimeSinceStartup - queuedAnimationTime) < 0.3f) {					
				if (!player.fire) {
					ForceFacing();
					animator.PlayAnimation(queuedAnimationName, queuedAnimationFrameStart, false);
					ClearQueuedAnimation();
					Strike(0, true);
				} else {
					Strike(0, true);
				}
				ClearQueuedAnimation();
			} else if (charging && player.fire) {
				StartAttack1();
			} else if (actionState != ActionState.Falling && y - groundHeight < 1) {
				if (player.left || player.right) {
					animator.PlayAnimation("RunForward");
					if (player.left) {
						Face(-1);
					} else if (player.right) {
						Face(1);
					}
				} else {
					animator.PlayAnimation("Idle");		
				}

			} else {
				// In the air the pose follows vertical speed: above 60 it is a rising pose,
				// otherwise a falling one, with straight variants below half of walkSpeed.
				if (yI < 60) {
					if (Mathf.Abs(xI) < walkSpeed * 0.5f) {
						animator.PlayAnimation("JumpStraightDown");
					} else {
						animator.PlayAnimation("JumpDown");	
					}
					
					
				} else {
					if (Mathf.Abs(xI) < walkSpeed * 0.5f) {
						animator.PlayAnimation("JumpStraightUp", 1, false);
					} else {
						animator.PlayAnimation("JumpUp", 2, false);
					}
					
									
				}
			}	
		}
	}
	
	public override void ForceClash(float xForce, float yForce, float otherCharge) {
		
		Debug.Log("ForceClash!! " + xForce + " " + yForce + "  otherCharge " + otherCharge + " my charge " + chargeAttackTime);
		// The response is tiered by the opponent's charge. Above 100 the fighter is only stunned.
		// Above 0.2 against an own charge under 0.2 it is knocked: with xForce 300, xI becomes
		// 100, yI becomes at least 90, and xIBlast gains 150.
		if (otherCharge > 100) {
			Debug.Log("GROUND CLASH Knocked Stun ");
			CheckFacing();
			if (actionState == ActionState.Falling) {
				StartAnimation("AirClashStun", true, 0);				
			} else {
				StartAnimation("AirClashStun", true, 0);
			}
		} else if (otherCharge > 0.2f && chargeAttackTime < 0.2f) {
			Debug.Log("Clash Knocked Stun ");
			xI = xForce * 0.33f;
			if (yI < 0) {
				yI = 0;	
			}
			yI += 90;
			xIBlast += xForce * 0.5f;
			CheckFacing();
			if (actionState == ActionState.Falling) {
				StartAnimation("AirClashStun", true, 0);				
			} else {
				
				StartAnimation("AirClashStun", true, 0);
				
			}
		} else {
			// Otherwise the fighter strikes back with frameOffset 1, which bypasses the queue in
			// Strike, and takes the full force as blast. A further half is added when both charges
			// exceed 0.2.
			Strike(1, false);
			xIBlast += xForce * 1f;
			if (otherCharge > 0.2f && chargeAttackTime > 0.2f) {
				xIBlast += xForce * 0.5f;	
			}
			animator.SetClashedDamageDelay();
			if (yI > 0) {
				actionState = ActionState.Falling;
				yI += yForce;	
			}
		}
	}

	public override void Clash(float xForce, float yForce, float otherCharge) {
		// Resets plume spacing so a new knockback's dust starts fresh.
		plumeClashDistanceCounter = 0;
		Debug.Log("Clash!! " + xForce + " " + yForce + "  otherCharge " + otherCharge + " my charge " + chargeAttackTime);
		if (otherCharge > 100) {
			Debug.Log("GROUND CLASH Knocked Stun ");
			CheckFacing();
			if (actionState == ActionState.Falling) {
				StartAnimation("AirClashStun", true, 0);				
			} else {
				StartAnimation("StandingClashStun", true, 0);
			}
		} else if (otherCharge > 0.2f && chargeAttackTime < 0.2f) {
			xI = xForce * 0.33f;
			if (yI < 0) {
				yI = 0;	
			}
			yI += 90;
			xIBlast += xForce * 0.5f;
			CheckFacing();
			if (actionState == ActionState.Falling) {
				StartAnimation("AirClashStun", true, 0);				
			} else {
				Debug.Log("Clash stun standing ! ");
				StartAnimation("AirClashStun", true, 0);
			}
		} else {	
			if (yI > 0) {
				actionState = ActionState.Falling;
				yI += yForce;
			}
			xI = 0;
			xIBlast += xForce * 1f;
			if (otherCharge > 0.2f && chargeAttackTime < 0.2f) {
				Debug.LogError("Knocked Stun ?? ");
			} else if (otherCharge > 0.2f && chargeAttackTime > 0.2f) {
				xIBlast += xForce * 0.5f;	
			}
			animator.SetClashedDamageDelay();
			if (y < groundHeight + 3) {
				StartAnimation("ClashKnockBack", true, 0);
			} else {
				StartAnimation("AirClashKnockBack", true, 0);
			}
		}
		base.Clash(xForce, yForce, otherCharge);
	}

	public override void Damage(DamageObject damageObject) {
		// recoveredFalling is captured before being cleared, so a hit landing right after a
		// recovery still counts as the first hit of a new combo.
		bool hadRecoveredFalling = recoveredFalling;
		recoveredFalling = false;
		hasFullHonour = false;
		if (damageObject.damageType == DamageType.Bullet && !isDecapitated && health > 0) {
			Debug.Log("Bullet " + damageObject.direction);
			// A bullet hit while airborne, or aimed mostly upward, launches with 150 extra lift.
			// Otherwise the fighter staggers with the raw bullet velocity. Either way it then
			// faces opposite to the new horizontal motion.
			if (actionState == ActionState.Falling || damageObject.direction.y > Mathf.Abs(damageObject.direction.x)) {
				StartAnimation("AirClashStun", true, 0);
				xI = damageObject.direction.x * 1;
				yI = damageObject.direction.y * 1 + 150;
			} else {
				xI = damageObject.direction.x * 1;
				yI = damageObject.direction.y * 1;

				StartAnimation("Bullet_Hit_In_Chest_and_Stagger", true, 0);

			}
			Face(-(int)Mathf.Sign(xI));
			if (yI > 0) {
				actionState = ActionState.Falling;
			}
			
		} else if (damageObject.damageType == DamageType.Bullet && health <= 0) {
			xI = damageObject.direction.x * 1.5f;
			yI = damageObject.direction.y * 1 + 90;
			StartAnimation("KnockedDown", true, 0);	
			Face((int)Mathf.Sign(xI));
		} else {
		
			if (!Stunlocked() || hadRecoveredFalling) {
				Debug.Log("First hit in combo!");
				firstHitTime = Time.realtimeSinceStartup;
			}
			// These checks run before base.Damage, so health is the value before this hit. A
			// lethal blow aimed mostly downward on the ground splits the body, and zeroing the
			// direction makes SetForce below apply no push.
			if (health > 0 && health - damageObject.damage <= 0 && -damageObject.direction.y > Mathf.Abs(damageObject.direction.x) && y < groundHeight + 2 && damageObject.damageType != DamageType.Bullet) {
				StartAnimation("SplitVertically", true, 0);	
				damageObject.direction = Vector3.zero;
			} else if (health > 0 && health - damageObject.damage <= 0 && damageObject.direction.y > Mathf.Abs(damageObject.direction.x)) {
				StartAnimation("DecapitatedKnockedDown", true, 0);
				isDecapitated = true;
				// The head spawns 3 units forward and 7 up, moving at 1.2 to 1.6 times the hit
				// direction. It spins at 520 to 1200, signed by facing, with the spin cap raised
				// to 25.
				Rigidbody head = Instantiate(decapitatedHeadPrefab, transform.position + new Vector3(transform.localScale.x * 3, 7, 0), Quaternion.identity);	
				head.velocity = damageObject.direction * (1.2f + UnityEngine.Random.value * 0.4f);
				head.gameObject.SetActive(true);
				head.maxAngularVelocity = 25;
				head.angularVelocity = new Vector3(0,0, transform.localScale.x * (520 + UnityEngine.Random.value * 680));
				
				// Set the material to be the same as this player instance
				SpriteRenderer headSprite = head.GetComponentInChildren<SpriteRenderer>();
				headSprite.material = (animator as CharacterAnimatorMoveData).spriteMaterial;
			} else if (isDecapitated) {
				StartAnimation("DecapitatedKnockedDown", true, 0);	
			} else{
				StartAnimation("KnockedDown", true, 0);
			}

			SetForce(damageObject.direction.x, damageObject.direction.y);

			// A charged hit of 0.2 or more cancels this fighter's own charge and stuns for 0.6
			// seconds with a screen rumble. Lighter hits stun for 0.1 seconds.
			if (damageObject.charge >= 0.2f) {
				charging = false;
				chargeAttackTime = 0;
				stunTime = 0.6f;
				ScreenShake.Shake(ScreenShakeType.Rumble, 0.4f);
			}
			else {
				stunTime = 0.1f;
			}
			if (damageObject.direction.x > 0) {
				Face(1);	
			} else if (damageObject.direction.x < 0) {
				Face(-1);	
			} else {
				
				CheckFacing();
			}
		}
		base.Damage(damageObject);
	}

	private bool Stunlocked() {
		return animator.GetCurrentAnimationName() == "KnockedDown" || animator.GetCurrentAnimationName() == "BackTumble" || animator.GetCurrentAnimationName() == "DecapitatedKnockedDown";
	}
	
	/// <summary>
	/// Maps an anticipation animation to its strike. A charge below 0.25 seconds selects the quick
	/// strike. For example, StandingAttackNormalAnticipation while facing and holding right with a
	/// charge of 0.3 gives Standing_DownStrike_Sword. Unknown names return an empty string, which
	/// callers reject through their Length checks.
	/// </summary>
	protected string GetStrikeAnimationName(string currentAnimationName) {
		switch (currentAnimationName) {
			case "Dash_Forward_Sword_Anticipation":
				return "Dash_Forward_Sword";
			case "LandForwardRoll":
				return "Dash_Forward_Sword";
			case "StandingAttackNormalAnticipation":
				if ((player.right && transform.localScale.x > 0) || (player.left && transform.localScale.x < 0)) {
					if (chargeAttackTime < 0.25f) {
						return "StandingAttackForwardStrike";	
					} else {
						return "Standing_DownStrike_Sword";			
					}								
				} else if (player.up) {
					return "UppercutNormalStrike";
				} else {
					if (chargeAttackTime < 0.25f) {
						return "StandingAttackNormalStrike";	
					} else {
						return "Spin_Attack";			
					}			
				}
			case "AirAttackNormalAnticipation":
				if (player.up) {
					return "UppercutNormalStrike";
				} else if (player.down) {
					return "SmackDownNormalStrike";	
				} else if (player.left || player.right) {	
					if (chargeAttackTime < 0.25f) {
						return "StandingAttackForwardStrike";
					} else {
						return "Dash_Forward_Sword";
					}
				} else {
					if (!player.left && !player.right && !player.up && !player.down) {
						
						if (chargeAttackTime < 0.25f) {
							return "AirAttackForwardStrike";
						} else {
							return "Spin_Attack";			
						}
					} else if (player.left || player.right) {
						return "Dash_Forward_Sword";
					} else {
						return "SmackDownNormalStrike";	
					}
				}
			case "AirUppercutNormalAnticipation":
			case "StandingUppercutNormalAnticipation":
				return "UppercutNormalStrike";
			case "AirAttackBackNormalAnticipation":
			case "StandingAttackBackNormalAnticipation":
				return "StandingAttackBackNormalStrike";
			case "AirAttackForwardNormalAnticipation":
			case "StandingAttackForwardAnticipation":
				if (chargeAttackTime < 0.25f) {
					return "StandingAttackForwardStrike";		
				} else {
					return "Standing_DownStrike_Sword";			
				}	
			case "GroundSmackDownNormalAnticipation":
			case "AirSmackDownNormalAnticipation":
				return "SmackDownNormalStrike";
		}
		return string.Empty;
	}
	
	/// <summary>
	/// When the animator can be interrupted, a queued anticipation is mapped first. The current
	/// animation is the fallback if the queue is empty or unmapped.
	/// </summary>
	protected string GetStrikeAnimationName(bool canPlayQueued) {
		if (canPlayQueued && animator.CanInterruptCurrentAnimation() && queuedAnimationName.Length > 1) {
			string queuedAnimation = GetStrikeAnimationName(queuedAnimationName);
			if (queuedAnimation.Length > 1) {
				return queuedAnimation;	
			}
		}
		return GetStrikeAnimationName(animator.GetCurrentAnimationName());
	}
	public override void Strike (int frameOffset, bool dealDamage) {
		hasStruck = true;
		
		// Only a fresh strike (frameOffset 0) uses the queue. With fire released, the queued
		// anticipation's strike plays, with the louder chant at 0.25 seconds of charge or more.
		// With fire held, the queued anticipation itself plays and charging continues.
		if (frameOffset == 0 && animator.CanInterruptCurrentAnimation() && queuedAnimationName.Length > 1) {
			charging = false;
			Debug.Log("Strike!!  from: " + animator.GetCurrentAnimationName() + " queued: " + queuedAnimationName);
			if (!player.fire) {
				string strikeAnimation = GetStrikeAnimationName(queuedAnimationName);
				if (strikeAnimation.Length > 1 && strikeAnimation != animator.GetCurrentAnimationName()) {
					if (chargeAttackTime >= 0.25f) {
						Sound.GetInstance().PlaySoundEffectAt(soundHolder.extraEffortChantSounds, soundHolder.extraEffortChantVolume, transform.position);	
					} else {
						Sound.GetInstance().PlaySoundEffectAt(soundHolder.effortChantSounds, soundHolder.effortChantVolume, transform.position);	
					}
					charging = false;
					StartAnimation(strikeAnimation, true, 0, dealDamage);
					return;
				}
			} else if (queuedAnimationName != animator.GetCurrentAnimationName()) {
				charging = true;
				StartAnimation(queuedAnimationName, true, 0, dealDamage);
				return;
			}		
		} 
		// The fallback maps the current animation. Nothing plays if that animation has no strike.
		string animationName = GetStrikeAnimationName(animator.GetCurrentAnimationName());
		if (animationName.Length > 1) {
			Sound.GetInstance().PlaySoundEffectAt(soundHolder.effortChantSounds, soundHolder.effortChantVolume, transform.position);	
			charging = false;		
			StartAnimation(animationName, true, frameOffset, dealDamage);
		}
	}






	
	
	/// <summary>
	/// A fresh press resets the strike flag and the charge before starting.
	/// </summary>
	public override void PressAttack1() {
		hasStruck = false;
		chargeAttackTime = 0;
		StartAttack1();
	}
	public override void StartAttack1() {
		// Combos only continue when the animator allows a release. A sword down-strike chains into
		// a somersault, a dash into the dash-sword anticipation, and a roll into the dash sword
		// from frame 2.
		if (animator.CanReleaseAttack()) {
			base.StartAttack1();
			bool mustCheckFacing = false;
			if (animator.GetCurrentAnimationName() == "Standing_DownStrike_Sword") {
				Sound.GetInstance().PlaySoundEffectAt(soundHolder.extraEffortChantSounds, soundHolder.extraEffortChantVolume, transform.position);
				StartAnimation("Standing_Somersault_Forward_Attack", false, 0);
			} else if (animator.GetCurrentAnimationName() == "DashForward" || animator.GetCurrentAnimationName() == "DashBackward") {
				Debug.Log("Dash Attack");
				StartAnimation("Dash_Forward_Sword_Anticipation", true, 0);	
				
			} else if (animator.GetCurrentAnimationName() == "LandForwardRoll" && !player.down) {
				if (queuedAnimationName != "Dash_Forward_Sword") {
					Debug.Log("Rolls Dash Attack");
					StartAnimation("Dash_Forward_Sword", false, 2);	
					Sound.GetInstance().PlaySoundEffectAt(soundHolder.effortChantSounds, soundHolder.effortChantVolume, transform.position);
				} else {
					// When the dash sword is already queued, refreshing its timestamp keeps it
					// inside Idle's 0.3 second window instead of queuing it again.
					queuedAnimationTime = Time.realtimeSinceStartup;
				}
				
			} else if (actionState != ActionState.Falling) {
				if (player.down) {
					mustCheckFacing = StartAnimation("AirSmackDownNormalAnticipation", false, 0);	
					
				} else if (player.up) {
					mustCheckFacing = StartAnimation("StandingAttackNormalAnticipation", false, 0);
				} else if (player.left || player.right) {
					if (player.left) {
						Face(-1);
					} else if (player.right) {
						Face(1);
					}
					xI = 0;
					mustCheckFacing = StartAnimation("StandingAttackNormalAnticipation", false, 0);
					mustCheckFacing = false;
				} else {
					if ((player.right && transform.localScale.x > 0) || (player.left && transform.localScale.x < 0)) {
						mustCheckFacing = StartAnimation("StandingAttackNormalAnticipation", false, 0);
					} else {
						mustCheckFacing = StartAnimation("StandingAttackNormalAnticipation", false, 0);
					}
				}
			} else {
				CheckFacing();
				if (player.up) {
					mustCheckFacing = StartAnimation("AirAttackNormalAnticipation", false, 0);
					
					if (player.left) {
						Face(-1);
						mustCheckFacing = false;
					} else if (player.right) {
						mustCheckFacing = false;
						Face(1);
					}
					
				} else if (player.down) {
					mustCheckFacing = StartAnimation("AirSmackDownNormalAnticipation", false, 0);
					
					if (player.left) {
						Face(-1);
						mustCheckFacing = false;
					} else if (player.right) {
						mustCheckFacing = false;
						Face(1);
					}	
				} else if (player.left || player.right) {	
					if (player.left) {
						Face(-1);
					} else if (player.right) {
						Face(1);
					}
					mustCheckFacing = StartAnimation("AirAttackNormalAnticipation", false, 0);
					mustCheckFacing = false;
				} else {
					if ((player.right && transform.localScale.x > 0) || (player.left && transform.localScale.x < 0)) {
						mustCheckFacing = StartAnimation("AirAttackNormalAnticipation", false, 0);
					} else {
						mustCheckFacing = StartAnimation("AirAttackNormalAnticipation", false, 0);
					}
					
				}
				
			}
			// mustCheckFacing is true only when an anticipation actually started and no held
			// direction set the facing explicitly.
			if (mustCheckFacing) {
				CheckFacing();	
			}

		}
		else if (animator.GetCurrentAnimationName() == "LandForwardRoll" && player.down) {
			Debug.Log("Smackdown! ");
			StartAnimation("AirSmackDownNormalAnticipation", true, 0);	
		}	
		
		// charging is set even when nothing started, so the hold that follows still builds charge.
		charging = true;
	}

	public override void HoldAttack1() {
		if (charging) {
			// Charge grows by t, which follows Time.timeScale. At the 0.4 charge-up floor, one
			// real second adds only about 0.4 seconds of charge.
			chargeAttackTime += t;
		}
		base.HoldAttack1();
	}
	
	public override void ReleaseAttack1() {
		if (animator.CanReleaseAttack()) {
			base.ReleaseAttack1();
			if (charging) {
				string strikeName = GetStrikeAnimationName(true);
				
				Debug.Log("Strike Name !" + strikeName + "  current " + animator.GetCurrentAnimationName());
				// If neither the queue nor the current animation yields a strike, a new
				// anticipation is started first so that Strike has something to map.
				if (strikeName.Length < 2 && strikeName != animator.GetCurrentAnimationName()) {
					StartAttack1();
				}
			}
			Strike(0, true);	
		} else {
			delayedRelease = true;	
		}
		// Cleared in both branches, so a delayed retry from Update runs without the restart step
		// above.
		charging = false;
		
	}
	
	public override void PressSpecial1() {
		Debug.Log("Press Special ");
		if (stunTime <= 0) {
			if (player.left) {
				Face(-1);	
			} else if (player.right) {
				Face(1);	
			}
			// The bow is skipped while stunned. A held direction sets facing first.
			animator.PlayAnimation("Bow", 0, false);
		}
	}
	
	public override void FireGun() {
		Debug.Log("Fire Gun ");
		// Firing out of a roll is forced and cuts horizontal speed to a third, or to half when
		// firing down. Firing down near the ground adds 66 upward.
		if (animator.GetCurrentAnimationName() == "LandForwardRoll") {
			if (player.left) {
				Face (-1);	
			} else if (player.right) {
				Face (1);	
			}
			if (player.up) {
				StartAnimation("StandingFireGunUp", true, 0, false);	
				xI *= 0.33f;
			} else if (player.down) {
				StartAnimation("StandingFireGunDown", true, 0, false);
				if (y < groundHeight + 4) {
					yI += 66;
					xI *= 0.5f;
				}
			} else {
				StartAnimation("StandingFireGunStraight", true, 0, false);
				xI *= 0.33f;
			}
		} else {
			// Outside a roll, firing needs no stun and an animation that can be interrupted or
			// cancelled. The request is not forced, so it may be queued.
			if (stunTime <= 0) {
				if (animator.CanInterruptCurrentAnimation() || animator.CanCancelFrame()) {
					if (player.left) {
						Face (-1);	
					} else if (player.right) {
						Face (1);	
					}
					if (player.up) {
						StartAnimation("StandingFireGunUp", false, 0, false);	
					} else if (player.down) {
						StartAnimation("StandingFireGunDown", false, 0, false);
						if (y < groundHeight + 4) {
							yI += 66;
						}
					} else {
						StartAnimation("StandingFireGunStraight", false, 0, false);
					}
				}
			}
		}
	}

	public void ThrowDust() {
		if (health > 0) {
			ScreenFlash.Flash(0.5f);
			Sound.GetInstance().PlaySoundEffectAt(soundHolder.gunShots, soundHolder.gunShotVolume, transform.position);
			
			EffectsController.CreateDustAttack(x + transform.localScale.x * 8f, y + 26, (int)transform.localScale.x, transform.localScale.x * 50, 0f);	
			// Each dust throw moves one point of health into tempHealth, but only above 1. For
			// example, health 3 becomes 2 with one more tempHealth, and a fighter at 1 health
			// loses nothing.
			if (health > 1) {
				health--;
				tempHealth++;	
				tempHealthGainTimer = -1;
			}
		}
	}
	public void ThrowDustUp() {
		if (health > 0) {
			ScreenFlash.Flash(0.5f);
			Sound.GetInstance().PlaySoundEffectAt(soundHolder.gunShots, soundHolder.gunShotVolume, transform.position);
			
			EffectsController.CreateDustAttack(x + transform.localScale.x * 2f, y + 32, (int)transform.localScale.x, 0, 50);
			if (health > 1) {
				health--;
				tempHealth++;	
				tempHealthGainTimer = -1;
			}
		}			
	
		
	}
	public void ThrowDustDown() {
		if (health > 0) {
			ScreenFlash.Flash(0.5f);
			Sound.GetInstance().PlaySoundEffectAt(soundHolder.gunShots, soundHolder.gunShotVolume, transform.position);
			
			EffectsController.CreateDustAttack(x + transform.localScale.x * 2f, y + 32, (int)transform.localScale.x, 0, -50);	
			if (health > 1) {
				health--;
				tempHealth++;	
				tempHealthGainTimer = -1;
			}
		}			
		
		
	}
	/// <summary>
	/// The parameters share names with the fields, so this. assigns the fields. The reaction
	/// mirrors a live bullet hit in Damage, with 150 extra lift when airborne.
	/// </summary>
	public override void Knock(DamageType damageType, float xI, float yI) {
		if (actionState == ActionState.Falling) {
			StartAnimation("AirClashStun", true, 0);
			this.xI = xI * 1;
			this.yI = yI * 1 + 150;
		} else {
			StartAnimation("Bullet_Hit_In_Chest_and_Stagger", true, 0);
			this.xI = xI * 1;
			this.yI = yI * 1;
		}
		Face(-(int)Mathf.Sign(xI));
		if (yI > 0) {
			actionState = ActionState.Falling;
		}
	}
	
	public override void SetLosingHealth (bool losingHealth) {
		this.losingHealth = losingHealth;
	}
	
	
	public override void ReleaseSpecial1() {
		Debug.Log("Release Special ");
	}
	public override void StartJump() {
		base.StartJump();
		// Jump animations start only within 1 unit of the ground. Exactly one direction gives the
		// running jump. None, or both together, gives the straight jump.
		if (y - groundHeight < 1) {
			if ((player.left || player.right) && !(player.left && player.right)) {
				if (player.left) {
					Face(-1);	
				} 
				if (player.right) {
					Face(1);	
				}
				StartAnimation("JumpUp", true, 0);
				Sound.GetInstance().PlaySoundEffectAt(soundHolder.woodBlocks, 0.2f, transform.position);
			} else {
				StartAnimation("JumpStraightUp", true, 0);
				Sound.GetInstance().PlaySoundEffectAt(soundHolder.woodBlocks, 0.2f, transform.position);
			}
		}
	}
	
	
	public override void Jump() {
		base.Jump();
	// Within 6 units of the ground, a jump sets yI to jumpSpeed and makes the fighter airborne. A
	// held direction sets xI to full walkSpeed, and right wins when both are held because it is
	// applied last.
	if (y - groundHeight < 6) {
			CheckFacing();
			Sound.GetInstance().PlaySoundEffectAt(soundHolder.swoosh, 0.5f, transform.position);
			yI = jumpSpeed;
			EffectsController.CreateDustPlume(x + transform.localScale.x * -5, groundHeight, Mathf.Sign(xI + transform.localScale.x) * -4, 0f);

			jumpTime = 0;
			actionState = ActionState.Falling;
			if (player.left) {
				CheckFacing();
				xI = -walkSpeed;	
			}
			if (player.right) {
				CheckFacing();
				xI = walkSpeed;	
			}	
		}
		
	}

	public override void SetForce(float xForce, float yForce, bool additiveForce = false) {
		base.SetForce(xForce, yForce, additiveForce);
		// Any upward force makes the fighter airborne. A strong downward force near the ground
		// bounces: (50, -200) becomes (35, 120) with the fighter snapped to the ground.
		if (yForce > 0) {
			actionState = ActionState.Falling;	
		} else if (yForce < -100 && y - groundHeight < 5) {
			y = groundHeight;
			actionState = ActionState.Falling;
			yForce *= -0.6f;
			xForce *= 0.7f;
			CreateBounceDust();
		}
		if (yForce != 0 || xForce != 0) {
				
			// Additive mode cancels downward motion before adding upward force, so a lift is never
			// swallowed by the fall. A zero force leaves the velocity untouched.
			if (additiveForce) {
				xI += xForce;
				if (yForce > 0 && yI < 0) {
					yI = 0;	
				}
				yI += yForce;

			} else {
				xI = xForce;
				yI = yForce;
			}	
		}
		
	}

	/// <summary>
	/// For example, a clamp of 100 turns an xI of -150 into -100 and leaves 80 unchanged.
	/// </summary>
	public override void ClampXForce(float clampXForce)
	{
		xI = Mathf.Clamp(xI, -clampXForce, clampXForce);
	}

	protected override void Land() {
		delayedRelease = false;
		CheckFacing();
		// A hard fall while stunned (yI below -200) kicks up dust on both sides.
		if (Stunlocked() && yI < -200) {
			CreateBounceDust();	
			
		}
		// A knocked-down fighter landing faster than 1.2 walkSpeed (144 at 120) bounces into a
		// tumble. With xI 200 and yI -150, yI becomes 90 + 80 = 170 and xI becomes 60.
		if (Mathf.Abs(xI) > walkSpeed * 1.2f && animator.GetCurrentAnimationName() == "KnockedDown" && !isDecapitated) {
			StartAnimation("BackTumble", true, 0);		
			yI *= -0.6f;
			yI += Mathf.Abs(xI) * 0.4f;
			xI *= 0.3f;
			Sound.GetInstance().PlaySoundEffectAt(soundHolder.daikoDrums, 0.3f, this.transform.position);
		} else if (yI < -220 && animator.GetCurrentAnimationName() == "KnockedDown" && !isDecapitated) {
			StartAnimation("KnockedDown", true, 0);		
			yI *= -0.6f;
			xI *= 0.6f;
			Sound.GetInstance().PlaySoundEffectAt(soundHolder.kettleDrums, 0.6f, this.transform.position);
		} else {
			// Otherwise the fighter settles: horizontal motion stops and a landing pose is chosen.
			// Stunned fighters get a knocked-down, headless or corpse pose depending on health and
			// head.
			base.Land();
			recoveredFalling = false;
			xI = 0;
			if (Stunlocked()) {
				if (health > 0) {
					StartAnimation("LandKnockedDown", true, 0);		
				} else if (isDecapitated) {
					StartAnimation("LandKnockedDecapitated", true, 0);		
				} else {
					StartAnimation("LandKnockedDead", true, 10);
				}
			} else {
				StartAnimation("Land", false, 0);		
			}
		}
	}

	/// <summary>
	/// Two plumes 12 units apart on either side, moving outward.
	/// </summary>
	private void CreateBounceDust() {
		EffectsController.CreateDustPlume(x + 12, groundHeight, 4f, 0f);
		EffectsController.CreateDustPlume(x - 12, groundHeight, -4f, 0f);
		
		
	}
	
	public override void HoldUp() {
		base.HoldUp();
		// Holding up keeps the jump from losing speed, but only while jumpTime is still positive.
		if (jumpTime > 0 && yI < jumpSpeed) {
			yI = jumpSpeed;	
		}
	}
	public override void ReleaseUp() {
		base.ReleaseUp();
		jumpTime = 0;
	}
	
	public override void PressDown() {
		// Ground height is refreshed before the check. A roll then needs an Idle state, a held
		// direction and a running or dashing animation.
		groundHeight = GetGroundHeight();
		if (actionState == ActionState.Idle && y < groundHeight + 3) {
			if (player.left || player.right) {
				if (animator.GetCurrentAnimationName() == "RunForward" || animator.GetCurrentAnimationName() == "DashForward") {
					animator.PlayAnimation("LandForwardRoll", 0, false);
				}	
			}
		}
	}
	
	/// <summary>
	/// A second press within 0.2 real seconds boosts. The boost sets the time to -1, so a third
	/// quick press starts a new pair rather than boosting again.
	/// </summary>
	protected float lastPressLeftTime = 0;
	protected float lastPressRightTime = 0;
	public override void PressLeft() {
		if (Time.realtimeSinceStartup - lastPressLeftTime < 0.2f) {
			BoostLeft();				
		} else {
			lastPressLeftTime = Time.realtimeSinceStartup;	
		}
		HoldLeft();
	}
	/// <summary>
	/// The dash name depends on facing: moving left while facing left (negative scale) is a forward
	/// dash. When the frame cannot be cancelled, a double tap serves as a stun recovery instead.
	/// </summary>
	public override void BoostLeft () {
		if (animator.CanCancelFrame()) {
			CheckFacing();
			StartAnimation(transform.localScale.x < 0 ? "DashForward" : "DashBackward", true, 0, false);
			lastPressLeftTime = -1;
			Sound.GetInstance().PlaySoundEffectAt(soundHolder.swooshQuick, 0.5f, transform.position);
			lastPressLeftTime = -1;
		} else if (Stunlocked() && health > 0 && Time.realtimeSinceStartup - firstHitTime > timeBeforeRecovery) {
			RecoverFromFalling(-1, 0);
		}
	}
	
	public override void PressRight() {
		if (Time.realtimeSinceStartup - lastPressRightTime < 0.2f) {
			BoostRight();				
		} else {
			lastPressRightTime = Time.realtimeSinceStartup;	
		}
		HoldRight();
	}
	
	public override void BoostRight () {
		if (animator.CanCancelFrame()) {
			CheckFacing();
			StartAnimation(transform.localScale.x > 0 ? "DashForward" : "DashBackward", true, 0, false);
			lastPressRightTime = -1;
			Sound.GetInstance().PlaySoundEffectAt(soundHolder.swooshQuick, 0.5f, transform.position);
			lastPressRightTime = -1;
		} else if (Stunlocked() && health > 0 && Time.realtimeSinceStartup - firstHitTime > timeBeforeRecovery) {
			RecoverFromFalling(1, 0);
		}
	}

	public override void HoldLeft() {
		base.HoldLeft();
		// On the ground, moving toward the facing direction uses full walkSpeed, while
		// backpedalling uses 51 percent. In the air, steering adds 0.4 walkSpeed per second (48 at
		// 120), allowed after a recovery even when the animator forbids movement.
		if (actionState != ActionState.Falling && animator.CanMove()) {
			if (transform.localScale.x < 0) {
				xI = -walkSpeed;
			} else {
				xI = -walkSpeed * 0.51f;	
			}
			CheckFacing();
		} else if (actionState == ActionState.Falling) {
			if (animator.CanMove() || recoveredFalling) {
				xI += -walkSpeed * 0.4f * t;
			}
		}
	}
	public override void HoldRight() {
		base.HoldRight();
		if (actionState != ActionState.Falling && animator.CanMove()) {
			if (transform.localScale.x > 0) {
				xI = walkSpeed;
			} else {
				xI = walkSpeed * 0.51f;	
			}	
			CheckFacing();
		} else 	if (actionState == ActionState.Falling) {
			if (animator.CanMove() || recoveredFalling) {
				xI += walkSpeed * 0.4f * t;										
			}
		}
	}
	public void Face(int direction) {
		// The whole scale is replaced, so the direction must be 1 or -1 to mirror without
		// resizing.
		transform.localScale = new Vector3(direction, 1, 1);
	}

	public void Footstep() {
		// Footsteps are silent when no sound instance exists or during the round-end fanfare.
		if (Sound.GetInstance() != null && !HeroController.instance.doingRoundEndFanfare) {
			Sound.GetInstance().PlaySoundEffectAt(soundHolder.footsteps, soundHolder.footStepVolume, transform.position);
		}
	}

	public override void RestoreHonour() {
		hasFullHonour = true;
		losingHealth = false;
		// Max health is raised to one above the baseline only if it is not already above it.
		// tempHealth then fills the gap: with a baseline of 5 and health at 3, max becomes 6 and
		// tempHealth 3.
		if (maxHealth <= originalMaxHealth) {
			maxHealth = originalMaxHealth + 1;
		}
		
		if (health < maxHealth) {
			tempHealth = maxHealth - health;
		}
	}

	public override bool HasHonour() {
		return hasFullHonour;
	}

	public override void ReduceHonour() {
		hasFullHonour = false;
	}
}
