// The start: builds in code, with blank placeholder art, the objects that each scene's scripts need,
// as Unity would load them from the scene files. Register gives the engine one builder per scene
// name that the code loads; tests reach the same builders through Scenes.Register and then
// Engine.LoadScene (a builder must run inside a load, where waking waits until it has finished).
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Static builders for every scene. Builders create live objects in the current scene; the ones
/// passed to Engine.MarkPrefab serve as templates that the game's scripts copy.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// The five stage scene names. Register makes one builder for each, and UI makes one round
	/// sprite per entry through Stages.Length.
	/// </summary>
	public static readonly string[] Stages = { "KombatMikeForest", "KombatNewForest", "KombatMoonRiver", "KombatSunset", "KombatSkybridge" };

	// Where the four fighters start, left of centre to right; the rock at x -110 closes the left side.
	public static readonly Vector3[] SpawnPoints = { new Vector3(-60, -65, 0), new Vector3(60, -65, 0), new Vector3(-20, -65, 0), new Vector3(20, -65, 0) };

	/// <summary>
	/// One colour per player index 0 to 3. Shade derives the others: victory backgrounds at half
	/// strength, blood at 0.7, and glow at half plus 0.5 grey, so red (1, .2, .2) glows at (1, .6,
	/// .6).
	/// </summary>
	static readonly Color[] heroColours = { new Color(1, .2f, .2f), new Color(.2f, .4f, 1), new Color(.2f, .9f, .3f), new Color(1, .85f, .2f) };

	/// <summary>
	/// Only maps scene names to builders; nothing is built until Engine.LoadScene runs the builder
	/// registered under that name.
	/// </summary>
	public static void Register()
	{
		// The project's script execution order: the menu reads a pause press after the fighters' Player.
		Engine.SetExecutionOrder(typeof(PauseMenu), 1);
		Engine.RegisterScene("Title Screen", TitleScreen);
		Engine.RegisterScene("Join Screen", JoinScreen);
		foreach (string stage in Stages)
		{
			// Each lambda captures this per-iteration copy, so every stage's builder calls Stage
			// with its own name.
			string name = stage;
			Engine.RegisterScene(name, () => Stage(name));
		}
		Engine.RegisterScene("Victory", VictoryScreen);
	}

	/// <summary>
	/// The main camera has no parent here, and Effects(false) leaves out the fight-only effects.
	/// </summary>
	public static void TitleScreen()
	{
		MainCamera(null);
		SoundPlayer();
		Effects(false);
		Intro intro = Add<Intro>("Intro");
		intro.title = Obj("Title", intro.transform);
		IntroParts(intro);
	}

	/// <summary>
	/// No camera or sound player is built here; only the join controller and its per-player objects
	/// are.
	/// </summary>
	public static void JoinScreen()
	{
		JoinController join = Add<JoinController>("Join Controller");
		var players = new GameObject[4];
		var texts = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			// The "Player N" name matters: Program.Status drops the seven-character "Player "
			// prefix and parses N, so "Player 3" reads control scheme index 2. The images stay
			// inactive until someone joins, while the join texts start active.
			players[i] = Image("Player " + (i + 1), join.transform).gameObject;
			players[i].SetActive(false);
			texts[i] = Text("Join Text " + (i + 1), join.transform, "Press attack to join").gameObject;
		}
		// Set fills private fields, so these strings must match JoinController's field names
		// exactly.
		Set(join, "_playerObjects", players);
		Set(join, "_joinTexts", texts);
	}

	public static void VictoryScreen()
	{
		MainCamera(null);
		SoundPlayer();
		Effects(false);
		// This second camera is handed to Victory as its background camera, beside the main
		// camera.
		Camera background = Add<Camera>("Background Camera");
		Victory victory = Add<Victory>("Victory");
		victory.victoryTexts = new GameObject[4];
		victory.backgroundColours = new Color[4];
		victory.lineColours = new Gradient[4];
		for (int i = 0; i < 4; i++)
		{
			victory.victoryTexts[i] = Text("Victory Text " + (i + 1), victory.transform, "Player " + (i + 1) + " wins").gameObject;
			// Half shade, so blue (.2, .4, 1) becomes a (.1, .2, .5) background.
			victory.backgroundColours[i] = Shade(heroColours[i], .5f);
			victory.lineColours[i] = new Gradient();
		}
		victory.backgroundCamera = background;
		victory.line = Add<LineRenderer>("Line", victory.transform);
		IntroParts(victory);
	}

	/// <summary>
	/// One builder for the five stages: ground, fighters and graves, UI with scores and pause menu,
	/// effects, sound, camera rig, time, audience and scenery.
	/// </summary>
	public static void Stage(string name)
	{
		// The level controller's object takes the stage's scene name.
		LevelController level = Add<LevelController>(name);
		level.shadowColor = new Color(0, 0, 0, .5f);
		level.dustColor = new Color(.8f, .75f, .6f);
		level.vignetteColour = new Color(.1f, 0, .1f);

		Transform ground = Obj("Ground").transform;
		// The floor is centred at y -85 and is 40 high, so its top is at -65, the y of the spawn
		// points and graves. At 640 wide it spans x -320 to 320.
		Box("Floor", ground, 0, -85, 640, 40, "Ground");
		// The rock spans x -120 to -100 and y -65 to -45, so it sits on the floor's top.
		Box("Rock", ground, -110, -55, 20, 20, "Ground");
		// The platform has no parent; it is 4 high, so its top is at y -25.
		Box("Platform", null, 130, -27, 60, 4, "Platform");

		SoundHolder sounds = SoundPlayer();

		// HeroController wakes first, so the fighters that do not play are put away before they wake.
		HeroController heroes = Add<HeroController>("Hero Controller");
		// These three prefabs are built once and shared by the hero prefab and all four fighters.
		// Fighter copies the moves array, but the MoveData objects in it stay shared.
		MoveData[] moves = FighterPrefab.Moves();
		HealthSpirits spirits = FighterPrefab.Spirits();
		Rigidbody head = FighterPrefab.Head();
		// The prefab is built as player 0 at the origin and then marked as a prefab, apart from
		// the four live fighters.
		heroes.heroPrefab = FighterPrefab.Fighter(0, Vector3.zero, moves, spirits, head);
		Engine.MarkPrefab(heroes.heroPrefab.gameObject);
		heroes.heroMaterials = new Material[4];
		heroes.heroBloodColours = new Color[4];
		heroes.heroColours = new Color[4];
		heroes.heroGlowColours = new Color[4];
		heroes.heroUIColours = new Color[4];
		var graves = new GraveStone[4][];
		for (int i = 0; i < 4; i++)
		{
			heroes.heroMaterials[i] = Material("Player " + (i + 1));
			heroes.heroBloodColours[i] = Shade(heroColours[i], .7f);
			heroes.heroColours[i] = heroColours[i];
			heroes.heroGlowColours[i] = Shade(heroColours[i], .5f) + new Color(.5f, .5f, .5f, 0);
			heroes.heroUIColours[i] = heroColours[i];
			graves[i] = new GraveStone[3];
			for (int j = 0; j < 3; j++)
			{
				// Each player's three graves sit 20 apart, and the groups sit 100 apart. For
				// example, player 2's third grave (i 1, j 2) is at x -150 + 100 + 40 = -10, on the
				// floor's top at y -65.
				GameObject grave = Obj("Grave " + (i + 1) + "-" + (j + 1), null, -150 + 100 * i + 20 * j, -65);
				SpriteSM(grave);
				graves[i][j] = grave.AddComponent<GraveStone>();
				graves[i][j].soundHolder = sounds;
			}
		}
		heroes.hero1Graves = graves[0];
		heroes.hero2Graves = graves[1];
		heroes.hero3Graves = graves[2];
		heroes.hero4Graves = graves[3];
		for (int i = 0; i < 4; i++)
		{
			// Fighter i starts at SpawnPoints[i], so the array order decides who starts where.
			FighterPrefab.Fighter(i, SpawnPoints[i], moves, spirits, head);
		}

		Effects(true);

		// The arena limits of -300 to 300 sit inside the floor's -320 to 320.
		CameraController rig = Add<CameraController>("Camera Rig");
		rig.followGraves = true;
		rig.minArenaX = -300;
		rig.maxArenaX = 300;
		// As a child of the rig, the main camera moves with it.
		Camera main = MainCamera(rig.transform);
		AmplifyColorEffect colour = main.gameObject.AddComponent<AmplifyColorEffect>();
		// The colour effect starts disabled; ScreenFlash holds it as its effect script.
		colour.enabled = false;
		main.gameObject.AddComponent<ScreenFlash>().effectScript = colour;
		main.gameObject.AddComponent<Vignetting>();
		Set(main.gameObject.AddComponent<WaterEffect>(), "_downSample", 2);
		// The world camera is also a child of the rig and follows the main camera.
		Camera world = Add<Camera>("World Camera", rig.transform);
		world.orthographic = true;
		world.gameObject.AddComponent<WorldCameraFollowOrtho>().followCamera = main;

		UI();
		Add<TimeController>("Time Controller");

		Transform audience = Add<AudienceController>("Audience").transform;
		for (int i = 0; i < 3; i++)
		{
			// Members stand at x -150, 0 and 150. Of the four sprites, AudienceMember keeps frame
			// 0 as the idle pose and ping-pongs through frames 1 to 3.
			GameObject member = Obj("Audience Member " + (i + 1), audience, -150 + 150 * i, -40);
			Art(member);
			AudienceMember cheer = member.AddComponent<AudienceMember>();
			cheer.spriteFrames = Sprites("audience", 4);
			cheer.soundHolder = sounds;
		}

		// The controller sits at (-100, 150). The Leaf Spawn child at local x 150 is therefore at
		// world x 50.
		FallingLeafController leaves = Add<FallingLeafController>("Falling Leaves", null, -100, 150);
		leaves.setLeafStartHeight = 150;
		leaves.setLeafGroundHeight = -80;
		Obj("Leaf Spawn", leaves.transform, 150, 0);
		for (int i = 0; i < 3; i++)
		{
			// The leaves start at x -200, -100 and 0, at heights 0, 60 and 120.
			GameObject leaf = Obj("Leaf " + (i + 1), null, -200 + 100 * i, 60 * i);
			Art(leaf);
			leaf.AddComponent<FallingLeaf>().sprites = Sprites("leaf", 4);
		}

		// Art returns the renderer, so LeavesRustle goes on the Tree Leaves child, not on the
		// Tree.
		Art(Obj("Tree Leaves", Obj("Tree", null, 200, 0).transform)).gameObject.AddComponent<LeavesRustle>();
		BobVertically lantern = Art(Obj("Lantern", null, -200, 20)).gameObject.AddComponent<BobVertically>();
		Set(lantern, "_bobDistance", 3f);
		Set(lantern, "_bobSpeed", 2f);
		SpriteSM(Obj("Waterfall", null, 250, -20)).gameObject.AddComponent<ScrollSprite>();
		ScrollAndWrap clouds = Art(Obj("Clouds", null, 0, 100)).gameObject.AddComponent<ScrollAndWrap>();
		Set(clouds, "_scrollSpeed", 8f);
		Set(clouds, "_wrapDistance", 400f);
		LineRenderer banner = Add<LineRenderer>("Banner Line", null, 0, 80);
		// The four points run from x -60 to 60 in steps of 40, all at y 80.
		banner.numPositions = 4;
		for (int i = 0; i < 4; i++)
		{
			banner.SetPosition(i, new Vector3(-60 + 40 * i, 80, 0));
		}
		WobblyLine wobble = banner.gameObject.AddComponent<WobblyLine>();
		Set(wobble, "_wobbleSpeed", 1f);
		Set(wobble, "_wobbleAmount", 2f);
		SpiralLine spiral = Add<LineRenderer>("Spiral", null, 0, 60).gameObject.AddComponent<SpiralLine>();
		Set(spiral, "_wobbleSpeed", 1f);
		Set(spiral, "_wobbleAmount", 1f);
		Set(spiral, "_variation", .1f);
		GameObject glint = Obj("Sword Glint", null, 100, 40);
		Art(Obj("Glint Sprite", glint.transform));
		glint.AddComponent<Glint>();
	}

	// The stage's UI: four score counters (awake from the start: the tally sets all four), the fanfare's round, fight and
	// showdown texts with their splatters, and the pause menu.
	static void UI()
	{
		// The score marker is a prefab of five stroke images, with 2 horizontal and 3 vertical
		// stroke sprites.
		UIController ui = Add<UIController>("UI");
		GameObject marker = Obj("Score Marker");
		ScoreMarker strokes = marker.AddComponent<ScoreMarker>();
		var images = new Image[5];
		for (int i = 0; i < 5; i++)
		{
			images[i] = Image("Stroke " + (i + 1), marker.transform);
		}
		Set(strokes, "_markers", images);
		Set(strokes, "_horizontalSprites", Sprites("stroke across", 2));
		Set(strokes, "_verticalSprites", Sprites("stroke", 3));
		Engine.MarkPrefab(marker);
		var counters = new ScoreCounter[4];
		for (int i = 0; i < 4; i++)
		{
			// Counters stand 200 apart, at x -300, -100, 100 and 300, and each one's private
			// _playerNum is its index.
			counters[i] = Add<ScoreCounter>("Score " + (i + 1), ui.transform, -300 + 200 * i, 300);
			Set(counters[i], "_markerPrefab", marker);
			Set(counters[i], "_playerNum", i);
		}
		Set(ui, "_scoreCounters", counters);
		foreach (string field in new[] { "_roundText", "_fightText", "_roundSplatter", "_fightSplatter", "_showdownText" })
		{
			// The object is named after the field without its underscore, so "_roundText" builds
			// "roundText".
			Set(ui, field, Image(field.Substring(1), ui.transform));
		}
		Set(ui, "_roundSprites", Sprites("round", Stages.Length));

		PauseMenu pause = Add<PauseMenu>("Pause Menu", ui.transform);
		Set(pause, "_blackStripTransform", Image("Black Strip", pause.transform).transform);
		for (int i = 1; i <= 8; i++)
		{
			// Type.GetField(string) finds only public fields, so splatter1 to splatter8 are set
			// directly rather than through Set.
			typeof(PauseMenu).GetField("splatter" + i).SetValue(pause, Image("Splatter " + i, pause.transform));
		}
		string[] labels = { "Resume", "New Game", "Quit" };
		for (int i = 0; i < 3; i++)
		{
			PauseMenuOption option = Text(labels[i], pause.transform, labels[i]).gameObject.AddComponent<PauseMenuOption>();
			// Casting i makes the label at index i carry PauseOption value i, so the order of
			// labels decides each option.
			Set(option, "_option", (PauseOption)i);
			Set(option, "_selectedColour", Color.red);
		}
	}

	// The parts that the title and victory screens share through Intro.
	static void IntroParts(Intro intro)
	{
		// The SoundHolder goes on the intro object itself, not on a separate sound player.
		intro.soundHolder = Sounds(intro.gameObject);
		intro.kanji = Image("Kanji", intro.transform).gameObject;
		intro.pressStartText = Text("Press Start", intro.transform, "Press start").gameObject;
		intro.pressStartSplatter = Image("Press Start Splatter", intro.transform).gameObject;
		intro.splatters = new GameObject[10];
		for (int i = 0; i < 10; i++)
		{
			intro.splatters[i] = Image("Splatter " + (i + 1), intro.transform).gameObject;
		}
	}

	// The effects: sparks and clash on every screen; blood, dust, slash, ring and confetti in a fight.
	static void Effects(bool fight)
	{
		EffectsController fx = Add<EffectsController>("Effects");
		fx.sparkEmitter = Add<ParticleEmitter>("Sparks", fx.transform);
		fx.clashPrefab = Prefab<ClashShing>("Clash");
		// Title and victory screens stop here, so only sparks and clash are set.
		if (!fight)
		{
			return;
		}
		fx.confettiEmmitter1 = Add<ParticleEmitter>("Confetti 1", fx.transform);
		fx.confettiEmmitter2 = Add<ParticleEmitter>("Confetti 2", fx.transform);
		fx.bloodEmitterPlayer1 = Add<ParticleEmitter>("Blood 1", fx.transform);
		fx.bloodEmitterPlayer2 = Add<ParticleEmitter>("Blood 2", fx.transform);
		fx.bloodEmitterPlayer3 = Add<ParticleEmitter>("Blood 3", fx.transform);
		fx.bloodEmitterPlayer4 = Add<ParticleEmitter>("Blood 4", fx.transform);
		fx.bloodEmitterLarge = Add<ParticleEmitter>("Blood Large", fx.transform);
		fx.slashPrefab = Prefab<HitSlashEffect>("Slash");
		// The chained assignment sets both startScale and curScale to 1.
		fx.slashPrefab.startScale = fx.slashPrefab.curScale = 1;
		fx.slashPrefab.endScale = 3;
		fx.slashPrefab.life = .15f;
		fx.slashPrefab.speed = 100;
		fx.ringPrefab = Prefab<DistortionGrow>("Ring");
		fx.dustPlumePrefab = Puff("Dust Plume");
		fx.dustAttackPrefab = Puff("Dust Attack");
		fx.bloodPuffPrefabs = new[] { Puff("Blood Puff") };
		fx.bloodSprayPrefabs = new[] { Puff("Blood Spray") };
	}

	/// <summary>
	/// Puffs use a MeshRenderer and SpriteSM, whereas Prefab uses a SpriteRenderer.
	/// </summary>
	static Puff Puff(string name)
	{
		GameObject go = Obj(name);
		SpriteSM(go);
		Puff puff = go.AddComponent<Puff>();
		Engine.MarkPrefab(go);
		return puff;
	}

	static T Prefab<T>(string name) where T : Component
	{
		GameObject go = Obj(name);
		Art(go);
		T component = go.AddComponent<T>();
		Engine.MarkPrefab(go);
		return component;
	}

	static Camera MainCamera(Transform parent)
	{
		Camera camera = Add<Camera>("Main Camera", parent);
		// "MainCamera" is the tag that Unity's Camera.main looks up.
		camera.tag = "MainCamera";
		camera.orthographic = true;
		// An orthographic size of 100 shows 100 units above and below the camera's centre.
		camera.orthographicSize = 100;
		camera.gameObject.AddComponent<ScreenShake>();
		return camera;
	}

	// The scene's sound player, its SoundHolder beside it; returns the SoundHolder.
	static SoundHolder SoundPlayer()
	{
		GameObject go = Obj("Sound");
		SoundHolder holder = Sounds(go);
		Sound sound = go.AddComponent<Sound>();
		sound.mainMusic = go.AddComponent<AudioSource>();
		// 44100 × 120 samples at 44100 Hz make a 120-second mono clip.
		sound.mainMusic.clip = AudioClip.Create("mainMusic", 44100 * 120, 1, 44100, false);
		return holder;
	}

	/// <summary>
	/// Adds a SoundHolder whose every clip field holds a blank clip named after the field.
	/// </summary>
	public static SoundHolder Sounds(GameObject go)
	{
		SoundHolder holder = go.AddComponent<SoundHolder>();
		// Only public fields are found. Each AudioClip field gets one clip, and each AudioClip[]
		// field gets a one-element array; fields of other types are left alone.
		foreach (FieldInfo field in typeof(SoundHolder).GetFields())
		{
			if (field.FieldType == typeof(AudioClip))
			{
				field.SetValue(holder, Clip(field.Name));
			}
			else if (field.FieldType == typeof(AudioClip[]))
			{
				field.SetValue(holder, new[] { Clip(field.Name) });
			}
		}
		return holder;
	}

	static AudioClip Clip(string name)
	{
		// 4410 samples at 44100 Hz make a 0.1-second mono clip.
		return AudioClip.Create(name, 4410, 1, 44100, false);
	}

	internal static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0)
	{
		var go = new GameObject(name);
		// The parent is set before localPosition, so x and y are relative to the parent, or world
		// coordinates when the parent is null.
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	internal static T Add<T>(string name, Transform parent = null, float x = 0, float y = 0) where T : Component
	{
		return Obj(name, parent, x, y).AddComponent<T>();
	}

	// A box collider of width w and height h on the named layer.
	internal static BoxCollider Box(string name, Transform parent, float x, float y, float w, float h, string layer)
	{
		BoxCollider box = Add<BoxCollider>(name, parent, x, y);
		// The depth is fixed at 100, so each box reaches 50 units either side of its z.
		box.size = new Vector3(w, h, 100);
		box.gameObject.layer = LayerMask.NameToLayer(layer);
		return box;
	}

	// Sets a field, private ones ([SerializeField]) too, as the scene file would.
	internal static void Set(object target, string field, object value)
	{
		// The field is looked up by name when the scene builds. A name that matches no field makes
		// GetField return null, and SetValue then throws NullReferenceException.
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
	}

	// Blank placeholder art.
	internal static Material Material(string name)
	{
		// Each material gets its own blank 16 by 16 texture.
		return new Material(Shader.Find("Sprites/Default")) { name = name, mainTexture = new Texture2D(16, 16) };
	}

	internal static Sprite[] Sprites(string name, int count)
	{
		var sprites = new Sprite[count];
		for (int i = 0; i < count; i++)
		{
			// Sprites are named by index, such as "leaf 0" to "leaf 3".
			sprites[i] = new Sprite { name = name + " " + i };
		}
		return sprites;
	}

	internal static SpriteRenderer Art(GameObject go)
	{
		SpriteRenderer renderer = go.AddComponent<SpriteRenderer>();
		renderer.sprite = Sprites(go.name, 1)[0];
		renderer.sharedMaterial = Material(go.name);
		return renderer;
	}

	internal static SpriteSM SpriteSM(GameObject go)
	{
		// A MeshRenderer with a blank material goes first, then a 16 by 16 SpriteSM.
		go.AddComponent<MeshRenderer>().sharedMaterial = Material(go.name);
		SpriteSM sprite = go.AddComponent<SpriteSM>();
		sprite.pixelDimensions = new Vector2(16, 16);
		sprite.width = sprite.height = 16;
		return sprite;
	}

	static Color Shade(Color c, float m)
	{
		// Only r, g and b are scaled; this constructor sets alpha to 1.
		return new Color(c.r * m, c.g * m, c.b * m);
	}

	static Image Image(string name, Transform parent)
	{
		Image image = Add<Image>(name, parent);
		image.sprite = Sprites(name, 1)[0];
		return image;
	}

	static Text Text(string name, Transform parent, string text)
	{
		Text label = Add<Text>(name, parent);
		label.text = text;
		return label;
	}
}
