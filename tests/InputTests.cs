/*
 * Tests how InputWrapper reads keyboard schemes and gamepads, with keys driven through the engine
 * and typed commands and pad state set through Imports.SetPad. Input flags are judged per engine
 * step, so every test steps between changes: a press reads as down on its first step, as held only
 * on the next, and as up on the step after release. Gamepad schemes resolve to InControl devices
 * only once a step has let the managers see the attached pads. The last two tests drive
 * XboxOneInputDeviceManager and GamePad directly, without the engine loop.
 */
using InControl;
using UnityEngine;
using XInputDotNetPure;
using Xunit;

public class InputTests : GameTest
{
	// Keyboard direction, a pad's press, hold and release through the start's pad command, any scheme, no debug keys.
	[Fact]
	public void SchemesReadKeysAndPads()
	{
		Run("hold A W F1", "pad 1 hold X");
		// No step has run yet, so the pad's device is not attached and its scheme reads as
		// unavailable.
		Assert.False(ControlScheme.Gamepad1.IsAvailable());
		Run("wait 1");
		// A and W give (-1, 1), normalized to length 1 (about -0.707, 0.707), so a diagonal is no
		// longer than a straight direction.
		Assert.Equal(new Vector2(-1, 1).normalized, InputWrapper.GetPlayerDirection(ControlScheme.KeyboardWASD));
		Assert.Equal(Vector2.zero, InputWrapper.GetPlayerDirection(ControlScheme.KeyboardArrows));
		Assert.True(InputWrapper.GetButtonDown(InputButton.Attack, ControlScheme.Gamepad1));
		// With no scheme given, the query is expected to report the pad's X press as well.
		Assert.True(InputWrapper.GetButtonDown(InputButton.Attack));
		Assert.True(Keyboard.GetKey(KeyCode.F1));
		// F1 is held on the keyboard, yet both debug-key queries read false.
		Assert.False(InputWrapper.GetDebugKey(KeyCode.F1) || InputWrapper.GetDebugKeyDown(KeyCode.F1));
		Run("wait 1");
		// On the second step Attack is still held but no longer down.
		Assert.False(InputWrapper.GetButtonDown(InputButton.Attack));
		Assert.True(InputWrapper.GetButton(InputButton.Attack, ControlScheme.Gamepad1));
		Assert.False(InputWrapper.GetButton(InputButton.Jump, ControlScheme.Gamepad1));
		Run("pad 1 release X", "wait 1");
		// One step after the release, the button reads as up both for its own scheme and with no
		// scheme given.
		Assert.True(InputWrapper.GetButtonUp(InputButton.Attack, ControlScheme.Gamepad1));
		Assert.True(InputWrapper.GetButtonUp(InputButton.Attack));
		Assert.False(InputWrapper.GetButton(InputButton.Attack));
	}

