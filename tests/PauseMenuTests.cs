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
	public void Job10_EscapePausesArrowsChooseAndAcceptResumes()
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

	// Job 10: Escape in the menu resumes, and Accept on Quit quits.
	[Fact]
	public void Job10_EscapeResumesAndQuitQuits()
	{
		Pause();
		Run("press Escape", "wait 10");
		Assert.False(GameController.IsPaused || menu.gameObject.activeSelf);
		Run("press Escape", "wait 10", "press RightArrow", "press RightArrow", "press Return");
		Assert.True(Application.quitRequested);
	}

	// Job 10 (issue 5 item 3): New Game leaves the next game unpaused: the players move and Escape pauses again.
	[Fact]
	public void Job10_NewGameFromMenuPlaysUnpaused()
	{
		Pause();
		Run("press RightArrow", "press Return", "wait 1");
		Assert.Equal("Join Screen", SceneManager.GetActiveScene().name);
		Run("press T", "pad 1 press X", "press Return", "wait 200", "hold A", "wait 20", "release A");
		Assert.True(HeroController.heroes[0].transform.position.x < -60);
		Run("press Escape", "wait 1");
		Assert.True(GameController.IsPaused);
	}
}
