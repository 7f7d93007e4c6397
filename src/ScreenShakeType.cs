/// <summary>
/// The kinds of ScreenShake.Shake: four directions, or the Rumble that UIController uses.
/// </summary>
public enum ScreenShakeType
{
	Right,
	Left,
	Up,
	Down,
	Rumble
}
