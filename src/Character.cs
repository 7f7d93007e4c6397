/*
 * Runs a fighter's per-frame physics, health and hit feedback on top of Unit. Each Update first
 * ends any expired hit stutter, then computes a clamped, locally scaled step t. It applies damping
 * and gravity for the current action state, resolves ceiling, wall and floor collisions by
 * raycast, and then integrates and snaps the position. Damage moves lost health into tempHealth,
 * which RunHealth later drains or turns back into health; time stutters, echoing sounds and a
 * delayed blood spurt add feedback. Many input and attack methods are empty virtual hooks for
 * subclasses.
 */
using UnityEngine;
using System;

public class Character : Unit
{
	public float headHeight = 8;
	public float waistHeight = 4;
	public float toeHeight = 2;

	/// <summary>
	/// Step length for this frame, set in Update and used by every movement and timer calculation
	/// below.
	/// </summary>
	protected float t;

	[HideInInspector]
	public float xI;
	[HideInInspector]
	public float yI;
	[HideInInspector]
	public float xIBlast;
	/// <summary>
	/// Grid cell on a 16-unit grid, recomputed in ConstrainToWalls; for example x = 20 gives
	/// collumn (20 + 8) / 16 = 1.
	/// </summary>
	protected int row;
	protected int collumn;

	protected float groundHeight;
	/// <summary>
	/// Set in ReduceHealth; RunHealth measures from it before draining or restoring tempHealth.
	/// </summary>
	protected float lastDamageTime;
	[HideInInspector]
	public float chargeAttackTime;
	[HideInInspector]
	public float stunTime = 0;
	[HideInInspector]
	public float killingBlowTime = 0;

	[HideInInspector]
	public bool losingHealth;

	/// <summary>
	/// Guards Death so HeroController.Death runs once per character.
	/// </summary>
	protected bool isDead;

	public ActionState actionState = ActionState.Idle;
	protected Player player;

	protected CharacterAnimator animator;

	protected LayerMask groundLayer;
	protected LayerMask ladderLayer;
	protected LayerMask platformLayer;
	/// <summary>
	/// Shared out-parameter for every raycast; each use reads it right after its own cast.
	/// </summary>
	protected RaycastHit raycastHit;

	/// <summary>
	/// Stays at 1 normally; LocalTimeStutter drops it to 0.01 until timeRestart passes.
	/// </summary>
	protected float localTimeScale = 1;

	public SoundHolder soundHolder;

	public Color bloodColor = Color.red;

	/// <summary>
	/// Set by BloodSpurt and consumed tick by tick in RunBloodSpurt.
	/// </summary>
	protected float bloodFlowCounter;
	protected int bloodFlowCount;
	protected bool hasBloodSpurted;

	public HealthSpirits healthHolderPrefab;
	protected HealthSpirits healthHolder;

	public SpriteRenderer shadow;

	protected float lastEchoTime;
	protected float echoVolume;
	protected bool echoing;
	protected AudioClip echoClip;
	/// <summary>
	/// Each echo first subtracts this and then multiplies by echoVolumeReductionM. From a start
	/// volume of 1 that gives 0.64, 0.352 and 0.1216; the next step goes negative, so three echoes
	/// follow the first play.
	/// </summary>
	public float echoVolumeReduction = .2f;
	public float echoVolumeReductionM = .8f;
	public float echoDelay = .25f;

	protected float timeRestart;

	protected override void Awake ()
	{
		base.Awake ();

		// NameToLayer gives a layer index; shifting 1 by it builds the single-layer bit mask the
		// raycasts need.
		groundLayer = 1 << LayerMask.NameToLayer("Ground");
		ladderLayer = 1 << LayerMask.NameToLayer("Ladder");
		platformLayer = 1 << LayerMask.NameToLayer("Platform");

		tempHealth = 0;

		health = maxHealth;

		// GetGroundHeight reads player.down every frame, so this component has to be present.
		player = GetComponent<Player>();
	}

