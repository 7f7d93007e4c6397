/*
 * Spawns the game's visual effects (dust, sparks, confetti, blood, gibs, shrapnel, glows,
 * distortions and animated puffs) from static methods, so any script can call them without holding
 * a reference. Every static method reaches the prefabs and particle emitters through the single
 * scene instance that Awake stores, so that object must have woken before the first call. Typed
 * requests go through GetPuffPrefab or GetShrapnelPrefab, which pick a random variant from the
 * matching prefab array, and the chosen object is then instantiated and launched or configured.
 * Update keeps a smoothed frame time and writes the shared stressFactor, which several spawners
 * multiply into their piece counts. The static tempOffset is scratch space that each spawning loop
 * overwrites.
 */
using UnityEngine;

public class EffectsController : MonoBehaviour
{
	public ReactionBubble reactionBubblePrefab;

	public Shrapnel[] bloodStreamPrefabs;
	public Shrapnel[] yellowSparkLongPrefabs;
	public Shrapnel[] yellowSparkPrefabs;
	public Shrapnel[] yellowSparkShortPrefabs;
	public Shrapnel[] stoneShrapnelPrefabs;
	public Shrapnel[] smokePlumePrefabs;
	public Shrapnel[] bloodDropPrefabs;
	public Shrapnel shotgunShellPrefabs;
	public Shrapnel gibWithBloodStreamsPrefab;
	public Shrapnel starShrapnelPrefab;
	public SpriteRenderer[] bloodStainPrefabs;
	public Puff[] flamePrefabs;
	public Puff[] smallSmokePrefabs;
	public Puff[] footPoofPrefabs;
	public Puff[] bloodPuffPrefabs;
	public Puff[] bloodSprayPrefabs;
	public Puff[] explosionPrefabs;
	public Puff[] plumePrefabs;
	public Puff[] bulletHitPrefabs;
	public Puff[] fireSmokeBallPrefabs;
	public Puff[] sparksPrefabs;
	public Puff[] flameThrowerFlamePrefabs;
	public Puff[] smokePrefabs;
	public Puff[] bloodSplashPrefabs;
	public GibsHolder PersonGibs;
	public Shrapnel fireSpark1Prefab;
	public Shrapnel fireSpark2Prefab;
	public Shrapnel fireSparkWobblePrefab;
	public Puff flashBlindedDrunkPrefab;
	public Puff flashBlindedPrefab;

	public ShrapnelTrail blood1Prefab;

	public float intensity;//0-1, if 0 then minimal, if 1 then maximum.  If 0.5, then medium.
	public GlowSudden explosionGlow1Prefab;
	public GlowSudden flashGlowPrefab;
	public GlowSudden explosionDistortion1Prefab;
	public GlowSudden explosionDistortionWave1Prefab;

	public ParticleEmitter sparkEmitter;
	public ParticleEmitter bloodEmitterPlayer1;
	public ParticleEmitter bloodEmitterPlayer2;
	public ParticleEmitter bloodEmitterPlayer3;
	public ParticleEmitter bloodEmitterPlayer4;
	public ParticleEmitter bloodEmitterLarge;
	public ParticleEmitter confettiEmmitter1;
	public ParticleEmitter confettiEmmitter2;

	public ClashShing clashPrefab;
	public HitSlashEffect slashPrefab;
	public DistortionGrow ringPrefab;
	public Puff dustPlumePrefab;
	public Puff dustAttackPrefab;

	//used to control the number of things particle effects, for performance reasons
	public static float stressFactor = 0;

	public SpriteSM[] bloodBlockOverlayPrefabs;

	public static EffectsController instance;
	/// <summary>
	/// Shared scratch vector for random spawn offsets; each loop overwrites it before reading it,
	/// so it carries no meaning between calls.
	/// </summary>
	protected static Vector3 tempOffset;

	/// <summary>
	/// Stores this object as the shared instance that every static method dereferences, then builds
	/// the math lookup tables once.
	/// </summary>
	void Awake()
	{
		instance = this;

		ObnozoMath.SetupLookupTables();
	}

	/// <summary>
	/// Exponential moving average of frame time in seconds, updated in Update; it starts near a 30
	/// fps frame.
	/// </summary>
	public static float averageDeltaTime = 0.0334f;

	public static void CreateDustPlume( float x, float y, float xI, float yI )
	{
		// Dust sits at z = 7, and the velocity is passed straight through with no scaling.
		Puff effect = Instantiate( instance.dustPlumePrefab, new Vector3( x, y, 7 ), Quaternion.identity );
		effect.SetVelocity( new Vector3( xI, yI, 0 ) );

		// Tints the dust to the level's colour only when a LevelController exists; otherwise the
		// prefab keeps its own colour.
		if ( LevelController.HasInstance() )
			effect.SetColor( LevelController.GetDustColor() );
	}

