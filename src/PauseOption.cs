/// <summary>
/// Three choices: resume, start a new game, or quit.
/// </summary>
public enum PauseOption
{
	Resume,
	NewGame,
	Quit
}