	// Each keyboard scheme's keys, pressed and released for one frame each; the other scheme and Unknown see nothing.
	[Fact]
	public void EachKeyboardSchemeReadsItsOwnKeys()
	{
		// Each row holds a button, its WASD key and its arrows key; Jump shares W and UpArrow with
		// Up.
		var table = new[]
		{
			(InputButton.Left, KeyCode.A, KeyCode.LeftArrow), (InputButton.Right, KeyCode.D, KeyCode.RightArrow),
			(InputButton.Up, KeyCode.W, KeyCode.UpArrow), (InputButton.Down, KeyCode.S, KeyCode.DownArrow),
			(InputButton.Jump, KeyCode.W, KeyCode.UpArrow), (InputButton.Attack, KeyCode.T, KeyCode.Comma),
			(InputButton.Bow, KeyCode.Y, KeyCode.Period), (InputButton.Gun, KeyCode.U, KeyCode.Slash),
			(InputButton.Pause, KeyCode.Escape, KeyCode.Escape), (InputButton.Accept, KeyCode.Space, KeyCode.Return),
			(InputButton.Start, KeyCode.Return, KeyCode.Space)
		};
		foreach (var (button, wasd, arrows) in table)
		{
			// Each scheme is paired with the opposite keyboard scheme, which should not see its
			// keys unless the button is shared.
			foreach (var (scheme, key, other) in new[] { (ControlScheme.KeyboardWASD, wasd, ControlScheme.KeyboardArrows), (ControlScheme.KeyboardArrows, arrows, ControlScheme.KeyboardWASD) })
			{
				// Buttons at or after Pause in the enum order (here Pause, Accept and Start) are
				// expected to read on both keyboard schemes.
				bool shared = button >= InputButton.Pause;
				Engine.KeyDown(key);
				Engine.Step();
				// Key down plus one step: held and down together; the message names the failing
				// row.
				Assert.True(InputWrapper.GetButton(button, scheme) && InputWrapper.GetButtonDown(button, scheme), button + " " + key);
				Assert.Equal(shared, InputWrapper.GetButton(button, other));
				Assert.False(InputWrapper.GetButton(button, ControlScheme.Unknown));
				Engine.Step();
				// A second step with the key still down clears down but not held.
				Assert.False(InputWrapper.GetButtonDown(button, scheme));
				Engine.KeyUp(key);
				Engine.Step();
				// Key up plus one step: up and no longer held; one further step clears up.
				Assert.True(InputWrapper.GetButtonUp(button, scheme) && !InputWrapper.GetButton(button, scheme));
				Engine.Step();
				Assert.False(InputWrapper.GetButtonUp(button, scheme));
			}
		}
		// Accept is not pressed again by a second accept key, nor released while one is held; the keyboard has no dash.
		Run("hold Return", "wait 1", "hold Space", "wait 1");
		Assert.False(InputWrapper.GetButtonDown(InputButton.Accept, ControlScheme.KeyboardWASD));
		Run("release Return", "wait 1");
		Assert.False(InputWrapper.GetButtonUp(InputButton.Accept, ControlScheme.KeyboardWASD));
		Assert.False(InputWrapper.GetButton(InputButton.DashLeft, ControlScheme.KeyboardWASD));
	}

	// Pads by index, wrapping past Gamepad8; a scheme without a pad is unavailable; the stick's 0.75 threshold; bumpers and triggers dash.
	[Fact]
	public void GamepadSchemesFollowAttachedPads()
	{
		// SetPad takes a pad index, whether it is connected and a button mask; pads 0 and 1 are
		// plugged in here.
		Imports.SetPad(0, true, 0);
		Imports.SetPad(1, true, 0);
		Assert.False(ControlScheme.Unknown.IsAvailable());
		Assert.True(ControlScheme.KeyboardArrows.IsAvailable());
		Assert.False(ControlScheme.Gamepad1.IsAvailable());
		Engine.Step();
		// After a step, Gamepad1 and Gamepad2 map to the first and second devices.
		Assert.Same(InputManager.Devices[0], ControlScheme.Gamepad1.Gamepad());
		Assert.Same(InputManager.Devices[1], ControlScheme.Gamepad2.Gamepad());
		// Two past Gamepad8 wraps round to the same device as Gamepad2.
		Assert.Same(InputManager.Devices[1], (ControlScheme.Gamepad8 + 2).Gamepad());
		// Only two pads are attached, so a third scheme finds no device.
		Assert.Null(ControlScheme.Gamepad3.Gamepad());
		Assert.False(ControlScheme.Gamepad3.IsAvailable());
		Assert.Null(ControlScheme.KeyboardWASD.Gamepad());
		// Left shoulder held, the fifth argument at 255 and the stick x at -19660, about -0.6 of
		// full scale: below the 0.75 threshold, so Left stays up.
		Imports.SetPad(0, true, (ushort)GamePadState.Button.LeftShoulder, 0, 255, -19660);
		Engine.Step();
		Assert.False(InputWrapper.GetButton(InputButton.Left, ControlScheme.Gamepad1));
		Assert.Equal(-0.6f, InputWrapper.GetPlayerDirection(ControlScheme.Gamepad1).x, 3);
		// The left bumper gives DashLeft, and the 255 in the fifth argument gives DashRight.
		Assert.True(InputWrapper.GetButtonDown(InputButton.DashLeft, ControlScheme.Gamepad1));
		Assert.True(InputWrapper.GetButtonDown(InputButton.DashRight, ControlScheme.Gamepad1));
		// Stick x -29490 is about -0.9, past the threshold, so Left goes down; the released bumper
		// makes DashLeft up.
		Imports.SetPad(0, true, 0, 0, 0, -29490);
		Engine.Step();
		Assert.True(InputWrapper.GetButtonDown(InputButton.Left, ControlScheme.Gamepad1));
		Assert.True(InputWrapper.GetButtonUp(InputButton.DashLeft, ControlScheme.Gamepad1));
		// Unplugging the second pad takes effect after the next step, leaving Gamepad1 available.
		Imports.SetPad(1, false, 0);
		Engine.Step();
		Assert.False(ControlScheme.Gamepad2.IsAvailable());
		Assert.True(ControlScheme.Gamepad1.IsAvailable());
	}