	public static void CreateDustAttack( float x, float y, int direction, float xI, float yI )
	{
		Puff effect = Instantiate( instance.dustAttackPrefab, new Vector3( x, y, 7 ), Quaternion.identity );
		// The x scale mirrors the effect by direction, so 1 faces right and -1 faces left; other
		// values would also stretch it.
		effect.transform.localScale = new Vector3( direction, 1, 1 );
		effect.SetVelocity( new Vector3( xI, yI, 0 ) );

		// Turns the effect vertical when the vertical speed outweighs the horizontal. For example,
		// xI = 2 and yI = 5 gives 90 degrees, and yI = -5 gives -90 degrees. When neither
		// dominates, no rotation is applied.
		if ( yI > Mathf.Abs( xI ) )
		{
			effect.transform.localEulerAngles = new Vector3( 0, 0, 90 );
		}
		else if ( yI < -Mathf.Abs( xI ) )
		{
			effect.transform.localEulerAngles = new Vector3( 0, 0, -90 );
		}
	}

	//Small sparks that fly from hit blades
	public static void CreateSparks( int count, float x, float y, float xI, float yI, float force )
	{
		for ( int i = 0; i < count; i++ )
		{
			// Random direction scaled to a length between 0.3 and 1. The same vector sets the
			// spawn offset (times 9, so 2.7 to 9 units from the centre) and the added velocity
			// (times force), so sparks born further out also fly faster.
			Vector3 pos = ObnozoMath.RandomPointOnCircle() * ( 0.3f + Random.value * 0.7f );
			pos.z = 0.0f;
			// Each spark gets a random size and lifetime between the emitter's own min and max, at
			// z = 3 and in white.
			instance.sparkEmitter.Emit( new Vector3( x + pos.x * 9.0f, y + pos.y * 9.0f, 3.0f ),
				new Vector3( xI + pos.x * force, yI + pos.y * force, 0.0f ),
				Mathf.Lerp( instance.sparkEmitter.minSize, instance.sparkEmitter.maxSize, Random.value ),
				Mathf.Lerp( instance.sparkEmitter.minEnergy, instance.sparkEmitter.maxEnergy, Random.value ),
				Color.white );
		}
	}

	//Confetti for a party!
	public static void ThrowConfetti( int count, float x, float y, float xI, float yI, float force )
	{
		// Integer division splits the count between the two emitters, and the second loop adds one
		// more. For example, count 5 gives 2 + 3 = 5 pieces, while count 4 also gives 2 + 3 = 5.
		for ( int i = 0; i < count / 2; i++ )
		{
			Vector3 pos = ObnozoMath.RandomPointOnCircle() * ( 0.3f + Random.value * 0.7f );
			pos.z = 0.0f;
			// Confetti is emitted at z = 36 with the same offset and velocity scheme as the
			// sparks.
			instance.confettiEmmitter1.Emit( new Vector3( x + pos.x * 9.0f, y + pos.y * 9.0f, 36.0f ),
				new Vector3( xI + pos.x * force, yI + pos.y * force, 0.0f ),
				Mathf.Lerp( instance.confettiEmmitter1.minSize, instance.confettiEmmitter1.maxSize, Random.value ),
				Mathf.Lerp( instance.confettiEmmitter1.minEnergy, instance.confettiEmmitter1.maxEnergy, Random.value ),
				Color.white );
		}

		for ( int i = 0; i < count / 2 + 1; i++ )
		{
			Vector3 pos = ObnozoMath.RandomPointOnCircle() * ( 0.3f + Random.value * 0.7f );
			pos.z = 0.0f;
			instance.confettiEmmitter2.Emit( new Vector3( x + pos.x * 9.0f, y + pos.y * 9.0f, 36.0f ),
				new Vector3( xI + pos.x * force, yI + pos.y * force, 0.0f ),
				Mathf.Lerp( instance.confettiEmmitter2.minSize, instance.confettiEmmitter2.maxSize, Random.value ),
				Mathf.Lerp( instance.confettiEmmitter2.minEnergy, instance.confettiEmmitter2.maxEnergy, Random.value ),
				Color.white );
		}
	}

