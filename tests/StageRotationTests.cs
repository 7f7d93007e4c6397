/*
 * Checks GameController's scoring and how the last stage ends, using its static methods plus
 * reflection on two private static fields: the current stage index and the stage rotation.
 * EndFourthStage starts a game, forces the stage index to the fourth stage, awards points and ends
 * the stage. The tests then let frames pass and check that a single leader goes straight to the
 * Victory scene, while tied leaders first fight a showdown on the fifth rotation scene.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class StageRotationTests : GameTest
{
	/// <summary>
	/// Passing null as the target to SetValue works because the field is static.
	/// </summary>
	static readonly FieldInfo currentStage = typeof(GameController).GetField("_currentStage", BindingFlags.Static | BindingFlags.NonPublic);

	static string[] Rotation
	{
		// Read fresh on each access, so it always returns the array GameController holds at that
		// moment.
		get { return (string[])typeof(GameController).GetField("_stageRotation", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null); }
	}

	// Plays into the fourth stage of a game of numPlayers, gives these players a point each and ends the stage.
	void EndFourthStage(int numPlayers, params int[] scorers)
	{
		GameController.StartGame(numPlayers);
		Run("wait 1");
		// The index is zero-based: 3 is the fourth stage, just as CurrentStage 0 matches
		// rotation[0] on the join screen.
		currentStage.SetValue(null, 3);
		foreach (int player in scorers)
		{
			GameController.AwardPoint(player);
		}
		GameController.EndStage();
	}

	// Scores, recent scores and the leader (the first of tied leaders); a new game resets them.
	[Fact]
	public void AwardPointTracksLeaderAndNewGameResets()
	{
		GameController.AwardPoint(2);
		Assert.Equal(2, GameController.WinningPlayer);
		GameController.AwardPoint(1);
		// Player 1 now ties player 2 at 1 point each, and the lower-numbered player leads.
		Assert.Equal(1, GameController.WinningPlayer);
		GameController.AwardPoint(2);
		Assert.Equal(2, GameController.WinningPlayer);
		Assert.Equal(new[] { 0, 1, 2, 0 }, Enumerable.Range(0, 4).Select(GameController.GetPlayerScore));
		Assert.Equal(2, GameController.GetRecentPlayerScore(2));
		GameController.StartGame(3);
		Assert.Equal(0, GameController.GetPlayerScore(2) + GameController.GetRecentPlayerScore(2));
		// The rotation must hold five distinct entries, and each must be a scene in Scenes.Stages.
		Assert.Equal(5, Rotation.Distinct().Intersect(Scenes.Stages).Count());
	}

	[Fact]
	public void AfterFourthStageTheOneLeaderWins()
	{
		// With two players and only player 1 scoring, there is a single leader and no showdown.
		EndFourthStage(2, 1);
		Run("wait 560");
		Assert.Equal("Victory", SceneManager.GetActiveScene().name);
		Assert.Equal(1, GameController.WinningPlayer);
	}

	// Tied leaders fight a one-round showdown on the fifth stage, only they playing.
	[Fact]
	public void TiedLeadersFightShowdownOnFifthStage()
	{
		// Four players, where players 1 and 3 score one point each, so the lead is tied.
		EndFourthStage(4, 1, 3);
		Run("wait 610");
		Assert.Equal(Rotation[4], SceneManager.GetActiveScene().name);
		Assert.True(GameController.IsShowdown);
		// Only the tied leaders are marked as playing, and only their two Punchy fighters are
		// spawned.
		Assert.Equal(new[] { false, true, false, true }, Enumerable.Range(0, 4).Select(GameController.IsPlayerPlaying));
		Assert.Equal(new[] { 1, 3 }, Object.FindObjectsOfType<Punchy>().Select(punchy => punchy.playerNum).OrderBy(n => n));
		Run("wait 50");
		UIController ui = UIController.Instance;
		foreach (string text in new[] { "_showdownText", "_roundText" })
		{
			var image = (Image)typeof(UIController).GetField(text, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(ui);
			Assert.Equal(text == "_showdownText", image.gameObject.activeSelf);
		}
		Run("wait 150");
		Character loser = HeroController.heroes[3];
		// A hit on player 3 ends the single round, which leaves player 1 as the winner.
		loser.Damage(new DamageObject(loser, 4, DamageType.Normal, -100f, 50f, 0, Vector3.zero, loser.transform.position));
		Run("wait 370");
		Assert.Equal("Victory", SceneManager.GetActiveScene().name);
		Assert.Equal(1, GameController.WinningPlayer);
	}
}