	// The Xbox One manager attaches a pad connected when it is made, and attaches and detaches each change once.
	[Fact]
	public void XboxOneManagerAttachesAndDetachesPads()
	{
		Imports.SetPad(1, true, 0);
		// Pad 1 is connected before construction, so the manager attaches it at once.
		var manager = new XboxOneInputDeviceManager();
		Assert.Single(InputManager.Devices);
		Assert.True(InputManager.Devices[0].IsAttached);
		// Kept so the test can check later that this device was detached.
		InputDevice second = InputManager.Devices[0];
		Imports.SetPad(3, true, 0);
		// Pad 3 is connected, and the manager is updated twice with rising tick values before the
		// count is checked.
		manager.Update(1, 0);
		manager.Update(2, 0);
		Assert.Equal(2, InputManager.Devices.Count);
		Imports.SetPad(1, false, 0);
		// After pad 1 is unplugged, one update removes its device and marks it as detached.
		manager.Update(3, 0);
		Assert.Single(InputManager.Devices);
		Assert.False(second.IsAttached);
		// With an empty error list, the platform check returns false here.
		Assert.False(XboxOneInputDeviceManager.CheckPlatformSupport(new System.Collections.Generic.List<string>()));
	}

	// GamePad.GetState reads a connected pad's buttons, triggers and sticks, and nothing from an unplugged one; SetVibration sets the motors.
	[Fact]
	public void GamePadReadsStateAndSetsVibration()
	{
		// The mask holds A and Start, the first trigger is 255, and the stick extremes 32767 and
		// -32768 read as 1 and -1.
		Imports.SetPad(0, true, (ushort)(GamePadState.Button.A | GamePadState.Button.Start), 255, 0, 32767, -32768);
		// A disconnected pad reports neither a connection nor its masked A button.
		Imports.SetPad(1, false, (ushort)GamePadState.Button.A);
		GamePadState one = GamePad.GetState(PlayerIndex.One);
		Assert.True(one.IsConnected && one.IsDown(GamePadState.Button.A) && one.IsDown(GamePadState.Button.Start));
		Assert.False(one.IsDown(GamePadState.Button.B));
		Assert.Equal(1f, one.LeftTrigger);
		Assert.Equal(new Vector2(1, -1), one.LeftStick);
		GamePadState two = GamePad.GetState(PlayerIndex.Two);
		Assert.False(two.IsConnected || two.IsDown(GamePadState.Button.A));
		// PlayerIndex.Three writes the motor values at index 2 of the motor arrays.
		GamePad.SetVibration(PlayerIndex.Three, 0.25f, 0.75f);
		Assert.Equal(0.25f, Imports.LeftMotor[2]);
		Assert.Equal(0.75f, Imports.RightMotor[2]);
	}
}