	//Little blood splatters
	public static void CreateBlood( int playerNum, int count, float x, float y, float xI, float yI, float force, Color bloodColor )
	{
		// Half the count, rounded down, goes to the small per-player splatters. For example, count
		// 5 gives 2 small ones; the large loop below still emits all 5.
		for ( int i = 0; i < count / 2; i++ )
		{
			Vector3 pos = ObnozoMath.RandomPointOnCircle() * ( 0.3f + Random.value * 0.7f );
			pos.z = 0.0f;
			// Only playerNum values 0 to 3 pick an emitter. Any other value emits no small
			// splatter, but the large splatters below still appear.
			if ( playerNum == 0 )
			{
				instance.bloodEmitterPlayer1.Emit( new Vector3( x + pos.x * 2.0f, y + pos.y * 2.0f, 3.0f ),
					new Vector3( xI + pos.x * force, yI + pos.y * force, 0.0f ),
					Mathf.Lerp( instance.bloodEmitterPlayer1.minSize, instance.bloodEmitterPlayer1.maxSize, Random.Range( 0, 2 ) ),
					Mathf.Lerp( instance.bloodEmitterPlayer1.minEnergy, instance.bloodEmitterPlayer1.maxEnergy, Random.value ),
					bloodColor );
			}
			else if ( playerNum == 1 )
			{
				instance.bloodEmitterPlayer2.Emit( new Vector3( x + pos.x * 2.0f, y + pos.y * 2.0f, 3.0f ),
					new Vector3( xI + pos.x * force, yI + pos.y * force, 0.0f ),
					Mathf.Lerp( instance.bloodEmitterPlayer2.minSize, instance.bloodEmitterPlayer2.maxSize, Random.Range( 0, 2 ) ),
					Mathf.Lerp( instance.bloodEmitterPlayer2.minEnergy, instance.bloodEmitterPlayer2.maxEnergy, Random.value ),
					bloodColor );
			}
			else if ( playerNum == 2 )
			{
				instance.bloodEmitterPlayer3.Emit( new Vector3( x + pos.x * 2.0f, y + pos.y * 2.0f, 3.0f ),
					new Vector3( xI + pos.x * force, yI + pos.y * force, 0.0f ),
					Mathf.Lerp( instance.bloodEmitterPlayer3.minSize, instance.bloodEmitterPlayer3.maxSize, Random.Range( 0, 2 ) ),
					Mathf.Lerp( instance.bloodEmitterPlayer3.minEnergy, instance.bloodEmitterPlayer3.maxEnergy, Random.value ),
					bloodColor );
			}
			else if ( playerNum == 3 )
			{
				instance.bloodEmitterPlayer4.Emit( new Vector3( x + pos.x * 2.0f, y + pos.y * 2.0f, 3.0f ),
					new Vector3( xI + pos.x * force, yI + pos.y * force, 0.0f ),
					Mathf.Lerp( instance.bloodEmitterPlayer4.minSize, instance.bloodEmitterPlayer4.maxSize, Random.Range( 0, 2 ) ),
					Mathf.Lerp( instance.bloodEmitterPlayer4.minEnergy, instance.bloodEmitterPlayer4.maxEnergy, Random.value ),
					bloodColor );
			}
		}

		//Large blood splatters
		for ( int i = 0; i < count; i++ )
		{
			// Large drops start within 0.4 units of the centre (radius up to 0.2, times 2), so
			// they begin tightly clustered.
			Vector3 pos = ObnozoMath.RandomPointOnCircle() * ( Random.value * 0.2f );
			pos.z = 0.0f;
			// Scales the inherited velocity by a factor from 0.3 to 1.9 per drop, so the drops
			// string out along the hit direction instead of moving as one clump.
			float iMod = 0.3f + Random.value * 1.6f;
			instance.bloodEmitterLarge.Emit( new Vector3( x + pos.x * 2.0f, y + pos.y * 2.0f, 3.0f ),
					new Vector3( xI * iMod + pos.x * force, yI * iMod + pos.y * force, 0.0f ),
					Mathf.Lerp( instance.bloodEmitterLarge.minSize, instance.bloodEmitterLarge.maxSize, Random.Range( 0, 2 ) ),
					Mathf.Lerp( instance.bloodEmitterLarge.minEnergy, instance.bloodEmitterLarge.maxEnergy, Random.value ),
					bloodColor );
		}
	}

	public static void CreateBloodStain( float x, float y )
	{
		// Rounds the position to whole units and adds a vertical jitter of -2 to 2, because the
		// integer Range excludes its upper bound. The stain sits at z = 1. bloodStainPrefabs must
		// not be empty.
		Instantiate( instance.bloodStainPrefabs[Random.Range( 0, instance.bloodStainPrefabs.Length )],
			new Vector3( Mathf.Round( x ), Mathf.Round( y ) + Random.Range( -2, 3 ), 1 ), Quaternion.identity );
	}

	public static void CreateClashEffect( float x, float y )
	{
		// Clash and ring effects are placed at z = -10.
		Instantiate( instance.clashPrefab, new Vector3( x, y, -10 ), Quaternion.identity );
	}

	//Stone Shrapnel that flys everywhere, usually caused by explosions
	public static void CreateStoneShrapnel( float x, float y, float radius, float count )
	{
		// Passes force 0 and no inherited velocity, so from this code the stones only scatter in
		// position within the radius. Because the type-based CreateShrapnel divides by radius,
		// radius must be nonzero.
		CreateShrapnel( ShrapnelEffectType.Stone, x, y, radius, 0, count, 0, 0 );
	}

	public static void CreateRingEffect( float x, float y )
	{
		Instantiate( instance.ringPrefab, new Vector3( x, y, -10 ), Quaternion.identity );
	}

