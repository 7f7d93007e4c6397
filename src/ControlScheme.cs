/// <summary>
/// Which input a player uses: one of two keyboard layouts, eight gamepads, or Unknown.
/// </summary>
public enum ControlScheme
{
	Unknown,
	KeyboardWASD,
	KeyboardArrows,
	Gamepad1,
	Gamepad2,
	Gamepad3,
	Gamepad4,
	Gamepad5,
	Gamepad6,
	Gamepad7,
	Gamepad8
}
