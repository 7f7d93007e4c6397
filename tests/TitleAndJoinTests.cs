/*
 * Tests the title intro and the join screen by driving keys and pads through Run commands and
 * counting the logged sound lines. The Objects helper reads private GameObject arrays by field
 * name. The intro must show nothing early, reveal everything by its end, and let Escape quit or
 * Accept and Start skip it. On the join screen, each control scheme takes the next free slot once,
 * and Return only starts a game once at least two players have joined.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class TitleAndJoinTests : GameTest
{
	/// <summary>
	/// GetField returns null for an unknown name, so a misspelt field fails here with a
	/// NullReferenceException rather than in an assertion.
	/// </summary>
	static GameObject[] Objects(object owner, string field)
	{
		return (GameObject[])owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
	}

	[Fact]
	public void IntroClashesRevealsTitleAndPromptThenAcceptLoadsJoinScreen()
	{
		Load("Title Screen");
		Intro intro = Find<Intro>();
		Run("wait 20");
		// Twenty frames in, the title, kanji, prompt and first splatter are all still hidden.
		Assert.False(intro.title.activeSelf || intro.kanji.activeSelf || intro.pressStartText.activeSelf || intro.splatters[0].activeSelf);
		Run("wait 460");
		Assert.All(intro.splatters, splatter => Assert.True(splatter.activeSelf));
		Assert.True(intro.kanji.activeSelf && intro.title.activeSelf && intro.pressStartSplatter.activeSelf && intro.pressStartText.activeSelf);
		// The gong sound must play exactly eleven times during the full intro.
		Assert.Equal(11, Lines.Count(line => line == "sound: gongs"));
		Assert.Contains("sound: victoryStingSounds", Lines);
		Assert.Contains("sound: mainMusic", Lines);
		Run("press Return", "wait 1");
		Assert.Equal("Join Screen", SceneManager.GetActiveScene().name);
	}

	// Mid-intro, Escape quits and Accept or Start (keyboard or pad) skips to the join screen.
	[Theory]
	[InlineData("press Escape", "Title Screen")]
	[InlineData("press Space", "Join Screen")]
	[InlineData("pad 1 press Start", "Join Screen")]
	public void MidIntroEscapeQuitsAcceptOrStartJoins(string command, string scene)
	{
		Load("Title Screen");
		// Sixty frames puts the command in the middle of the intro, before it finishes.
		Run("wait 60", command, "wait 1");
		Assert.Equal(scene, SceneManager.GetActiveScene().name);
		// A quit is requested only in the Escape case, and the scene then stays on the title.
		Assert.Equal(scene == "Title Screen", Application.quitRequested);
	}

	[Fact]
	public void TwoSchemesJoinThenStartLoadsFirstStage()
	{
		Load("Join Screen");
		JoinController join = Find<JoinController>();
		// Slots fill in join order: T claims slot 0 with KeyboardWASD and pad 1 claims slot 1, so
		// join prompts remain for slots 2 and 3.
		Run("press T", "pad 1 press X", "wait 1");
		GameObject[] players = Objects(join, "_playerObjects");
		GameObject[] texts = Objects(join, "_joinTexts");
		Assert.Equal(new[] { true, true, false, false }, players.Select(player => player.activeSelf));
		Assert.Equal(new[] { false, false, true, true }, texts.Select(text => text.activeSelf));
		Assert.Equal(ControlScheme.KeyboardWASD, HeroController.heroControlSchemes[0]);
		Assert.Equal(ControlScheme.Gamepad1, HeroController.heroControlSchemes[1]);
		Run("press Return", "wait 1");
		string[] rotation = (string[])typeof(GameController).GetField("_stageRotation", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
		Assert.Equal(rotation[0], SceneManager.GetActiveScene().name);
		Assert.Equal(0, GameController.CurrentStage);
		// Player numbers are zero-based, so player 1 is the second joiner and player 2 never
		// joined.
		Assert.True(GameController.IsPlayerPlaying(1));
		Assert.False(GameController.IsPlayerPlaying(2));
	}

	// A scheme joins once; one player cannot start; four slots at most; Escape goes back to the title.
	[Fact]
	public void SchemeJoinsOnceOnePlayerCannotStartFourAtMostEscapeToTitle()
	{
		Load("Join Screen");
		GameObject[] players = Objects(Find<JoinController>(), "_playerObjects");
		// The second T is a repeat join and takes no slot, so Return with one player stays on this
		// screen.
		Run("press T", "press T", "press Return", "wait 1");
		Assert.Equal("Join Screen", SceneManager.GetActiveScene().name);
		Assert.False(players[1].activeSelf);
		// Comma adds KeyboardArrows, and the two pads fill the last slots, four in all.
		Run("press Comma", "pad 1 press X", "pad 2 press X", "pad 3 press X", "wait 1");
		Assert.All(players, player => Assert.True(player.activeSelf));
		Assert.Equal(new[] { ControlScheme.KeyboardWASD, ControlScheme.KeyboardArrows, ControlScheme.Gamepad1, ControlScheme.Gamepad2 },
			HeroController.heroControlSchemes);
		Run("press Escape", "wait 1");
		Assert.Equal("Title Screen", SceneManager.GetActiveScene().name);
	}
}