	public static void CreateGibs( Gib gibPrefab, float x, float y, float force, float xI, float yI, int count )
	{
		for ( int i = 0; i < count; i++ )
		{
			// Builds a unit direction vector from a large random angle argument; force scales it
			// and the inherited xI and yI are added to it.
			Vector3 vel = ObnozoMath.Point3OnCircle( Random.value * 10000.0f, 1.0f );

			Shrapnel newShrapnel = Instantiate( gibPrefab );

			// Each gib gets a fifth Launch argument drawn uniformly from 0 to 1.
			newShrapnel.Launch( x, y, vel.x * force + xI, vel.y * force + yI, Random.value );
		}
	}

	//A good bit of the work that goes into making this game so good are the gibs, which are broken off from the main character
	//when it is blown apart by an explosion or other high velocity hit
	public static void CreateGibs( GibsHolder gibHolder, float x, float y, float force, float xI, float yI, bool allowScaling )
	{
		// Without scaling, each gib in the holder is spawned exactly once, in array order.
		if ( !allowScaling )
		{
			for ( int i = 0; i < gibHolder.gibs.Length; i++ )
			{
				// Random.onUnitSphere with z dropped gives a planar offset of length up to 8. It
				// is added to the gib's local position before force is applied, so gibs placed
				// further from the body's centre fly outward faster.
				tempOffset = Random.onUnitSphere * 8.0f;
				tempOffset.z = 0.0f;
				Shrapnel newShrapnel = Instantiate( gibHolder.gibs[i] );

				// The spawn point is the gib's local position in the holder, shifted to (x, y), so
				// the pieces start where they sat on the body.
				newShrapnel.Launch( gibHolder.gibs[i].transform.localPosition.x + x,
					gibHolder.gibs[i].transform.localPosition.y + y,
					( gibHolder.gibs[i].transform.localPosition.x + tempOffset.x ) * force + xI,
					( gibHolder.gibs[i].transform.localPosition.y + tempOffset.y ) * force + yI, Random.value );

			} //end for i
		}
		else
		{

			// With scaling, the count is the gib total times stressFactor, and the float loop
			// rounds it up. For example, 10 gibs at 0.55 gives 5.5, which runs i = 0 to 5 for 6
			// gibs. At a factor of 0, which is its value before the first Update, no gibs spawn.
			float count = gibHolder.gibs.Length * stressFactor;
			for ( int i = 0; i < count; i++ )
			{
				tempOffset = Random.onUnitSphere * 8.0f;
				tempOffset.z = 0.0f;

				// In scaled mode gibs are drawn at random with repetition, so a gib can appear
				// twice and others not at all.
				int gibIndex = Random.Range( 0, gibHolder.gibs.Length );
				Shrapnel newShrapnel = Instantiate( gibHolder.gibs[gibIndex] );

				newShrapnel.Launch( gibHolder.gibs[gibIndex].transform.localPosition.x + x,
					gibHolder.gibs[gibIndex].transform.localPosition.y + y,
					( gibHolder.gibs[gibIndex].transform.localPosition.x + tempOffset.x ) * force + xI,
					( gibHolder.gibs[gibIndex].transform.localPosition.y + tempOffset.y ) * force + yI, Random.value );

			} //end for i

		} //end !allowScaling else
	}

	public static void CreatePersonGibs( float x, float y, float force, float xI, float yI, bool allowScaling )
	{
		// Uses the PersonGibs holder assigned in the inspector.
		CreateGibs( instance.PersonGibs, x, y, force, xI, yI, allowScaling );
	}

	public static void CreateRandomGib( GibsHolder gibHolder, float x, float y, float force, float xI, float yI )
	{
		int gibNum = Random.Range( 0, gibHolder.gibs.Length );
		tempOffset = Random.onUnitSphere;
		tempOffset.z = 0.0f;
		// Picks one gib at random and returns without spawning anything if its Gib size is above
		// 1, so only small gibs come out of this call. The prefab must carry a Gib component.
		if ( gibHolder.gibs[gibNum].GetComponent<Gib>().size > 1.0f )
			return;

		Gib newGib = Instantiate( gibHolder.gibs[gibNum] ) as Gib;
		// The random offset here has length up to 1, not 8, so the spread comes mostly from the
		// gib's local position.
		newGib.Launch( x, y, ( gibHolder.gibs[gibNum].transform.localPosition.x + tempOffset.x ) * force + xI,
			( gibHolder.gibs[gibNum].transform.localPosition.y + tempOffset.y ) * force + yI );
	}

	#region Things that Shoot Everywhere

	//Creates shrapnel that is a prefab based on the shrapnelType argument
	public static void CreateDistortShrapnel( ShrapnelEffectType shrapnelType, float x, float y, float radius, float force, float count,
		float xI, float yI )
	{
		// Forwards unchanged to the type-based CreateShrapnel.
		CreateShrapnel( shrapnelType, x, y, radius, force, count, xI, yI );
	}