	protected override void Start ()
	{
		base.Start ();

		// Spawned here rather than in Awake; it is hidden while the character is invulnerable.
		healthHolder = Instantiate(healthHolderPrefab, transform.position, Quaternion.identity);
		healthHolder.hero = this;
		if (invulnerable)
		{
			healthHolder.gameObject.SetActive(false);
		}

		// Spawns more than 10 units above the ground start falling; otherwise y snaps onto the
		// ground, even when the ground is slightly higher.
		groundHeight = GetGroundHeight ();
		if (groundHeight < y - 10)
		{
			actionState = ActionState.Falling;
		}
		else
		{
			y = groundHeight;
		}

		// Out-of-bounds spawns are moved to a fixed x per player number 0 to 3; other numbers keep
		// their x.
		if (x > LevelController.instance.outOfBoundsDistance ||
			x < -LevelController.instance.outOfBoundsDistance)
		{
			if (playerNum == 0)
			{
				x = -70;
			}
			if (playerNum == 1)
			{
				x = 70;
			}
			if (playerNum == 2)
			{
				x = 35;
			}
			if (playerNum == 3)
			{
				x = -35;
			}
		}

		// Unparented so the shadow no longer follows the character's transform.
		shadow.transform.parent = null;
	}

	protected override void Update ()
	{
		base.Update ();

		// Runs before t is computed, so a finished stutter already uses the full time scale this
		// frame.
		RunTime();

		// The cap keeps one step no longer than about a 30 fps frame, so a long frame cannot move
		// the character through walls in one step.
		t = Mathf.Clamp (Time.deltaTime * localTimeScale, 0, .0334f);

		// Velocities are updated first; RunMovement then uses them for the collision checks and
		// the position step.
		CalculateMovement ();

		RunMovement ();

		RunHealth();

		RunBloodSpurt();

		RunEchoes();
	}

	protected virtual void RunTime()
	{
		// Compared against Time.time, so stutter durations are in real game seconds and are not
		// slowed by the stutter itself.
		if (localTimeScale < 1 && timeRestart < Time.time)
		{
			localTimeScale = 1;
		}
	}

	protected virtual void RunEchoes()
	{
		if (echoing)
		{
			// Local copies, so the halving during the round-end fanfare never changes the fields.
			var echoVolumeReduction = this.echoVolumeReduction;
			var echoVolumeReductionM = this.echoVolumeReductionM;
			var echoDelay = this.echoDelay;

			if (HeroController.instance.doingRoundEndFanfare)
			{
				echoVolumeReduction *= .5f;
				echoVolumeReductionM *= .5f;
				echoDelay *= .5f;
			}
			if (Time.time >= lastEchoTime + echoDelay)
			{
				lastEchoTime = Time.time;
				echoVolume -= echoVolumeReduction;
				echoVolume *= echoVolumeReductionM;
				if (echoVolume > 0)
				{
					Sound.GetInstance().PlaySoundEffectAt(echoClip, echoVolume, transform.position);
				}
				else
				{
					echoing = false;
				}
			}
		}
	}

	protected virtual void RunBloodSpurt()
	{
		// After BloodSpurt's 1.3 s delay, which runs in local time, it runs one tick per 0.0334 s
		// until all 20 ticks are used.
		if (bloodFlowCount > 0)
		{
			bloodFlowCounter -= t;
			if (bloodFlowCounter <= 0)
			{
				// The audience reacts once per spurt, at the body and 60 units to each side.
				if (!hasBloodSpurted)
				{
					hasBloodSpurted = true;
					AudienceController.DoSomethingCool(x);
					AudienceController.DoSomethingCool(x - 60);
					AudienceController.DoSomethingCool(x + 60);
				}

				bloodFlowCounter += .0334f;
				bloodFlowCount --;

				// The spray chance falls with each tick: the first tick leaves a count of 19, a
				// chance of 0.76, and the last leaves 0, a chance of 0.
				if (UnityEngine.Random.value < bloodFlowCount * .04f)
				{
					for (var i = 0; i < 2; i ++)
					{
						// Sprays go up at 150, sideways at 20 + count * 2.5 with the sign of
						// localScale.x (67.5 at count 19), plus up to 30 of random jitter.
						var pos = Vector3.up * 150 + Vector3.right * ( 20 + (bloodFlowCount) * 2.5f ) * transform.localScale.x + UnityEngine.Random.onUnitSphere * 30;
						pos.z = 0;
						EffectsController.CreateBloodEffect(x, y + 4, pos.x, pos.y, bloodColor);
					}
				}
			}
		}
	}

