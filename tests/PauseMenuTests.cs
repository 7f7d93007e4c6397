using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class PauseMenuTests : GameTest
{
	PauseMenu menu;

	// Loads a stage, waits out the fanfare, pauses with Escape and waits until the menu takes input.
	void Pause()
	{
		Load("KombatMikeForest");
		Run("wait 200", "press Escape", "wait 10");
		menu = UIController.Instance.PauseMenu;
	}

	string Selected()
	{
		return menu.GetComponentsInChildren<PauseMenuOption>().Single(option => option.GetComponent<Text>().color == Color.red).name;
	}

	[Fact]
	public void EscapePausesArrowsChooseAndAcceptResumes()
	{
		Pause();
		Assert.True(GameController.IsPaused && menu.gameObject.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal("Resume", Selected());
		Run("hold A", "wait 1", "press RightArrow");
		Assert.Equal("New Game", Selected());
		Run("press RightArrow", "press RightArrow");
		Assert.Equal("Quit", Selected());
		Run("press LeftArrow", "press LeftArrow", "press LeftArrow");
		Assert.Equal("Resume", Selected());
		Assert.Equal(-60f, HeroController.heroes[0].transform.position.x);
		Run("press Return", "wait 10");
		Assert.False(GameController.IsPaused || menu.gameObject.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(HeroController.heroes[0].transform.position.x < -60);
	}

	// Escape in the menu resumes, and Accept on Quit quits.
	[Fact]
	public void EscapeResumesAndQuitQuits()
	{
		Pause();
		Run("press Escape", "wait 10");
		Assert.False(GameController.IsPaused || menu.gameObject.activeSelf);
		Run("press Escape", "wait 10", "press RightArrow", "press RightArrow", "press Return");
		Assert.True(Application.quitRequested);
	}

	// New Game leaves the next game unpaused: the players move and Escape pauses again.
	[Fact]
	public void NewGameFromMenuPlaysUnpaused()
	{
		Pause();
		Run("press RightArrow", "press Return", "wait 1");
		Assert.Equal("Join Screen", SceneManager.GetActiveScene().name);
		Run("press T", "pad 1 press X", "press Return", "wait 200", "hold A", "wait 20", "release A");
		Assert.True(HeroController.heroes[0].transform.position.x < -60);
		Run("press Escape", "wait 1");
		Assert.True(GameController.IsPaused);
	}

	// After a respawn Escape pauses and resumes, Return on Resume resumes, and a
	// pause pressed while the menu hides leaves it shown.
	[Fact]
	public void MenuPausesAndResumesAfterRespawn()
	{
		Load("KombatMikeForest");
		Run("wait 200");
		Kill(1);
		Run("wait 300");
		menu = UIController.Instance.PauseMenu;
		Run("press Escape", "wait 10", "press Escape", "wait 10");
		Assert.False(GameController.IsPaused);
		Assert.Equal(1f, Time.timeScale);
		Run("press Escape", "wait 10", "press Return", "wait 10");
		Assert.False(GameController.IsPaused || menu.gameObject.activeSelf);
		Run("press Escape", "wait 10", "press Escape", "wait 2", "press Escape", "wait 10");
		Assert.True(GameController.IsPaused && menu.gameObject.activeSelf);
	}

	// A new game chosen during a stage's score tally still ends its stages.
	[Fact]
	public void NewGameChosenWhileStageEndsEndsItsStages()
	{
		GameController.StartGame(2);
		string firstStage = SceneManager.GetActiveScene().name;
		for (int game = 0; game < 2; game++)
		{
			Run("wait 200");
			for (int round = 0; round < 3; round++)
			{
				Kill(1);
				Run("wait 300");
			}
			if (game == 0)
			{
				Run("press Escape", "wait 10", "press RightArrow", "press Return", "wait 1");
				Run("press T", "pad 1 press X", "press Return");
			}
		}
		Run("wait 700");
		Assert.Equal(1, GameController.CurrentStage);
		Assert.NotEqual(firstStage, SceneManager.GetActiveScene().name);
	}
}