	//Creates shrapnel that is a prefab based on the shrapnelType argument
	public static void CreateShrapnel( ShrapnelEffectType shrapnelType, float x, float y, float radius, float force, float count, float xI, float yI )
	{
		// Only counts above 2 are scaled by stressFactor, so one or two pieces are always kept.
		// For example, a count of 10 at a factor of 0.5 gives 5.
		if ( count > 2.0f && stressFactor < 1.0f )
		{
			count *= stressFactor;
		}

		for ( int i = 0; i < count; i++ )
		{
			// The spawn offset lies within the radius. Dividing it by radius inside Launch turns
			// it into a velocity of up to force, pointing away from (x, y). A radius of 0 would
			// divide by zero.
			tempOffset = Random.onUnitSphere * radius;
			tempOffset.z = 0.0f;

			// A random prefab variant is looked up for each piece, so one burst can mix variants.
			Shrapnel newShrapnel = Instantiate( instance.GetShrapnelPrefab( shrapnelType ) );

			newShrapnel.Launch( tempOffset.x + x, tempOffset.y + y, tempOffset.x * force / radius + xI, tempOffset.y * force / radius + yI );
		} //End for i
	}

	//Creates shrapnel based on the passed in prefab
	public static void CreateShrapnel( Shrapnel shrapnelPrefab, float x, float y, float radius, float force, float count, float xI, float yI )
	{
		// Same scaling, spawning and velocity scheme as the type-based overload, but every piece
		// uses the given prefab.
		if ( count > 2.0f && stressFactor < 1.0f )
		{
			count *= stressFactor;
		}

		for ( int i = 0; i < count; i++ )
		{
			tempOffset = Random.onUnitSphere * radius;
			tempOffset.z = 0.0f;

			Shrapnel newShrapnel = Instantiate( shrapnelPrefab );

			newShrapnel.Launch( tempOffset.x + x, tempOffset.y + y, tempOffset.x * force / radius + xI, tempOffset.y * force / radius + yI );

		} //End for i
	}

	//Shrapnel that shoots out the shape of a grenade
	public static void ThrowGrenade( Shrapnel prefab, float x, float y, float radius, float force, float count, float xI,
		float yI )
	{

		// Unlike CreateShrapnel, the count is never scaled by stressFactor, so every requested
		// piece is spawned.
		for ( int i = 0; i < count; i++ )
		{
			tempOffset = Random.onUnitSphere * radius;
			tempOffset.z = 0.0f;

			Shrapnel newShrapnel = Instantiate( prefab );

			newShrapnel.Launch( tempOffset.x + x, tempOffset.y + y, tempOffset.x * force / radius + xI, tempOffset.y * force / radius + yI );

		}
	}

	public static void CreateSlashEffect( float x, float y, Vector2 direction )
	{
		// Converts the direction to an angle in radians, then rotates the slash by that angle in
		// degrees with a random 5% jitter either way.
		float angle = ObnozoMath.GetAngle( direction );
		Instantiate( instance.slashPrefab,
			new Vector3( x, y, 0 ), Quaternion.Euler( 0, 0, ( angle ) * Mathf.Rad2Deg * Random.Range( 0.95f, 1.05f ) ) );
	}

	//Creates shrapnel that is based of the ShrapnelEffectType argument, the starting and ending angles can also
	//be passed in
	//In this example you can choose where it starts and ends it's spread in radians
	public static void CreateShrapnel( ShrapnelEffectType shrapnelType, float x, float y, float radius, float force, float count, float startAngleRadians,
		float endAngleRadians, float xI, float yI )
	{
		// Maps an input of -1 to 0, 0 to π/2 and 1 to π, so 0 points straight up.
		startAngleRadians = startAngleRadians * Mathf.PI / 2.0f + Mathf.PI / 2.0f;
		endAngleRadians = endAngleRadians * Mathf.PI / 2.0f + Mathf.PI / 2.0f;
		// With start -1 and end 1 the arc runs from 0 to π, and the total length is π.
		float totalLength = endAngleRadians - startAngleRadians;

		// Counts above 2 are scaled by stressFactor. If the result is 1 or less, the guard below
		// spawns nothing.
		if ( count > 2.0f && stressFactor < 1.0f )
		{
			count *= stressFactor;
		}

		if ( count > 1.0f )
		{
			for ( int i = 0; i < count; i++ )
			{
				// Spreads the pieces evenly from start to end using i / (count - 1), plus a jitter
				// of up to ±0.25 × totalLength / count. For example, count 5 over π places pieces
				// every π/4, each moved by up to ±π/20.
				float angle = startAngleRadians + totalLength * ( ( ( i ) / ( count - 1.0f ) ) ) + ( ( Random.value ) * 0.5f - 0.25f )
					* totalLength / count;
				tempOffset = ObnozoMath.Point3OnCircle( angle, 1.0f );
				Shrapnel newShrapnel = Instantiate( instance.GetShrapnelPrefab( shrapnelType ) );

				// Pieces start exactly on the radius, and their velocity is the unit direction
				// times force. This is not divided by radius as it is in the other overloads.
				newShrapnel.Launch( tempOffset.x * radius + x, tempOffset.y * radius + y, tempOffset.x * force + xI, tempOffset.y * force + yI );
			}
		} //End if count >1
	}