	public override void Damage (DamageObject damageObject)
	{
		if (invulnerable)
		{
			return;
		}

		// Taken before base.Damage and ReduceHealth change anything, so the killing-blow check
		// below compares before and after this hit.
		var startingHealth = health;
		var playerGravesRemaining = HeroController.PlayerGravesRemaining(playerNum);

		base.Damage (damageObject);
		ReduceHealth(damageObject.damage);

		losingHealth = true;

		for (var i = 0; i < 1; i ++)
		{
			var z = UnityEngine.Random.onUnitSphere * damageObject.force * .4f;
			z.z = 0;
			EffectsController.CreateBloodEffect(x, y + 12, damageObject.direction.x + z.x, 130 + damageObject.direction.y + z.y, bloodColor);
			EffectsController.CreateBloodSprayEffect(x, y + 12, damageObject.direction.x * .5f + z.x * .5f, 45 + damageObject.direction.y * .5f + z.y * .5f, bloodColor);
			EffectsController.CreateBlood(playerNum, 160, x, y + 12, damageObject.direction.x * 1.3f, 60 + damageObject.direction.y * 1.3f, 120, bloodColor);
		}

		if (damageObject.damageType != DamageType.OutOfBounds)
		{
			// The slash direction replaces direction on the damage object itself, so the death
			// blood below also uses it.
			if (damageObject.damageSlashDirection != Vector3.zero)
			{
				damageObject.direction = damageObject.damageSlashDirection.normalized;
			}
			EffectsController.CreateSlashEffect(damageObject.damageCentre.x, damageObject.damageCentre.y, (Vector2)(damageObject.direction + ObnozoMath.RandomPointOnCircle() * 0.15f));
		}

		// The killing-blow branch runs only for the hit that takes health from above zero to zero
		// or below.
		if (startingHealth > 0 && health <= 0)
		{
			if (damageObject.damageType != DamageType.OutOfBounds)
			{
				for (var i = 0; i < 1; i ++)
				{
					var z = UnityEngine.Random.onUnitSphere * damageObject.force * .8f;
					z.z = 0;
					EffectsController.CreateBloodEffect(x, y + 12, damageObject.direction.x * .5f + z.x, 130 + damageObject.direction.y * .5f + z.y, bloodColor);
					EffectsController.CreateBloodSprayEffect(x, y + 12, damageObject.direction.x * .33f + z.x * .5f, 45 + damageObject.direction.y * .33f + z.y * .5f, bloodColor);
					EffectsController.CreateBlood(playerNum, 24, x, y + 12, damageObject.direction.x * .5f, 60 + damageObject.direction.y * .5f, 180, bloodColor);
				}

				// While graves remain, the kill gets a 0.2 s stutter; otherwise a 0.5 s stutter
				// and double-volume hit echo.
				if (playerGravesRemaining > 0)
				{
					if (damageObject.attacker != null)
					{
						damageObject.attacker.LocalTimeStutter(.2f);
					}
					LocalTimeStutter(.2f);
					Echo(soundHolder.hitSounds[UnityEngine.Random.Range(0, soundHolder.hitSounds.Length)], soundHolder.hitVolume);
				}
				else
				{
					if (damageObject.attacker != null)
					{
						damageObject.attacker.LocalTimeStutter(.5f);
					}
					LocalTimeStutter(.5f);
					Echo(soundHolder.hitSounds[UnityEngine.Random.Range(0, soundHolder.hitSounds.Length)], soundHolder.hitVolume * 2);
				}

				Debug.Log("DesthScreeam");
				if (soundHolder.deathScreams.Length > 0)
				{
					Echo(soundHolder.deathScreams[UnityEngine.Random.Range(0, soundHolder.deathScreams.Length)], soundHolder.deathScreamVolume);
				}

				Sound.GetInstance().PlaySoundEffectAt(soundHolder.daikoDrums, 1, transform.position);
			}
			else
			{
				if (damageObject.attacker != null)
				{
					damageObject.attacker.LocalTimeStutter(.2f);
				}
				LocalTimeStutter(.2f);
				Sound.GetInstance().PlaySoundEffectAt(soundHolder.daikoDrums, 1, transform.position);

				Debug.Log("DesthScreeam");
				if (soundHolder.deathScreams.Length > 0)
				{
					Echo(soundHolder.deathScreams[UnityEngine.Random.Range(0, soundHolder.deathScreams.Length)], soundHolder.deathScreamVolume * .7f);
				}
			}
		}
		else
		{
			// A non-lethal hit stutters longer the more health is pending; with maxHealth 4 and
			// tempHealth 2 it lasts 0.25 + 0.2 * 2 / 4 = 0.35 s, for both fighters.
			var time = .25f + .2f * tempHealth/maxHealth;
			LocalTimeStutter(time);
			if (damageObject.attacker != null)
			{
				damageObject.attacker.LocalTimeStutter(time);
			}
			if (damageObject.damageType != DamageType.OutOfBounds)
			{
				Sound.GetInstance().PlaySoundEffectAt(soundHolder.hitSounds, soundHolder.hitVolume * .4f, transform.position);
				Sound.GetInstance().PlaySoundEffectAt(soundHolder.daikoDrums, .5f, transform.position);
			}
		}

		// Rumble starts at 0.1 with tempHealth 2 and grows by 0.15 per extra point, up to 0.7 at
		// tempHealth 6 or more.
		if (tempHealth > 1)
		{
			ScreenShake.Shake(ScreenShakeType.Rumble, .1f + Mathf.Clamp(.15f * (tempHealth - 2), 0, .6f));
		}
	}

