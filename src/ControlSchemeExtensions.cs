/*
 * Maps each control scheme either to a keyboard key set or to an InControl device, relying on enum
 * order. Every scheme from Gamepad1 up counts as a gamepad, and everything below it counts as
 * keyboard. Before any device lookup, the gamepad paths make sure InControl's manager exists with
 * XInput and native input enabled. Key lookups return KeyCode.None for any scheme that has no
 * keyboard binding.
 */
using InControl;
using UnityEngine;

public static class ControlSchemeExtensions
{
    /// <summary>
    /// Touching Instance when no manager exists creates one, so these settings apply only to a
    /// newly created manager and never override an existing one.
    /// </summary>
    private static void EnsureInControlManagerExists()
    {
        if (InControlManager.HasInstance) return;

        InControlManager.Instance.dontDestroyOnLoad = true;
        InControlManager.Instance.enableXInput = true;
        InControlManager.Instance.enableNativeInput = true;
    }

    public static bool IsGamepad(this ControlScheme controlScheme)
    {
        // Depends on every gamepad scheme being declared at or after Gamepad1 in the enum.
        return controlScheme >= ControlScheme.Gamepad1;
    }

    public static bool IsKeyboard(this ControlScheme controlScheme)
    {
        return !controlScheme.IsGamepad();
    }

    /// <summary>
    /// Unknown is never available, keyboard schemes always are, and a gamepad scheme is available
    /// only if a device exists at its index and is attached.
    /// </summary>
    public static bool IsAvailable(this ControlScheme controlScheme)
    {
        if (controlScheme == ControlScheme.Unknown) return false;
        if (controlScheme < ControlScheme.Gamepad1) return true;
        EnsureInControlManagerExists();
        var gamepad = controlScheme.Gamepad();
        if (gamepad == null) return false;
        return gamepad.IsAttached;
    }

    public static InputDevice Gamepad(this ControlScheme controlScheme)
    {
        if (controlScheme < ControlScheme.Gamepad1) return null;
        // Subtracting enum values gives a zero-based device index, so Gamepad1 maps to 0.
        var gamepadIndex = controlScheme - ControlScheme.Gamepad1;
        // Schemes past Gamepad8 wrap back onto the same eight indices, so the scheme nine steps
        // after Gamepad1 gets index 9 - 8 = 1, the same device as the second gamepad.
        if (controlScheme > ControlScheme.Gamepad8) gamepadIndex -= 8;

        EnsureInControlManagerExists();

        // Returns null instead of throwing when fewer devices are connected than the index needs.
        if (gamepadIndex >= InputManager.Devices.Count) return null;
        // Every lookup sets both stick thresholds to 0.75 on the shared device, so a stick only
        // registers once it is pushed three quarters of the way.
        InputManager.Devices[gamepadIndex].RightStick.StateThreshold = 0.75f;
        InputManager.Devices[gamepadIndex].LeftStick.StateThreshold = 0.75f;
        return InputManager.Devices[gamepadIndex];
    }

    public static KeyCode LeftKey(this ControlScheme controlScheme)
    {
        switch (controlScheme)
        {
            case ControlScheme.KeyboardWASD:
                return KeyCode.A;
            case ControlScheme.KeyboardArrows:
                return KeyCode.LeftArrow;
            default:
                return KeyCode.None;
        }
    }

    public static KeyCode RightKey(this ControlScheme controlScheme)
    {
        switch (controlScheme)
        {
            case ControlScheme.KeyboardWASD:
                return KeyCode.D;
            case ControlScheme.KeyboardArrows:
                return KeyCode.RightArrow;
            default:
                return KeyCode.None;
        }
    }

    public static KeyCode UpKey(this ControlScheme controlScheme)
    {
        switch (controlScheme)
        {
            case ControlScheme.KeyboardWASD:
                return KeyCode.W;
            case ControlScheme.KeyboardArrows:
                return KeyCode.UpArrow;
            default:
                return KeyCode.None;
        }
    }

    public static KeyCode DownKey(this ControlScheme controlScheme)
    {
        switch (controlScheme)
        {
            case ControlScheme.KeyboardWASD:
                return KeyCode.S;
            case ControlScheme.KeyboardArrows:
                return KeyCode.DownArrow;
            default:
                return KeyCode.None;
        }
    }

    public static KeyCode AttackKey(this ControlScheme controlScheme)
    {
        switch (controlScheme)
        {
            case ControlScheme.KeyboardWASD:
                return KeyCode.T;
            case ControlScheme.KeyboardArrows:
                return KeyCode.Comma;
            default:
                return KeyCode.None;
        }
    }

    public static KeyCode BowKey(this ControlScheme controlScheme)
    {
        switch (controlScheme)
        {
            case ControlScheme.KeyboardWASD:
                return KeyCode.Y;
            case ControlScheme.KeyboardArrows:
                return KeyCode.Period;
            default:
                return KeyCode.None;
        }
    }

    public static KeyCode GunKey(this ControlScheme controlScheme)
    {
        switch (controlScheme)
        {
            case ControlScheme.KeyboardWASD:
                return KeyCode.U;
            case ControlScheme.KeyboardArrows:
                return KeyCode.Slash;
            default:
                return KeyCode.None;
        }
    }
}