	//Shrapnel that predominantly disperses blood streams, no other effects
	public static void CreateBloodShrapnel( float x, float y, float radius, float force, float count, float xI, float yI )
	{
		// Spawns with the BloodTrail prefabs using the random-offset scheme.
		CreateShrapnel( ShrapnelEffectType.BloodTrail, x, y, radius, force, count, xI, yI );
	}

	//Blood Puff is a large droplet of blood that expands and goes away
	public static void CreateBloodEffect( float x, float y, float xI, float yI, Color bloodColor )
	{
		// Calls the six-argument overload, so the delay and rotation are both 0.
		Puff effect = CreatePuffEffect( PuffEffectType.BloodPuff, x, y, 0, 0, new Vector3( xI, yI, 0 ) );
		effect.SetColor( bloodColor );
	}

	//Blood Spray is a several larger drops of blood that expands and goes away
	public static void CreateBloodSprayEffect( float x, float y, float xI, float yI, Color bloodColor )
	{
		// Same as CreateBloodEffect, but it picks from the BloodSpray prefabs.
		Puff effect = CreatePuffEffect( PuffEffectType.BloodSpray, x, y, 0, 0, new Vector3( xI, yI, 0 ) );
		effect.SetColor( bloodColor );
	}

	//Shrapnel that is drawn with the passed in shared material
	protected static void CreateShrapnel( Shrapnel shrapnelPrefab, Material sharedMaterial, float x, float y, float radius, float force, float count,
		float xI, float yI )
	{

		// This overload scales only counts above 3, so up to three pieces are always kept.
		if ( count > 3.0f && stressFactor < 1.0f )
		{
			count *= stressFactor;
		}

		for ( int i = 0; i < count; i++ )
		{
			tempOffset = Random.onUnitSphere * radius;
			tempOffset.z = 0.0f;

			Shrapnel newShrapnel = Instantiate( shrapnelPrefab );

			// Replaces the shared material on the prefab's Renderer, so the prefab must carry a
			// Renderer component.
			newShrapnel.GetComponent<Renderer>().sharedMaterial = sharedMaterial;
			newShrapnel.Launch( tempOffset.x + x, tempOffset.y + y, tempOffset.x * force / radius + xI, tempOffset.y * force / radius + yI );

		} //End for i
	}

	//A blood stream effect requires a blood stream flinging object, so an existing object is used to create
	//the effect where it is instead of another transform being created over top.
	public static void CreateBloodStream( Transform t, Vector3 pos, float xI, float yI )
	{
		// Spawns the blood-stream gib at pos and launches it with the given velocity.
		Shrapnel newShrapnel = Instantiate( instance.gibWithBloodStreamsPrefab, pos, Quaternion.identity );
		newShrapnel.Launch( pos.x, pos.y, xI, yI );

		// Reparents t under the new gib at zero local offset, so t travels with the flying gib
		// from then on.
		t.parent = newShrapnel.transform;
		t.localPosition = Vector3.zero;
	}

	public static void CreateShrapnelBlindStar( float x, float y, float radius, float force, float count, float xI, float yI )
	{
		for ( int i = 0; i < count; i++ )
		{
		} //End for i
	}

	#endregion

	#region Glows and Distortional Effects

	public static void CreateGlow( float x, float y )
	{
		Instantiate( instance.explosionGlow1Prefab, new Vector3( x, y, 0 ), Quaternion.identity );
	}

	public static GlowSudden CreateGlow( float x, float y, float size, Color color )
	{
		var effect = Instantiate( instance.explosionGlow1Prefab, new Vector3( x, y, 0 ), Quaternion.identity );
		// Sets width and height to the same size, making the glow square, and then applies the
		// colour.
		effect.GetComponent<SpriteSM>().width = effect.GetComponent<SpriteSM>().height = size;
		effect.GetComponent<SpriteSM>().SetColor( color );
		// Refreshes the UVs last, after the size and colour have been changed.
		effect.GetComponent<SpriteSM>().UpdateUVs();
		return effect;
	}

	public static void CreateFlashGlow( float x, float y )
	{
		Instantiate( instance.flashGlowPrefab, new Vector3( x, y, 0 ), Quaternion.identity );
	}

	public static void CreateDistortion( float x, float y )
	{
		Vector3 pos = new Vector3( x, y, 0 );
		// Places the distortion at z = 0, the same depth as the glows.
		Instantiate( instance.explosionDistortion1Prefab, pos, Quaternion.identity );
	}

	#endregion

	#region Puff Effects

	//Puffs are sprites/textures that animate over a few frames of the imported file
	//this is how the smoke, flame, etc are done

	//Overloaded instances for simplicity
	public static void CreateFootPoofEffect( float x, float y, float delay,
		Vector3 velocity )
	{
		// Uses the five-argument overload, so there is no rotation, the scale is 1 and the frame
		// rate is unchanged.
		CreatePuffEffect( PuffEffectType.FootPoof, x, y, delay, velocity );
	}

	//Creates flames and related effects, the delay is how many seconds it takes before the
	//effect will show, most things will use 0, but there are times when this will be set to a
	//low number like 0.01f

