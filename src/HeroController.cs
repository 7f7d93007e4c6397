/*
 * Keeps a static registry that maps player numbers 0 to 3 to Character instances, and runs round
 * flow. Death counts deaths and reveals gravestones, and it ends the round when exactly one
 * playing hero is left alive. The round end runs as a coroutine: it awards the point and plays a
 * slow-motion pause. It then either ends the stage or respawns dead players. The static helpers
 * reach the scene controller through instance, which Awake sets. Every playing player needs a
 * registered hero before the nearest-hero queries or Death run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CnControls;

public class HeroController : MonoBehaviour
{
	/// <summary>
	/// Indexed by player number: player 0 uses the WASD keys, player 1 the arrow keys, and players
	/// 2 and 3 the two gamepads. Player reads this table every frame.
	/// </summary>
	public static ControlScheme [] heroControlSchemes = new ControlScheme[] { ControlScheme.KeyboardWASD, ControlScheme.KeyboardArrows, ControlScheme.Gamepad1, ControlScheme.Gamepad2 };
	public const float maxChargeTime = 0.2f;
	public static int lastDamagedHeroNum = -1;
	protected static float lastDamagedHeroTime = 0;
	public static Character hero1;
	public static Character hero2;
	public static Character hero3;
	public static Character hero4;
	/// <summary>
	/// Indexed by player number; hero1 to hero4 mirror entries 0 to 3 and are kept in step with it.
	/// </summary>
	public static Character [] heroes = new Character[ 4 ];
	
	private int [] playerDeaths = new int[ 4 ];
	private int currentRound;
	private Vector3[] playerSpawnPositions = new Vector3[ 4 ];

	public Character heroPrefab;
	public Material [] heroMaterials;
	public Color [] heroBloodColours;
	public Color [] heroColours;
	public Color [] heroGlowColours;
	public Color [] heroUIColours;
	public GraveStone [] hero1Graves;
	public GraveStone [] hero2Graves;
	public GraveStone [] hero3Graves;
	public GraveStone [] hero4Graves;
	public int numTestPlayers = 2;

	public static HeroController instance;
	public bool doingRoundEndFanfare;

	private void Awake()
	{
		instance = this;

		// Spawn points come from the scene only when no JoinController exists. The first four
		// Punchy objects, in the order FindObjectsOfType returns them, are read, and any whose
		// player is not playing are switched off.
		if ( !JoinController.HasInstance )
		{
			var punchies = FindObjectsOfType<Punchy>();
			for ( var i = 0; i < 4; ++i )
			{
				playerSpawnPositions[ i ] = punchies[ i ].transform.position;
				punchies[ i ].gameObject.SetActive( GameController.IsPlayerPlaying( punchies[ i ].playerNum ) );
			}
		}
	}

	public static int PlayerGravesRemaining( int playerNum )
	{
		if ( instance != null )
		{
			if ( playerNum == 0 )
			{
				// Graves minus deaths, so 3 graves and 1 death give 2. Death keeps counting past
				// the number of graves, so the result can go below zero. A player number outside 0
				// to 3, or no instance, gives 0.
				return instance.hero1Graves.Length - instance.playerDeaths[ 0 ];
			}
			else if ( playerNum == 1 )
			{
				return instance.hero2Graves.Length - instance.playerDeaths[ 1 ];
			}
			else if ( playerNum == 2 )
			{
				return instance.hero3Graves.Length - instance.playerDeaths[ 2 ];
			}
			else if ( playerNum == 3 )
			{
				return instance.hero4Graves.Length - instance.playerDeaths[ 3 ];
			}
		}

		return 0;
	}

	public static void RegisterHero( Character character )
	{
		// A playerNum outside 0 to 3 throws on this index.
		heroes[ character.playerNum ] = character;

		if ( character.playerNum == 0 )
		{
			hero1 = character;
		}

		if ( character.playerNum == 1 )
		{
			hero2 = character;
		}

		if ( character.playerNum == 2 )
		{
			hero3 = character;
		}

		if ( character.playerNum == 3 )
		{
			hero4 = character;
		}	
	}

	public static void RegisterHero2( Character character )
	{
		hero2 = character;
		heroes[ 1 ] = character;
	}

	public static void RegisterHero3( Character character )
	{
		hero3 = character;
		heroes[ 2 ] = character;
	}

	public static void RegisterHero4( Character character )
	{
		hero4 = character;
		heroes[ 3 ] = character;
	}

	public static Vector3 GetNearestHeroPos( Vector3 position )
	{
		// Returned when no player is playing.
		Vector3 pos = Vector3.up * 1000;
		float dist = Mathf.Infinity;
		for ( int i = 0; i < 4; i++ )
		{
			if ( GameController.IsPlayerPlaying( i ) )
			{
				float newDist = ( position - heroes[ i ].transform.position ).sqrMagnitude;
				if ( newDist < dist )
				{
					dist = newDist;
					pos = heroes[ i ].transform.position;
				}
			}
		}

		return pos;
	}

	public static float GetNearestHeroDist( Vector3 position )
	{
		float dist = Mathf.Infinity;
		for ( int i = 0; i < 4; i++ )
		{
			if ( GameController.IsPlayerPlaying( i ) )
			{
				float newDist = ( position - heroes[ i ].transform.position ).sqrMagnitude;
				// Compares and returns squared distances, or infinity when no hero qualifies. A
				// hero at exactly this position is skipped, so a hero querying its own position
				// gets the nearest other hero.
				if ( newDist < dist && newDist > 0 )
				{
					dist = newDist;
				}
			}
		}

		return dist;
	}

	private void RespawnPlayer( int playerNum, Vector3 position )
	{
		Sound.GetInstance().PlayMainMusic();
		
		// Places the hero 3 units above the top edge of the orthographic camera's view, keeping
		// the given x and z.
		Character hero = Instantiate( heroPrefab, position.WithY( Camera.main.transform.position.y + Camera.main.orthographicSize + 3 ), Quaternion.identity );
		hero.playerNum = playerNum;
		hero.bloodColor = heroBloodColours[ playerNum ];
		hero.maxHealth = 4;
		hero.health = hero.maxHealth;
	
		heroes[ playerNum ] = hero;
		if ( playerNum == 0 )
		{
			hero1 = hero;
		}

		if ( playerNum == 1 )
		{
			hero2 = hero;
		}

		if ( playerNum == 2 )
		{
			hero3 = hero;
		}

		if ( playerNum == 3 )
		{
			hero4 = hero;
		}
	}

	private IEnumerator EndRoundRoutine( int winner )
	{
		doingRoundEndFanfare = true;
		
		Sound.GetInstance().StopMusic();

		currentRound++;
		GameController.AwardPoint( winner );

		// WaitForSeconds uses scaled time, so at a time scale of 0.2 the 0.4-second wait lasts 2
		// real seconds.
		Time.timeScale = 0.2f;

		yield return new WaitForSeconds( 0.4f );

		Time.timeScale = 1;

		yield return new WaitForSeconds( 1f );

		Sound.GetInstance().PlaySoundEffect( Sound.SoundHolder.roundWinSting, 0.05f );

		// After the last round, or in a showdown, the stage ends and no one respawns.
		if ( currentRound == GameController.NUM_ROUNDS_PER_STAGE || GameController.IsShowdown )
		{
			doingRoundEndFanfare = false;
			GameController.EndStage();
		}
		else
		{
			yield return new WaitForSeconds( 1f );

			Sound.GetInstance().PlaySoundEffect( Sound.SoundHolder.gongHuge, 0.3f );

			Sound.GetInstance().PlayMainMusic();

			playerSpawnPositions.Shuffle();

			// Spawn points are shuffled before being picked by player number. Only dead playing
			// heroes respawn; survivors keep their current Character.
			for ( int i = 0; i < 4; i++ )
			{
				if ( GameController.IsPlayerPlaying( i ) && heroes[ i ].health <= 0 )
				{
					RespawnPlayer( i, playerSpawnPositions[ i ] );
				}
			}

			doingRoundEndFanfare = false;
		}
	}

	public static void Death( int playerNum )
	{
		instance.playerDeaths[ playerNum ]++;
		var graves = new GraveStone[][] { instance.hero1Graves, instance.hero2Graves, instance.hero3Graves, instance.hero4Graves }[ playerNum ];
		// The nth death reveals grave n-1, so a second death shows the second gravestone. Deaths
		// beyond the number of graves reveal nothing.
		if ( instance.playerDeaths[ playerNum ] <= graves.Length ) graves[ instance.playerDeaths[ playerNum ] - 1 ].gameObject.SetActive( true );

		int remaining = 0;
		int lastIndex = -1;
		for ( int i = 0; i < 4; i++ )
		{
			if ( GameController.IsPlayerPlaying( i ) && heroes[ i ].health > 0 )
			{
				remaining++;
				lastIndex = i;
			}
		}

		// Exactly one survivor starts the round end with that player as winner; a death that
		// leaves none or several starts nothing.
		if ( remaining == 1 )
		{
			instance.StartCoroutine( instance.EndRoundRoutine( lastIndex ) );
		}
	}
}
