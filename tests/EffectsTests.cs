using System.Linq;
using UnityEngine;
using Xunit;

public class EffectsTests : GameTest
{
	// A prefab of T on an object with a SpriteSM or another part P.
	static T Prefab<T, P>(string name) where T : Component where P : Component
	{
		P part = new GameObject(name).AddComponent<P>();
		Engine.MarkPrefab(part.gameObject);
		return part.gameObject.AddComponent<T>();
	}

	static MonoBehaviour EffectAt(float x, float y)
	{
		return Object.FindObjectsOfType<MonoBehaviour>().Single(e => !(e is SpriteSM) && e.transform.position.x == x && e.transform.position.y == y);
	}

	// Each call of a fight puts its effect at the place given, which then moves, grows or shrinks, and
	// removes itself at the end of its short life.
	[Theory]
	[InlineData("DustPlume")]
	[InlineData("DustAttack")]
	[InlineData("Blood")]
	[InlineData("BloodSpray")]
	[InlineData("Clash")]
	[InlineData("Ring")]
	[InlineData("Slash")]
	public void EffectAppearsWhereGivenAnimatesAndRemovesItself(string call)
	{
		Load("KombatMikeForest");
		Engine.Step();
		Color red = new Color(1, 0, 0);
		switch (call)
		{
			case "DustPlume": EffectsController.CreateDustPlume(33, 44, 60, 0); break;
			case "DustAttack": EffectsController.CreateDustAttack(33, 44, -1, 0, 50); break;
			case "Blood": EffectsController.CreateBloodEffect(33, 44, 0, 60, red); break;
			case "BloodSpray": EffectsController.CreateBloodSprayEffect(33, 44, -60, 0, red); break;
			case "Clash": EffectsController.CreateClashEffect(33, 44); break;
			case "Ring": EffectsController.CreateRingEffect(33, 44); break;
			case "Slash": EffectsController.CreateSlashEffect(33, 44, Vector2.up); break;
		}
		MonoBehaviour effect = EffectAt(33, 44);
		Vector3 position = effect.transform.position, scale = effect.transform.localScale;
		if (effect is Puff)
		{
			Color expected = call == "DustPlume" ? LevelController.GetDustColor() : call == "DustAttack" ? Color.white : red;
			Assert.Equal(expected, effect.GetComponent<SpriteSM>().color);
		}
		if (call == "DustAttack")
		{
			Assert.Equal(-1, scale.x);
			Assert.Equal(90, effect.transform.localEulerAngles.z, 3);
		}
		Engine.Step(4);
		Assert.True(effect.transform.position != position || effect.transform.localScale != scale);
		Engine.Step(20);
		Assert.True(effect == null);
	}

	// A delayed puff stays hidden and still for its delay, then shows, moves and steps through its frames.
	[Fact]
	public void DelayedPuffWaitsHidden()
	{
		Load("KombatMikeForest");
		Engine.Step();
		Puff puff = EffectsController.CreatePuffEffect(PuffEffectType.BloodPuff, 10, 20, 0.1f, 0, 2, new Vector3(60, 0, 0));
		Assert.Equal(2, puff.transform.localScale.x);
		Engine.Step(5);
		Assert.False(puff.GetComponent<Renderer>().enabled);
		Assert.Equal(10, puff.transform.position.x);
		Engine.Step(4);
		Assert.True(puff.GetComponent<Renderer>().enabled && puff.transform.position.x > 10);
		Assert.True(puff.GetComponent<SpriteSM>().lowerLeftPixel.x > 0);
	}

	// A spawned projectile flies by its velocity with a yellow glow where it started; the glow fades and
	// shrinks toward half its size and goes after 0.3 s, the projectile after its 2 s life.
	[Fact]
	public void ProjectileFliesFromAGlowAndBothRemoveThemselves()
	{
		Load("KombatMikeForest");
		new GameObject("Projectiles").AddComponent<ProjectileController>();
		EffectsController.instance.explosionGlow1Prefab = Prefab<GlowSudden, SpriteSM>("Glow");
		Projectile projectile = ProjectileController.SpawnProjectile(Prefab<Projectile, SpriteRenderer>("Bullet"), 10, 20, 120, 0, 1);
		SpriteSM glow = Object.FindObjectsOfType<GlowSudden>().Single().GetComponent<SpriteSM>();
		float size = glow.width;
		Assert.InRange(size, 5, 20);
		Assert.Equal(Color.yellow, glow.color);
		Assert.Equal(new Vector3(10, 20, 0), glow.transform.position);
		Engine.Step(10);
		Assert.InRange(glow.width, size / 2, size * 0.99f);
		Assert.True(glow.color.r < 1);
		Assert.Equal(30, projectile.transform.position.x, 3);
		Engine.Step(10);
		Assert.True(glow == null);
		Engine.Step(105);
		Assert.True(projectile == null);
	}