	public static void CreateFlameEffect( float x, float y, float delay,
		Vector3 velocity, bool createSmoke )
	{
		// The smoke uses the same position, delay and velocity as the flame, so the two move
		// together.
		CreatePuffEffect( PuffEffectType.Flame, x, y, delay, velocity );

		if ( createSmoke )
		{
			CreatePuffEffect( PuffEffectType.SmokeSmall, x, y, delay, velocity );
		}

	}

	public static Puff CreatePuffEffect( PuffEffectType puffPrefab, float x, float y )
	{
		// Overloads chain down to the eight-argument version, filling in defaults: delay 0,
		// rotation 0, scale 1, frame-rate multiplier 1 and no velocity.
		return CreatePuffEffect( puffPrefab, x, y, 0, Vector3.zero );
	}

	public static Puff CreatePuffEffect( PuffEffectType puffPrefab, float x, float y, float delay, Vector3 velocity )
	{
		return CreatePuffEffect( puffPrefab, x, y, delay, 0, velocity );
	}

	public static Puff CreatePuffEffect( PuffEffectType puffPrefab, float x, float y, float delay, float eulerAngleZ, Vector3 velocity )
	{
		return CreatePuffEffect( puffPrefab, x, y, delay, eulerAngleZ, 1.0f, velocity );
	}

	public static Puff CreatePuffEffect( PuffEffectType puffPrefab, float x, float y, float delay, float eulerAngleZ, float scaleM, Vector3 velocity )
	{
		return CreatePuffEffect( puffPrefab, x, y, delay, eulerAngleZ, scaleM, 1.0f, velocity );
	}

	//Creates puff effect using a prefab type as determined by the PuffEffectType variable, this function will automatically
	//load a random one of the same type, thus ending up with different sprites, like varied number of flames in a flame effect
	public static Puff CreatePuffEffect( PuffEffectType puffPrefabType, float x, float y, float delay, float eulerAngleZ, float scaleM, float frameRateM, Vector3 velocity )
	{
		// Instantiates a random variant of the requested type at z = 0 and restarts it against a
		// prefab of the same type.
		Puff newPuff = Instantiate( instance.GetPuffPrefab( puffPrefabType ), new Vector3( x, y, 0 ), Quaternion.identity );
		newPuff.Restart( instance.GetPuffPrefab( puffPrefabType ) );

		// A zero velocity leaves the puff's own motion untouched. Any other velocity has its z
		// component cleared so the puff stays on its depth plane.
		if ( velocity != Vector3.zero )
		{
			velocity.z = 0;
			newPuff.SetVelocity( velocity );
		}

		// Only positive delays are applied; 0 or a negative delay shows the puff at once.
		if ( delay > 0 )
		{
			newPuff.Delay( delay );
		}

		if ( newPuff != null )
		{
			// Sets an absolute world rotation about z, given in degrees, and then applies the
			// scale multiplier.
			newPuff.transform.eulerAngles = new Vector3( 0, 0, eulerAngleZ );
			newPuff.SetScale( scaleM );
		}

		// Multiplies the prefab's frame rate, so 2 plays the animation twice as fast and 0.5 at
		// half speed.
		newPuff.frameRate *= frameRateM;

		return newPuff;
	}

	//Same as above but you set which prefab type will be instantiated
	public static void CreatePuffEffect( Puff prefab, float x, float y, float delay, float eulerAngleZ, float scaleM, float frameRateM, Vector3 velocity )
	{
		// Follows the same steps as the type-based overload but uses the given prefab, and returns
		// nothing.
		Puff newPuff = Instantiate( prefab, new Vector3( x, y, 0 ), Quaternion.identity );
		newPuff.Restart( prefab );

		if ( velocity != Vector3.zero )
		{
			velocity.z = 0;
			newPuff.SetVelocity( velocity );
		}

		if ( delay > 0 )
		{
			newPuff.Delay( delay );
		}

		if ( newPuff != null )
		{
			newPuff.transform.eulerAngles = new Vector3( 0, 0, eulerAngleZ );
			newPuff.SetScale( scaleM );
		}
		newPuff.frameRate *= frameRateM;
	}

	#endregion

	public static Transform GetBloodOverlay()
	{
		// Returns the transform of a newly instantiated overlay picked at random;
		// bloodBlockOverlayPrefabs must not be empty.
		return Instantiate( instance.bloodBlockOverlayPrefabs[Random.Range( 0, instance.bloodBlockOverlayPrefabs.Length )] ).transform;
	}