	/// <summary>
	/// A new call overwrites timeRestart, so the latest duration wins even if it is shorter than a
	/// running stutter.
	/// </summary>
	public virtual void LocalTimeStutter(float duration)
	{
		localTimeScale = .01f;
		timeRestart = Time.time + duration;
	}

	/// <summary>
	/// CharacterAnimator uses this so animation slows during a stutter too.
	/// </summary>
	public virtual float GetLocalTimeScale()
	{
		return localTimeScale;
	}

	/// <summary>
	/// Plays the clip at once and restarts the echo chain, replacing any echo still running.
	/// </summary>
	protected virtual void Echo(AudioClip clip, float startVolume)
	{
		echoClip = clip;
		lastEchoTime = Time.time;
		echoVolume = startVolume;
		echoing = true;
		Sound.GetInstance().PlaySoundEffectAt(echoClip, echoVolume, transform.position);
	}

	public virtual void BloodSpurt()
	{
		bloodFlowCount = 20;
		bloodFlowCounter = 1.3f;
		// The layer change takes the body off its current layer for whatever uses the MiddleGround
		// layer.
		gameObject.layer = LayerMask.NameToLayer("MiddleGround");
		Sound.GetInstance().PlaySoundEffectAt(soundHolder.deathGongSounds, .6f, transform.position);
	}

	/// <summary>
	/// Resets both timers, so the next loss or gain waits a full interval again.
	/// </summary>
	protected virtual void ReduceTempHealth()
	{
		tempHealth --;
		tempHealthLossTimer = 0;
		tempHealthGainTimer = 0;
	}

