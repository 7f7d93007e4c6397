using System;
using System.IO;
using Xunit;

public class StartTests : GameTest
{
	// The start: the README's command file plays a whole game, from the title through four stages to the victory screen.
	[Fact]
	public void CommandFilePlaysWholeGame()
	{
		TextReader input = Console.In;
		Console.SetIn(new StreamReader(Path.Combine(AppContext.BaseDirectory, "data", "fullgame.txt")));
		try
		{
			Program.Main(new string[0]);
		}
		finally
		{
			Console.SetIn(input);
		}
		Assert.Contains("status: scene Join Screen, frame 503, time scale 1, Player 1 joined on KeyboardWASD, Player 2 joined on Gamepad1", Lines);
		Assert.Contains(Lines, line => line.Contains("paused, scores 0 0 0 0"));
		Assert.Contains(Lines, line => line.StartsWith("status: scene Victory") && line.EndsWith("scores 12 0 0 0, winner player 1"));
		Assert.Equal("scene: Join Screen", Lines.FindLast(line => line.StartsWith("scene: ")));
	}
}