	// A gib falls, lands and bounces on the ground, and is destroyed when its life (1 to 3 s) runs out.
	[Fact]
	public void GibFallsBouncesOnGroundAndExpires()
	{
		Load("KombatMikeForest");
		Gib gib = Prefab<Gib, SpriteSM>("Gib");
		GibsHolder holder = Prefab<GibsHolder, SpriteRenderer>("Gibs");
		holder.gibs = new Shrapnel[] { gib };
		EffectsController.CreateGibs(holder, 0, -40, 0, 0, 0, false);
		Gib flying = Object.FindObjectsOfType<Gib>().Single();
		Assert.Equal(-40, flying.transform.position.y);
		Engine.Step(50);
		Assert.InRange(flying.transform.position.y, -65, -64);
		Engine.Step(135);
		Assert.True(flying == null);
	}

	// A shrapnel trail draws its line while it flies, bounces only while more than 60% of its life (2 to 3 s)
	// is left and then rests, keeps only its newest point once its life is spent, and goes once life is below minus
	// its starting value. Each frame it covers its whole step, also one that is not a whole number of points long.
	[Fact]
	public void ShrapnelTrailBouncesThenRestsAndFades()
	{
		Load("KombatMikeForest");
		ShrapnelTrail prefab = Prefab<ShrapnelTrail, LineRenderer>("Blood Trail");
		ShrapnelTrail trail = Object.Instantiate(prefab);
		trail.Launch(0, -60, 30, 150);
		LineRenderer line = trail.GetComponent<LineRenderer>();
		float lowest = 0, bounced = 0;
		for (int i = 0; i < 200; i++)
		{
			float y = trail.transform.position.y;
			Engine.Step();
			lowest = Mathf.Min(lowest, y);
			if (trail.transform.position.y > y && y < -64)
			{
				bounced = Time.time;
			}
			if (i == 10)
			{
				Assert.True(line.enabled && line.numPositions > 2);
			}
		}
		Assert.InRange(bounced, 0.6f, 1.2f);
		Assert.Equal(-65, lowest);
		Vector3 rest = trail.transform.position;
		Engine.Step(60);
		Assert.Equal(rest, trail.transform.position);
		Assert.True(line.numPositions == 2 && line.GetPosition(0) == line.GetPosition(1));
		Engine.Step(180);
		Assert.True(trail == null);
		trail = Object.Instantiate(prefab);
		trail.Launch(0, 100, 45, 0);
		Engine.Step();
		Assert.Equal(45 * Time.deltaTime, trail.transform.position.x, 3);
	}

	// A reaction bubble starts hidden; restarted, it grows, shows its mark, then its tail, holds at full size
	// unflipped under a mirrored parent, shrinks and hides itself, about 100 frames in all. Restarted, the bubble shows
	// again; a bubble with the help mark shows its mark too.
	[Fact]
	public void ReactionBubbleGrowsHoldsAndShrinks()
	{
		var prefab = new GameObject("Bubble");
		SpriteSM[] parts = Enumerable.Range(0, 9).Select(i => new GameObject("Part " + i).AddComponent<SpriteSM>()).ToArray();
		foreach (SpriteSM part in parts)
		{
			part.transform.parent = prefab.transform;
			part.SetSize(10, 8);
		}
		Engine.MarkPrefab(prefab);
		ReactionBubble bubble = prefab.AddComponent<ReactionBubble>();
		bubble.bubbleSprite = parts[0];
		bubble.tailSprite = parts[1];
		bubble.player1Sprite = parts[2];
		bubble.player2Sprite = parts[3];
		bubble.player3Sprite = parts[4];
		bubble.player4Sprite = parts[5];
		bubble.exclamationSprite = parts[6];
		bubble.questionSprite = parts[7];
		bubble.helpSprite = parts[8];
		ReactionBubble helpBubble = Object.Instantiate(bubble);
		bubble = Object.Instantiate(bubble);
		Assert.False(bubble.gameObject.activeSelf);
		var head = new GameObject("Head");
		head.transform.localScale = new Vector3(-1, 1, 1);
		bubble.transform.parent = head.transform;
		bubble.RestartBubble(ReactionType.Player2);
		Engine.Step(2);
		Assert.InRange(bubble.bubbleSprite.width, 0.1f, 9);
		Assert.False(bubble.player2Sprite.gameObject.activeSelf);
		Engine.Step(8);
		Assert.True(bubble.player2Sprite.gameObject.activeSelf);
		Assert.False(bubble.tailSprite.gameObject.activeSelf);
		Engine.Step(26);
		Assert.True(bubble.tailSprite.gameObject.activeSelf);
		Engine.Step(42);
		Assert.InRange(bubble.bubbleSprite.width, 9.5f, 10.5f);
		Assert.Equal(-1, bubble.transform.localScale.x);
		Assert.True(bubble.gameObject.activeSelf);
		Engine.Step(25);
		Assert.False(bubble.gameObject.activeSelf);
		bubble.RestartBubble(ReactionType.Player1);
		helpBubble.transform.parent = head.transform;
		helpBubble.RestartBubble(ReactionType.Help);
		Engine.Step(40);
		Assert.True(bubble.bubbleSprite.gameObject.activeSelf);
		Assert.True(helpBubble.helpSprite.color.a > 0 && helpBubble.helpSprite.width > 0);
	}
}
