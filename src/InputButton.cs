/// <summary>
/// The game's actions: directions, jump, attack, weapons, menu keys and dashes.
/// </summary>
public enum InputButton
{
	Up,
	Down,
	Left,
	Right,
	Jump,
	Attack,
	Bow,
	Gun,
	Pause,
	Accept,
	Start,
	DashLeft,
	DashRight
}