	//Method gets a random prefab of a puff effect depending on the PuffEffectType enum passed in
	protected Puff GetPuffPrefab( PuffEffectType type )
	{
		switch ( type )
		{
			case PuffEffectType.Flame:
				// Each case picks one element uniformly. The array must not be empty, because
				// Range(0, 0) returns 0 and indexing an empty array throws.
				return flamePrefabs[Random.Range( 0, flamePrefabs.Length )];
			case PuffEffectType.SmokeSmall:
				return smallSmokePrefabs[Random.Range( 0, smallSmokePrefabs.Length )];
			case PuffEffectType.FootPoof:
				return footPoofPrefabs[Random.Range( 0, footPoofPrefabs.Length )];
			case PuffEffectType.BloodPuff:
				return bloodPuffPrefabs[Random.Range( 0, bloodPuffPrefabs.Length )];
			case PuffEffectType.BloodSpray:
				return bloodSprayPrefabs[Random.Range( 0, bloodSprayPrefabs.Length )];
			case PuffEffectType.Explosion:
				return explosionPrefabs[Random.Range( 0, explosionPrefabs.Length )];
			case PuffEffectType.Plume:
				return plumePrefabs[Random.Range( 0, plumePrefabs.Length )];
			case PuffEffectType.BulletHit:
				return bulletHitPrefabs[Random.Range( 0, bulletHitPrefabs.Length )];
			case PuffEffectType.FireSmokeBall:
				return fireSmokeBallPrefabs[Random.Range( 0, fireSmokeBallPrefabs.Length )];
			case PuffEffectType.Sparks:
				return sparksPrefabs[Random.Range( 0, sparksPrefabs.Length )];
			case PuffEffectType.FlameThrowerFlame:
				return flameThrowerFlamePrefabs[Random.Range( 0, flameThrowerFlamePrefabs.Length )];
			case PuffEffectType.Smoke:
				return smokePrefabs[Random.Range( 0, smokePrefabs.Length )];
			case PuffEffectType.BloodSplash:
				return bloodSplashPrefabs[Random.Range( 0, bloodSplashPrefabs.Length )];
			default:
				// An unmatched type is logged and null is returned, which the Create methods pass
				// straight to Instantiate.
				Debug.LogError( "No prefab found for puff effect of type: " + type );
				return null;
		}
	}

	//Method gets a random prefab of a shrapnel effect depending on the ShrapnelEffectType enum passed in
	protected Shrapnel GetShrapnelPrefab( ShrapnelEffectType type )
	{
		switch ( type )
		{
			case ShrapnelEffectType.BloodTrail:
				return bloodStreamPrefabs[Random.Range( 0, bloodStreamPrefabs.Length )];
			case ShrapnelEffectType.YellowSpark:
				return yellowSparkPrefabs[Random.Range( 0, yellowSparkPrefabs.Length )];
			case ShrapnelEffectType.YellowSparkLong:
				return yellowSparkLongPrefabs[Random.Range( 0, yellowSparkLongPrefabs.Length )];
			case ShrapnelEffectType.YellowSparkShort:
				return yellowSparkShortPrefabs[Random.Range( 0, yellowSparkShortPrefabs.Length )];
			case ShrapnelEffectType.Stone:
				return stoneShrapnelPrefabs[Random.Range( 0, stoneShrapnelPrefabs.Length )];
			case ShrapnelEffectType.ShotgunShell:
				// ShotgunShell, GibWithBloodStreams, FireDistortion and Star each map to a single
				// prefab with no random choice.
				return shotgunShellPrefabs;
			case ShrapnelEffectType.SmokePlume:
				return smokePlumePrefabs[Random.Range( 0, smokePlumePrefabs.Length )];
			case ShrapnelEffectType.GibWithBloodStreams:
				return gibWithBloodStreamsPrefab;
			case ShrapnelEffectType.FireSparks:
				// Picks one of the two fire spark prefabs with equal chance.
				int randomSpark = Random.Range( 0, 2 );
				if ( randomSpark == 0 )
				{
					return fireSpark2Prefab;
				}
				else
				{
					return fireSpark1Prefab;
				}
			case ShrapnelEffectType.FireDistortion:
				return fireSparkWobblePrefab;
			case ShrapnelEffectType.Star:
				return starShrapnelPrefab;
			case ShrapnelEffectType.BloodDrop:
				return bloodDropPrefabs[Random.Range( 0, bloodDropPrefabs.Length )];
			default:
				// An unmatched type is logged and null is returned, just as in GetPuffPrefab.
				Debug.LogError( "No prefab found for shrapnel effect of type: " + type );
				return null;
		}
	}

	//Don't fire large number of objects if performance is dropping
	private void Update()
	{
		// Blends 10% of the current frame time into the average. For example, an average of 0.0334
		// s and a 0.05 s frame give 0.03506 s.
		averageDeltaTime = averageDeltaTime * 0.9f + Time.deltaTime * 0.1f;

		// Takes the ratio of 0.02 s to the slower of the smoothed and current frame times, squares
		// it and clamps it to 0.1 to 1. For example, a 0.04 s frame gives 0.5 squared, which is
		// 0.25; frames at 0.02 s or faster give 1.
		stressFactor = Mathf.Clamp( Mathf.Pow( Mathf.Min( 0.02f / averageDeltaTime, 0.02f / Time.deltaTime ), 2.0f ), 0.1f, 1.0f );

		stressFactor = 1;
	}
}
