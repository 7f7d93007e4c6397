using Xunit;

public class JobsSmokeTests : GameTest
{
	// Job 1: Accept on the title loads the join screen.
	[Fact]
	public void TitleAcceptLoadsJoinScreen()
	{
		Load("Title Screen");
		Run("wait 30", "press Return", "wait 2");
		Assert.Equal("Join Screen", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
	}
}
