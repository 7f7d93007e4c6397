/*
 * Checks the victory scene for a winner who is player 2 after a single awarded point. Its
 * background colour and line gradient come from index 2 of its arrays, and only that victory text
 * shows once the intro ends.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class VictoryTests : GameTest
{
	[Fact]
	public void WinnersColoursAndTextAfterIntroThenAcceptToJoinScreen()
	{
		GameController.AwardPoint(2);
		Load("Victory");
		Victory victory = Find<Victory>();
		Assert.Equal(victory.backgroundColours[2], victory.backgroundCamera.backgroundColor);
		// Same requires the very same gradient object, not just an equal one.
		Assert.Same(victory.lineColours[2], victory.line.colorGradient);
		Run("wait 20");
		Assert.DoesNotContain(victory.victoryTexts, text => text.activeSelf);
		Run("wait 460");
		Assert.Equal(new[] { false, false, true, false }, victory.victoryTexts.Select(text => text.activeSelf));
		Assert.True(victory.kanji.activeSelf && victory.pressStartText.activeSelf && victory.splatters.All(splatter => splatter.activeSelf));
		Run("press Return", "wait 1");
		Assert.Equal("Join Screen", SceneManager.GetActiveScene().name);
	}
}