	protected virtual void RunHealth()
	{
		stunTime -= t;
		killingBlowTime -= t;

		// After death, one spirit pops about every 0.14 s until tempHealth is empty.
		if (health <= 0 )
		{
			tempHealthLossTimer += t;
			if (tempHealthLossTimer > .14f && tempHealth > 0)
			{
				ReduceTempHealth();
				healthHolder.PopSpirit();
			}
		}
		else if (tempHealth > 0)
		{
			// While damage keeps coming within 1 s, the drain timer stays at zero. After a 1 s
			// lull, one point of tempHealth is lost every 1.5 s.
			if (losingHealth)
			{
				if (Time.time - lastDamageTime > 1)
				{
					tempHealthLossTimer += t;
					if (tempHealthLossTimer > 1.5f && tempHealth > 0)
					{
						ReduceTempHealth();
						healthHolder.PopSpirit();
						if (tempHealth == 0)
						{
							losingHealth = false;
						}
					}
				}
				else
				{
					tempHealthLossTimer = 0;
				}
			}
			else
			{
				// With no drain pending, one point of tempHealth turns back into health every
				// second, once 0.25 s have passed since the last hit.
				if (Time.time - lastDamageTime > .25f)
				{
					if (killingBlowTime > 0)
					{
						tempHealthGainTimer += t;
						if (tempHealthGainTimer > 1 && tempHealth > 0)
						{
							ReduceTempHealth();
							health ++;
							Sound.GetInstance().PlaySoundEffectAt(soundHolder.doumbek, .8f, transform.position);
						}
					}
					else
					{
						tempHealthGainTimer += t;
						if (tempHealthGainTimer > 1 && tempHealth > 0)
						{
							ReduceTempHealth();
							health ++;
							Sound.GetInstance().PlaySoundEffectAt(soundHolder.doumbek, .8f, transform.position);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Lost health moves into tempHealth, capped so the two together never exceed maxHealth. For
	/// example, with maxHealth 5, health 3, tempHealth 2 and 2 damage, health becomes 1 and
	/// tempHealth 4. Death is called on every lethal call, and isDead keeps it to one effect.
	/// </summary>
	public override void ReduceHealth(int damage)
	{
		var originalHealth = health;
		health -= damage;
		if (health < 0)
		{
			health = 0;
		}
		tempHealth += (originalHealth - health);
		if (tempHealth + health > maxHealth)
		{
			tempHealth = maxHealth - health;
		}
		lastDamageTime = Time.time;
		if (health <= 0)
		{
			Death();
		}

		tempHealthGainTimer = 0;
		tempHealthLossTimer = 0;
	}

	protected virtual void Death()
	{
		if (!isDead)
		{
			isDead = true;
			AudienceController.DoSomethingCool(x);
			HeroController.Death(playerNum);
		}
	}

	protected virtual void CalculateMovement()
	{
		switch (actionState)
		{
		case ActionState.Idle:
			// Damping scales with t; at t = 0.0334 the idle factor is about 0.5, halving xI each
			// frame.
			xI *= 1 - t * 15f;
			if (Mathf.Abs(y - groundHeight) > 2)
			{
				actionState = ActionState.Falling;
				ApplyGravity();
			}
			break;
		case ActionState.Dead:
			if (Mathf.Abs(y - groundHeight) < 2)
			{
				xI *= 1 - t * 5;
				ApplyGravity();
			}
			else
			{
				xI *= 1 - t * 2;
			}
			break;
		case ActionState.Tumbling:
			xI *= 1 - t * 2;
			ApplyGravity();
			break;
		case ActionState.Falling:
			xI *= 1 - t * 1;
			ApplyGravity();
			break;
		default:
			ApplyGravity();
			break;
		}
	}

	protected virtual void ApplyGravity()
	{
		// A punch charge-up gets weaker gravity and its own drag; other states use 700 scaled by
		// the animator's multiplier, with drag only once falling faster than 200.
		if (actionState == ActionState.PunchChargeUp)
		{
			yI -= 400 * t;
			yI *= 1 - t * 2;
		}
		else
		{
			yI -= 700 * t * animator.GetGravityM();
			if (yI < -200)
			{
				yI *= 1 - t * 2;
			}
		}
	}

	protected virtual void RunMovement()
	{
		// Refreshed every frame; outside Falling, ground more than 1 unit below starts a fall.
		groundHeight = GetGroundHeight ();
		if (actionState != ActionState.Falling)
		{
			if (groundHeight < y - 1)
			{
				StartFalling();
			}
		}

		// Constraints run before the step, so each one tests the move this frame's velocity is
		// about to make.
		ConstrainToCeiling();
		ConstrainToWalls ();
		ConstrainToFloor ();

		y += yI * t;

		x += xI * t + xIBlast * t;
		xIBlast *= 1 - t * 6;
		if (Mathf.Abs(xIBlast) < 40)
		{
			xIBlast = 0;
		}

		SetPosition();
	}

	protected virtual void StartFalling()
	{
		actionState = ActionState.Falling;
	}

	protected virtual void SetPosition()
	{
		if (health > 0)
		{
			// Snaps to half units; x = 10.3 gives Mathf.Round(20.6) / 2 = 10.5. Dead characters
			// are placed at z 1 instead of 0.
			transform.position = new Vector3 (Mathf.Round (x * 2) / 2, Mathf.Round (y * 2) / 2, 0);
		}
		else
		{
			transform.position = new Vector3 (Mathf.Round (x * 2) / 2, Mathf.Round (y * 2) / 2, 1);
		}
	}

	public bool IsJustAboveGround(float justHeight)
	{
		return y < groundHeight + justHeight && yI < 0;
	}

	/// <summary>
	/// Ladders count as ground except while climbing or moving up, and platforms except while the
	/// player holds down. Five rays run from y + 7 down 540 units, and the highest hit wins; -200
	/// is returned when none hit. While falling, only the centre ray and the rays on the side xI
	/// points to are cast.
	/// </summary>
	protected float GetGroundHeight()
	{
		var mask = groundLayer;
		if (actionState != ActionState.ClimbingLadder && yI <= 0)
		{
			mask = mask | ladderLayer;
		}
		if (!player.down)
		{
			mask = mask | platformLayer;
		}
		var height = -200f;

		if (xI > 0 || actionState != ActionState.Falling)
		{
			if (Physics.Raycast(new Vector3 (x + 3, y + 7, 0), Vector3.down, out raycastHit, 540, mask))
			{
				if (raycastHit.point.y > height)
				{
					height = raycastHit.point.y;
				}
			}
			if (Physics.Raycast(new Vector3 (x - 1, y + 7, 0), Vector3.down, out raycastHit, 540, mask))
			{
				if (raycastHit.point.y > height)
				{
					height = raycastHit.point.y;
				}
			}
		}
		if (xI < 0 || actionState != ActionState.Falling)
		{
			if (Physics.Raycast(new Vector3 (x - 3, y + 7, 0), Vector3.down, out raycastHit, 540, mask))
			{
				if (raycastHit.point.y > height)
				{
					height = raycastHit.point.y;
				}
			}
			if (Physics.Raycast(new Vector3 (x + 1, y + 7, 0), Vector3.down, out raycastHit, 540, mask))
			{
				if (raycastHit.point.y > height)
				{
					height = raycastHit.point.y;
				}
			}
		}
		if (Physics.Raycast(new Vector3 (x, y + 7, 0), Vector3.down, out raycastHit, 540, mask))
		{
			if (raycastHit.point.y > height)
			{
				height = raycastHit.point.y;
			}
		}

		return height;
	}

	protected bool ConstrainToFloor()
	{
		// Fires only when moving down and the next step would cross the ground.
		if (yI <= 0 && (y + yI * t) < groundHeight)
		{
			if (actionState == ActionState.Falling || actionState == ActionState.Dead || actionState == ActionState.KnockedDown)
			{
				Land();
			}
			HitTerrain(false, true);
			// Checked again because a HitTerrain override may change yI before the snap.
			if (yI <= 0)
			{
				y = groundHeight;
				yI = 0;
			}
			return true;
		}

		return false;
	}

	/// <summary>
	/// Empty hook; the flags say whether the x or y axis hit terrain.
	/// </summary>
	protected virtual void HitTerrain(bool xAxis, bool yAxis)
	{

	}

	protected virtual void Land()
	{
		if (actionState != ActionState.Dead)
		{
			actionState = ActionState.Idle;
		}
		yI = 0;

		if (health > 0)
		{
			Sound.GetInstance().PlaySoundEffectAt(soundHolder.kettleDrums, .6f, transform.position);
		}
		else
		{
			Sound.GetInstance().PlaySoundEffectAt(soundHolder.victoryBodyImpacts, .15f, transform.position);
		}
	}

	/// <summary>
	/// Two rays go up from y + 2; a hit below the head top pushes the character down under it. The
	/// return value is always false.
	/// </summary>
	protected virtual bool ConstrainToCeiling()
	{
		if (yI >= 0)
		{
			if (Physics.Raycast(new Vector3 (x + 2, y + 2, 0), Vector3.up, out raycastHit, headHeight + 48, groundLayer))
			{
				if (raycastHit.point.y < y + headHeight)
				{
					y = raycastHit.point.y - headHeight;
					HitTerrain(false, true);
					HitHead();
				}
			}
			if (Physics.Raycast(new Vector3 (x - 2, y + 2, 0), Vector3.up, out raycastHit, headHeight + 48, groundLayer))
			{
				if (raycastHit.point.y < y + headHeight)
				{
					y = raycastHit.point.y - headHeight;
					HitTerrain(false, true);
					HitHead();
				}
			}
		}

		return false;
	}

	protected virtual void HitHead()
	{
		yI = 0;
	}

	/// <summary>
	/// Per side it checks the waist, toe and head - 2 heights, stopping at the first ray that
	/// blocks, with a half-width of 5. For example, moving left with x = 20, xDistance -2 and a
	/// wall at 16: 16 &gt; 13 blocks, and x becomes 21, so the left edge at 16 touches the wall.
	/// </summary>
	protected bool ConstrainToWalls()
	{
		var xDistance = xI * t;
		var xWidth = 5;

		row = (int)((y + 16) / 16);
		collumn = (int)((x + 8) / 16);
		if (Physics.Raycast(new Vector3 (x + 2, y + waistHeight, 0), Vector3.left, out raycastHit, 16, groundLayer) && xDistance < 0)
		{
			if (raycastHit.point.x > x - xWidth + xDistance)
			{
				// A punching character keeps its velocity and reports the hit through HitTerrain;
				// otherwise xI shrinks to a tiny value of the same sign.
				if (actionState == ActionState.Punching)
				{
					HitTerrain(true, false);
				}
				else
				{
					xI = -.01f;
				}
				xDistance = raycastHit.point.x - (x - xWidth);
				x += xDistance;
				return true;
			}
		}
		if (Physics.Raycast(new Vector3 (x + 2, y + toeHeight, 0), Vector3.left, out raycastHit, 16, groundLayer) && xDistance < 0)
		{
			if (raycastHit.point.x > x - xWidth + xDistance)
			{
				if (actionState == ActionState.Punching)
				{
					HitTerrain(true, false);
				}
				else
				{
					xI = -.01f;
				}
				xDistance = raycastHit.point.x - (x - xWidth);
				x += xDistance;
				return true;
			}
		}
		if (xDistance < 0 && Physics.Raycast(new Vector3 (x + 2, y + headHeight - 2, 0), Vector3.left, out raycastHit, 16, groundLayer))
		{
			if (raycastHit.point.x > x - xWidth + xDistance)
			{
				if (actionState == ActionState.Punching)
				{
					HitTerrain(true, false);
				}
				else
				{
					xI = -.01f;
				}
				xDistance = raycastHit.point.x - (x - xWidth);
				x += xDistance;
				return true;
			}
		}
		if (Physics.Raycast(new Vector3 (x - 2, y + waistHeight, 0), Vector3.right, out raycastHit, 16, groundLayer) && xDistance > 0)
		{
			if (raycastHit.point.x < x + xWidth + xDistance)
			{
				if (actionState == ActionState.Punching)
				{
					HitTerrain(true, false);
				}
				else
				{
					xI = .01f;
				}
				xDistance = raycastHit.point.x - (x + xWidth);
				x += xDistance;
				return true;
			}
		}
		if (Physics.Raycast(new Vector3 (x - 2, y + toeHeight, 0), Vector3.right, out raycastHit, 16, groundLayer) && xDistance > 0)
		{
			if (raycastHit.point.x < x + xWidth + xDistance)
			{
				if (actionState == ActionState.Punching)
				{
					HitTerrain(true, false);
				}
				else
				{
					xI = .01f;
				}
				xDistance = raycastHit.point.x - (x + xWidth);
				x += xDistance;
				return true;
			}
		}
		if (xDistance > 0 && Physics.Raycast(new Vector3 (x - 2, y + headHeight - 2, 0), Vector3.right, out raycastHit, 16, groundLayer))
		{
			if (raycastHit.point.x < x + xWidth + xDistance)
			{
				if (actionState == ActionState.Punching)
				{
					HitTerrain(true, false);
				}
				else
				{
					xI = .01f;
				}
				xDistance = raycastHit.point.x - (x + xWidth);
				x += xDistance;
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Overwrites both velocities, which the flat drag of the Falling state then carries.
	/// </summary>
	public override void Knock(DamageType damageType, float xI, float yI)
	{
		base.Knock(damageType, xI, yI);
		this.xI = xI * 1;
		this.yI = yI * 1;
		actionState = ActionState.Falling;
	}

	/// <summary>
	/// From here on, most input, attack and movement methods are empty hooks that do nothing unless
	/// a subclass overrides them.
	/// </summary>
	public virtual void MouseDown()
	{

	}

	public virtual void PunchTowards(Vector3 position)
	{

	}

	public virtual void Punch(Vector3 direction)
	{

	}

	public virtual void EndAttack()
	{

	}

	public virtual void Idle()
	{
		actionState = ActionState.Idle;
	}

	public virtual void StartJump()
	{

	}

	public virtual void Jump()
	{

	}

	public virtual void HoldUp()
	{

	}

	public virtual void SetForce(float xForce, float yForce, bool additiveForce = false)
	{

	}

	public virtual void ClampXForce(float clampXForce)
	{

	}

	public virtual void Strike(int frameOffset, bool dealDamage = true)
	{

	}

	public virtual void PressAttack1()
	{

	}

	public virtual void StartAttack1()
	{

	}

	public virtual void HoldAttack1()
	{

	}

	public virtual void ReleaseAttack1()
	{

	}

	public virtual void PressSpecial1()
	{

	}

	public virtual void StartSpecial1()
	{

	}

	public virtual void HoldSpecial1()
	{

	}

	public virtual void ReleaseSpecial1()
	{

	}

	public virtual void ReleaseUp()
	{

	}

	public virtual void PressDown()
	{

	}

	public virtual void PressLeft()
	{

	}

	public virtual void PressRight()
	{

	}

	public virtual void HoldLeft()
	{

	}

	public virtual void HoldRight()
	{

	}

	public virtual void BoostLeft()
	{

	}

	public virtual void BoostRight()
	{

	}

	public virtual void FireGun()
	{

	}

	public virtual void RestoreHonour()
	{

	}

	/// <summary>
	/// The base character always reports honour.
	/// </summary>
	public virtual bool HasHonour()
	{
		return true;
	}

	public virtual void ReduceHonour()
	{

	}
}
