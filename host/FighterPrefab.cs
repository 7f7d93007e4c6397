// The start: the fighter prefab of the stages and its moves, built from a small table with blank
// placeholder art. Scenes.Stage makes the prefab (for respawns) and the four fighters with it.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class FighterPrefab
{
	// One move a line: "Name flags | frame | frame ...". Flags: loop, lock (cannot be interrupted),
	// still (cannot move), rel=N (first frame that releases an attack). A frame: its box letters
	// (H hurt, D damage ahead, W damage around, U damage above, L damage below, F defence,
	// P prepared, O honour, S footstep), r= frame time, x= y= force, k= damage, dx= dy= damage
	// force, g (strikes the ground), nc (cannot cancel), <Method at start, >Method at end, *N repeats.
	static readonly string[] table =
	{
		"Idle loop | H r=.1 *4",
		"RunForward loop | HS r=.08 | H r=.08 | HS r=.08 | H r=.08",
		"JumpUp | H >Jump | H | H",
		"JumpStraightUp | H >Jump | H",
		"JumpDown | H *2",
		"JumpStraightDown | H *2",
		"Land | H | H >Idle",
		"StandingAttackNormalAnticipation lock still rel=2 | HP *3",
		"AirAttackNormalAnticipation lock rel=2 | HP *3",
		"AirSmackDownNormalAnticipation lock rel=2 | HP *3",
		"Dash_Forward_Sword_Anticipation lock still rel=1 | HP x=60 | HP >Strike",
		"StandingAttackNormalStrike lock still | HDF | HDF | H | H >EndAttack",
		"StandingAttackForwardStrike lock still | HDF x=80 | HDF | H | H >EndAttack",
		"StandingAttackBackNormalStrike lock still | HDF x=-60 | HDF | H | H >EndAttack",
		"Standing_DownStrike_Sword lock still | HDF k=2 x=120 | HDF k=2 | H *3 | H >EndAttack",
		"Spin_Attack lock still | HWF k=2 | HWF k=2 | H *2 | H >EndAttack",
		"UppercutNormalStrike lock still | HUF y=150 dx=40 dy=200 | HUF dx=40 dy=200 | H | H >EndAttack",
		"AirAttackForwardStrike lock | HDF | HDF | H | H >EndAttack",
		"SmackDownNormalStrike lock still | HL g y=-300 dx=60 dy=-150 | HL g dx=60 dy=-150 | H | H >EndAttack",
		"Dash_Forward_Sword lock still | HDF k=2 x=300 nc | HDF k=2 | H | H | H >EndAttack",
		"Standing_Somersault_Forward_Attack lock still | HW k=2 x=100 y=200 | HW k=2 | H *2 | H >EndAttack",
		"KnockedDown loop lock still | H nc *3",
		"LandKnockedDown lock still | H *4 | H >Idle",
		"BackTumble loop lock still | H nc *4",
		"LandKnockedDead lock still | *12",
		"DeathRattle lock still | r=.1 *6",
		"SplitVertically lock still | *8",
		"DecapitatedKnockedDown lock still | *4",
		"LandKnockedDecapitated lock still | <BloodSpurt | *5",
		"AirClashStun lock still | H *6 | H >Idle",
		"StandingClashStun lock still | H *6 | H >Idle",
		"ClashKnockBack lock still | H *5 | H >Idle",
		"AirClashKnockBack lock still | H *5 | H >Idle",
		"Bullet_Hit_In_Chest_and_Stagger lock still | H *5 | H >Idle",
		"Bow lock still | HO r=.1 *4 | HO >Idle",
		"DashForward lock still | H x=250 nc | H x=250 | H | H >Idle",
		"DashBackward lock still | H x=-200 nc | H x=-200 | H | H >Idle",
		"LandForwardRoll lock still | H x=200 | H | H | H >Idle",
		"StandingFireGunStraight lock still | H | H <ThrowDust | H | H >EndAttack",
		"StandingFireGunUp lock still | H | H <ThrowDustUp | H | H >EndAttack",
		"StandingFireGunDown lock still | H | H <ThrowDustDown | H | H >EndAttack",
	};

	// Box letter: child name, layer, centre x, centre y, width, height (frame space: feet at y -16).
	static readonly Dictionary<char, object[]> boxes = new Dictionary<char, object[]>
	{
		{ 'H', new object[] { "HurtBox", "HurtBox", 0, -2, 10, 28 } },
		{ 'D', new object[] { "DamageBox", "Default", 12, -2, 24, 20 } },
		{ 'W', new object[] { "DamageBox", "Default", 0, -2, 48, 20 } },
		{ 'U', new object[] { "DamageBox", "Default", 8, 10, 20, 24 } },
		{ 'L', new object[] { "DamageBox", "Default", 10, -12, 24, 12 } },
		{ 'F', new object[] { "DefenceBox", "DefenceBox", 6, 0, 6, 24 } },
		{ 'P', new object[] { "PreparedBox", "PreparedBox", 8, 0, 8, 24 } },
		{ 'O', new object[] { "HonourBox", "HonourBox", 10, 0, 12, 24 } },
	};

	/// <summary>
	/// Makes the move prefabs, one MoveData with its frames (inactive until played) for each row.
	/// </summary>
	public static MoveData[] Moves()
	{
		var moves = new MoveData[table.Length];
		for (int m = 0; m < table.Length; m++)
		{
			string[] parts = table[m].Split('|');
			string[] header = parts[0].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			GameObject go = new GameObject(header[0]);
			MoveData move = go.AddComponent<MoveData>();
			foreach (string flag in header)
			{
				move.loop |= flag == "loop";
				move.canBeInterrupted &= flag != "lock";
				move.canMove &= flag != "still";
				if (flag.StartsWith("rel="))
				{
					move.minReleaseFrame = int.Parse(flag.Substring(4));
				}
			}
			var frames = new List<AnimationFrame>();
			for (int p = 1; p < parts.Length; p++)
			{
				int repeat = 1;
				foreach (string token in parts[p].Split((char[])null, StringSplitOptions.RemoveEmptyEntries))
				{
					if (token[0] == '*')
					{
						repeat = int.Parse(token.Substring(1));
					}
				}
				for (int r = 0; r < repeat; r++)
				{
					frames.Add(Frame(go.transform, header[0] + " " + frames.Count, parts[p]));
				}
			}
			move.animationFrames = frames.ToArray();
			Engine.MarkPrefab(go);
			moves[m] = move;
		}
		return moves;
	}

	static AnimationFrame Frame(Transform move, string name, string spec)
	{
		string[] tokens = spec.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		string letters = Array.Find(tokens, t => t.Trim("HDWULFPOS".ToCharArray()).Length == 0) ?? "";
		GameObject go = Scenes.Obj(name, move);
		Scenes.Art(go);
		bool damage = letters.IndexOfAny("DWULO".ToCharArray()) >= 0;
		AnimationFrame frame = damage ? go.AddComponent<DamageFrame>() : go.AddComponent<AnimationFrame>();
		foreach (char letter in letters)
		{
			if (letter == 'S')
			{
				Scenes.Add<FootstepFrame>("Footstep", go.transform);
				continue;
			}
			object[] b = boxes[letter];
			BoxCollider box = Scenes.Box((string)b[0], go.transform, 0, 0, (int)b[4], (int)b[5], (string)b[1]);
			box.center = new Vector3((int)b[2], (int)b[3], 0);
		}
		DamageFrame strike = frame as DamageFrame;
		foreach (string token in tokens)
		{
			string[] pair = token.Split('=');
			float value = pair.Length > 1 ? float.Parse(pair[1], System.Globalization.CultureInfo.InvariantCulture) : 0;
			switch (pair[0])
			{
				case "r": frame.frameRate = value; break;
				case "x": frame.xForce = value; break;
				case "y": frame.yForce = value; break;
				case "nc": frame.canCancel = false; break;
				case "k": strike.damageDealt = (int)value; break;
				case "dx": strike.damageForceX = value; break;
				case "dy": strike.damageForceY = value; break;
				case "g": strike.collideWithGround = true; break;
				default:
					if (token[0] == '<')
					{
						frame.callMethodAtStart = token.Substring(1);
					}
					else if (token[0] == '>')
					{
						frame.callMethodAtEnd = token.Substring(1);
					}
					break;
			}
		}
		go.SetActive(false);
		return frame;
	}

	/// <summary>
	/// The health orbs that float over a fighter, with the orb prefab they make.
	/// </summary>
	public static HealthSpirits Spirits()
	{
		GameObject orb = Scenes.Obj("Health Spirit");
		Scenes.Art(orb);
		HealthSpirit spirit = orb.AddComponent<HealthSpirit>();
		spirit.spriteFrames = Scenes.Sprites("spirit", 8);
		spirit.spritePopFrames = Scenes.Sprites("spirit pop", 8);
		spirit.glow = Scenes.Art(Scenes.Obj("Glow", orb.transform));
		spirit.glowCentre = Scenes.Art(Scenes.Obj("Glow Centre", orb.transform));
		spirit.damageColor = Color.red;
		spirit.regenColor = new Color(.2f, .9f, 1);
		Engine.MarkPrefab(orb);
		HealthSpirits spirits = Scenes.Add<HealthSpirits>("Health Spirits");
		spirits.spiritPrefab = spirit;
		Engine.MarkPrefab(spirits.gameObject);
		return spirits;
	}

	/// <summary>
	/// The head that a beheading blow sends flying.
	/// </summary>
	public static Rigidbody Head()
	{
		Rigidbody head = Scenes.Add<Rigidbody>("Decapitated Head");
		Scenes.Art(Scenes.Obj("Head Sprite", head.transform));
		head.gameObject.SetActive(false);
		Engine.MarkPrefab(head.gameObject);
		return head;
	}

	/// <summary>
	/// A fighter for player playerNum (0 to 3) at position, sharing the move, orb and head prefabs.
	/// The animator comes before Punchy so that its moves exist when Punchy starts.
	/// </summary>
	public static Punchy Fighter(int playerNum, Vector3 position, MoveData[] moves, HealthSpirits spirits, Rigidbody head)
	{
		GameObject go = Scenes.Obj("Fighter " + (playerNum + 1), null, position.x, position.y);
		CharacterAnimatorMoveData animator = go.AddComponent<CharacterAnimatorMoveData>();
		animator.moves = (MoveData[])moves.Clone();
		Punchy punchy = go.AddComponent<Punchy>();
		go.AddComponent<Player>();
		punchy.soundHolder = Scenes.Sounds(go);
		punchy.playerNum = playerNum;
		punchy.healthHolderPrefab = spirits;
		punchy.decapitatedHeadPrefab = head;
		GameObject shadow = Scenes.Obj("Shadow", go.transform);
		punchy.shadow = Scenes.Art(shadow);
		animator.shadowAnimator = shadow.AddComponent<ShadowAnimator>();
		animator.shadowAnimator.sprites = Scenes.Sprites("shadow", 4);
		return punchy;
	}
}
