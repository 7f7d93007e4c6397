/*
 * Tests the stage scenery by stepping a loaded stage and checking each decoration's motion against
 * its expected formula or range every frame: falling leaves, rustling, bobbing, cloud scrolling
 * and wrapping, a banner line, a glint sweep, the shadow, the waterfall scroll and a spiral line.
 * The second test builds a cloud and a line by hand, sets their private fields or calls their
 * private hook by reflection, and checks the wrap arithmetic and the order of the line's points.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class SceneryTests : GameTest
{
	static T Get<T>(string name) where T : Component
	{
		// Single throws unless exactly one component of type T bears that object name.
		return Object.FindObjectsOfType<T>().Single(c => c.name == name);
	}

	// Over four seconds of a stage, each piece of scenery moves or animates as its comment says.
	[Fact]
	public void StageSceneryMovesAndAnimates()
	{
		Load("KombatMikeForest");
		Engine.Step();
		FallingLeaf[] leaves = Object.FindObjectsOfType<FallingLeaf>();
		Transform rustle = Find<LeavesRustle>().transform, bob = Find<BobVertically>().transform, clouds = Find<ScrollAndWrap>().transform;
		SpriteSM waterfall = Find<ScrollSprite>().GetComponent<SpriteSM>();
		LineRenderer banner = Find<WobblyLine>().GetComponent<LineRenderer>(), spiral = Find<SpiralLine>().GetComponent<LineRenderer>();
		Material glint = Get<SpriteRenderer>("Glint Sprite").material;
		SpriteRenderer shadow = HeroController.heroes[0].GetComponent<CharacterAnimator>().shadowAnimator.GetComponent<SpriteRenderer>();
		// The points a recycled leaf reappears at.
		var spawns = new[] { new Vector3(-100, 150, 0), new Vector3(50, 150, 0) };
		var shadows = new HashSet<Sprite>();
		var leafSprites = new HashSet<Sprite>();
		var sweep = new List<float>();
		bool recycled = false;
		for (int i = 0; i < 300; i++)
		{
			Vector3[] before = leaves.Select(l => l.transform.position).ToArray();
			Engine.Step();
			for (int j = 0; j < leaves.Length; j++)
			{
				Vector3 now = leaves[j].transform.position;
				recycled |= spawns.Contains(now);
				// Every leaf either reappears at a spawn point or moves right and down.
				Assert.True(spawns.Contains(now) || now.x > before[j].x && now.y < before[j].y);
			}
			// A rustle offset of at most 5 on each axis gives a length of at most 5√2.
			Assert.InRange((rustle.localPosition - Vector3.zero).magnitude, 0, 5 * Mathf.Sqrt(2) + 0.01f);
			Assert.InRange(bob.position.y, 17, 23);
			Assert.Equal(-200, bob.position.x);
			Vector3 cam = Camera.main.transform.position;
			// Clouds sit at 8 × time plus half the camera's x, and at 100 plus half its y.
			Assert.InRange((new Vector3(8 * Time.time + cam.x / 2, 100 + cam.y / 2, 0) - clouds.position).magnitude, 0, 0.01f);
			for (int k = 0; k < 4; k++)
			{
				// Each banner point keeps within 2 per axis of x = -60, -20, 20 or 60 at y = 80.
				Assert.InRange((banner.GetPosition(k) - new Vector3(-60 + 40 * k, 80, 0)).magnitude, 0, 2 * Mathf.Sqrt(2) + 0.01f);
			}
			sweep.Add(glint.GetFloat("_GlintPosition"));
			shadows.Add(shadow.sprite);
			leafSprites.Add(leaves[0].GetComponent<SpriteRenderer>().sprite);
		}
		Assert.True(recycled);
		// The first leaf shows four sprites over the 300 frames.
		Assert.Equal(4, leafSprites.Count);
		Assert.True(shadows.Count > 1);
		Assert.Contains(sweep, g => g > 0.2f && g < 0.8f);
		// The waterfall's sheet scrolls down at 8 pixels per second.
		Assert.Equal(-8 * Time.time, waterfall.lowerLeftPixel.y, 0.01f);
		Assert.Equal(60, spiral.numPositions);
		// The spiral's last point ends near (0, 60) while its first point lies more than 1000
		// away.
		Assert.InRange((spiral.GetPosition(59) - new Vector3(0, 60, 0)).magnitude, 0, 2.1f);
		Assert.True((spiral.GetPosition(0) - new Vector3(0, 60, 0)).magnitude > 1000);
	}

	// Clouds scrolled past the wrap distance jump to its other end and go on, plus half the camera's position;
	// a line of children, when validated, runs through its children in order.
	[Fact]
	public void CloudsWrapAndLineJoinsChildren()
	{
		Load("KombatMikeForest");
		var cloud = new GameObject("Cloud");
		// Inactive, so the private fields are set before the component's start-up code can run.
		cloud.SetActive(false);
		cloud.transform.position = new Vector3(398, 0, 0);
		ScrollAndWrap wrap = cloud.AddComponent<ScrollAndWrap>();
		foreach (var (field, value) in new[] { ("_scrollSpeed", 8f), ("_wrapDistance", 400f) })
		{
			typeof(ScrollAndWrap).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(wrap, value);
		}
		cloud.SetActive(true);
		Engine.Step(30);
		// Starting at 398 and scrolling 8 per second, the cloud passes the 400 wrap distance, and
		// the expected x counts the last 14 steps of scroll from -400, plus half the camera's x.
		Assert.Equal(-400 + 8 * 14 / 60f + Camera.main.transform.position.x / 2, cloud.transform.position.x, 0.01f);

		LineRenderer line = new GameObject("Line").AddComponent<LineRenderer>();
		var points = new[] { new Vector3(1, 2, 0), new Vector3(5, -3, 0), new Vector3(-4, 7, 1) };
		foreach (Vector3 point in points)
		{
			new GameObject("Point").transform.parent = line.transform;
			// The new child is the last one, so this sets the position of the point just added.
			line.transform.GetChild(line.transform.childCount - 1).position = point;
		}
		LineOfChildren joiner = line.gameObject.AddComponent<LineOfChildren>();
		// OnValidate is non-public, so reflection invokes it to make the line read its children.
		typeof(LineOfChildren).GetMethod("OnValidate", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(joiner, null);
		Assert.Equal(points, Enumerable.Range(0, line.numPositions).Select(line.GetPosition));
	}
}
