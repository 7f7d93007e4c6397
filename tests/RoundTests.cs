/*
 * Tests the round cycle: the start fanfare, a kill scoring in slow motion, graves dropping per
 * death, the respawn, the score tally across three rounds and the next stage loading. Private UI
 * and GameController state is read by reflection through Field, and Markers turns a score counter
 * into the number of strokes in each marker it shows.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class RoundTests : GameTest
{
	/// <summary>
	/// Pass a Type to read a static field, or an object to read an instance field on its runtime
	/// type; a wrong name makes GetField return null and the call throw.
	/// </summary>
	static T Field<T>(object target, string name)
	{
		BindingFlags flags = BindingFlags.Static | BindingFlags.Instance | BindingFlags.NonPublic;
		return (T)(target as System.Type ?? target.GetType()).GetField(name, flags).GetValue(target is System.Type ? null : target);
	}

	// The values of the markers that a score counter shows: the strokes shown by each marker shown.
	static int[] Markers(ScoreCounter counter)
	{
		// Each marker's value is the count of Image components found under it, so a score of 13
		// gives 5, 5, 3.
		return counter.GetComponentsInChildren<ScoreMarker>().Select(marker => marker.GetComponentsInChildren<Image>().Length).ToArray();
	}

	[Fact]
	public void OnlyPlayingFightersStayAndFanfareShowsRoundAndBlocksInput()
	{
		Load("KombatSunset");
		// Only players 0 and 1 keep a fighter on a loaded stage.
		Assert.Equal(new[] { 0, 1 }, Object.FindObjectsOfType<Punchy>().Select(punchy => punchy.playerNum).OrderBy(n => n));
		UIController ui = UIController.Instance;
		Image round = Field<Image>(ui, "_roundText");
		Run("wait 50");
		Assert.True(round.gameObject.activeSelf);
		Assert.False(Field<Image>(ui, "_showdownText").gameObject.activeSelf);
		Assert.Same(Field<Sprite[]>(ui, "_roundSprites")[0], round.sprite);
		Run("hold A", "wait 60");
		// A held A during the fanfare leaves player 1 at its start x of -60.
		Assert.Equal(-60f, HeroController.heroes[0].transform.position.x);
		Run("wait 100");
		Assert.False(round.gameObject.activeSelf);
		Assert.True(HeroController.heroes[0].transform.position.x < -70);
	}

	[Fact]
	public void LastStandingScoresInSlowMotionGraveDropsAndLoserRespawns()
	{
		Load("KombatMoonRiver");
		Run("wait 200");
		Character loser = HeroController.heroes[1];
		Kill(1);
		Assert.Equal(1, GameController.GetPlayerScore(0));
		// The kill drops time to 0.2 at once.
		Assert.Equal(0.2f, Time.timeScale);
		GraveStone grave = HeroController.instance.hero2Graves[0];
		// The grave is active and starts high above the stage before it falls.
		Assert.True(grave.gameObject.activeSelf && grave.transform.position.y > 1000);
		Assert.False(HeroController.instance.hero2Graves[1].gameObject.activeSelf || HeroController.instance.hero1Graves[0].gameObject.activeSelf);
		int from = 0;
		// Steps one frame at a time until the grave reaches the ground, capped at 300 steps; from
		// keeps the line count before the final step, so the gong check looks only at that step's
		// output.
		for (int i = 0; i < 300 && grave.transform.position.y > -65; i++)
		{
			from = Lines.Count;
			Engine.Step(1);
		}
		Assert.Equal(-65f, grave.transform.position.y);
		Assert.Contains("sound: deathGongSounds", Lines.Skip(from));
		Assert.True(Camera.main.transform.localPosition.y > 5, "a Down shake");
		Run("wait 60");
		Assert.Equal(1f, Time.timeScale);
		Character respawned = HeroController.heroes[1];
		// The respawn makes a new Character with full health, not the old one.
		Assert.NotSame(loser, respawned);
		Assert.Equal(4, respawned.health);
		Assert.False(HeroController.instance.doingRoundEndFanfare);
	}

	// Each death drops that player's next grave (index deaths - 1) while one is left.
	[Fact]
	public void EachDeathDropsNextGraveWhileOneIsLeft()
	{
		Load("KombatSkybridge");
		Run("wait 1");
		GraveStone[] graves = HeroController.instance.hero2Graves;
		for (int deaths = 1; deaths <= 4; deaths++)
		{
			HeroController.Death(1);
			// After each death the graves below index deaths are active: one grave, then two, and
			// so on.
			Assert.Equal(graves.Select((grave, i) => i < deaths), graves.Select(grave => grave.gameObject.activeSelf));
			// Remaining graves follow 3 - deaths: 2, 1, 0, then -1 on the fourth death.
			Assert.Equal(3 - deaths, HeroController.PlayerGravesRemaining(1));
		}
		Assert.DoesNotContain(HeroController.instance.hero1Graves, grave => grave.gameObject.activeSelf);
	}

	[Fact]
	public void ThreeRoundsTallyScoresThenNextStageLoads()
	{
		GameController.StartGame(2);
		Run("wait 200");
		for (int round = 0; round < 3; round++)
		{
			Kill(1);
			Run("wait 300");
		}
		ScoreCounter[] counters = Field<ScoreCounter[]>(UIController.Instance, "_scoreCounters");
		Run("wait 460");
		// After the tally, player 1 shows one marker of 3 strokes and player 2 none; counters 3
		// and 4 are hidden in a two-player game.
		Assert.Equal(new[] { 3 }, Markers(counters[0]));
		Assert.Empty(Markers(counters[1]));
		Assert.False(counters[2].gameObject.activeSelf || counters[3].gameObject.activeSelf);
		Run("wait 100");
		// The next stage is entry 1 of the rotation; the total score stays at 3 while the recent
		// score returns to 0.
		Assert.Equal(Field<string[]>(typeof(GameController), "_stageRotation")[1], SceneManager.GetActiveScene().name);
		Assert.Equal(1, GameController.CurrentStage);
		Assert.Equal(3, GameController.GetPlayerScore(0));
		Assert.Equal(0, GameController.GetRecentPlayerScore(0));
	}

	// Before any tally no score counter shows a marker.
	[Fact]
	public void ScoreCountersShowNoMarkersBeforeATally()
	{
		Load("KombatNewForest");
		Run("wait 1");
		Assert.All(Field<ScoreCounter[]>(UIController.Instance, "_scoreCounters"), counter => Assert.Empty(Markers(counter)));
	}

	// A score counter shows full markers of five and one marker for the rest, in its player's colour.
	[Fact]
	public void ScoreCounterShowsMarkersOfFiveAndTheRest()
	{
		Load("KombatNewForest");
		ScoreCounter counter = Field<ScoreCounter[]>(UIController.Instance, "_scoreCounters")[2];
		counter.SetScore(13);
		// A score of 13 shows two full markers and one of 3; a score of 10 shows no marker for a
		// remainder of zero.
		Assert.Equal(new[] { 5, 5, 3 }, Markers(counter));
		Assert.All(counter.GetComponentsInChildren<Image>(), image => Assert.Equal(HeroController.instance.heroUIColours[2], image.color));
		counter.SetScore(10);
		Assert.Equal(new[] { 5, 5 }, Markers(counter));
	}
}
