/*
 * Maps abstract InputButton values and movement onto keyboard keys or a gamepad for one
 * ControlScheme, and returns neutral values for a scheme that isn't available. GetButton,
 * GetButtonDown and GetButtonUp each have a per-scheme overload that switches on the button. Each
 * also has an overload without a scheme that polls every scheme in order and answers true as soon
 * as one does. Several buttons merge two sources, such as Return with Space or the stick with the
 * D-pad, and the down and up checks make each merged pair act like a single key. Debug key reads
 * pass only inside the editor.
 */
using UnityEngine;

// Class wrapping all input reads
public static class InputWrapper
{
    /// <summary>
    /// The any-scheme overloads cast 0 up to this count minus one to ControlScheme, so they rely on
    /// the enum's values running contiguously from zero.
    /// </summary>
    private static int _numControlSchemes = EnumUtils.GetCount<ControlScheme>();
    /// <summary>
    /// Application.isEditor is read once when the type initialises, so the debug reads answer only
    /// in the editor and return false in a built player.
    /// </summary>
    private static bool _debugKeysEnabled = Application.isEditor;

    /// <summary>
    /// Returns the movement direction for one scheme, or Vector2.zero when that scheme is not
    /// available.
    /// </summary>
    public static Vector2 GetPlayerDirection( ControlScheme controlScheme )
    {
        if( controlScheme.IsAvailable() )
        {
            if( controlScheme.IsKeyboard() )
            {
                Vector2 v = Vector2.zero;

                if( Keyboard.GetKey( controlScheme.LeftKey() ) ){ v += Vector2.left; }
                if( Keyboard.GetKey( controlScheme.RightKey() ) ){ v += Vector2.right; }
                if( Keyboard.GetKey( controlScheme.UpKey() ) ){ v += Vector2.up; }
                if( Keyboard.GetKey( controlScheme.DownKey() ) ){ v += Vector2.down; }

                // Opposite keys cancel, and normalizing keeps diagonals at length 1. Left plus Up
                // sums to (-1,1) and is returned as about (-0.707,0.707). Left plus Right sums to
                // zero, which normalizes to zero.
                return v.normalized;
            }
            else
            {
                // The stick vector is passed through as read, without the normalizing applied to
                // the keys.
                return controlScheme.Gamepad().LeftStick.Vector;
            }
        }
        return Vector2.zero;
    }
	
	/// <summary>
	/// Reports whether a button is held this frame on one scheme. An unavailable scheme, or a
	/// button with no matching case, returns false.
	/// </summary>
	public static bool GetButton( InputButton inputButton, ControlScheme controlScheme )
    {
        if( controlScheme.IsAvailable() )
        {
            if( controlScheme.IsKeyboard() )
            {
                switch( inputButton )
                {
                    case InputButton.Left:              return Keyboard.GetKey( controlScheme.LeftKey() );
                    case InputButton.Right:             return Keyboard.GetKey( controlScheme.RightKey() );
                    case InputButton.Up:                return Keyboard.GetKey( controlScheme.UpKey() );
                    case InputButton.Down:              return Keyboard.GetKey( controlScheme.DownKey() );
                    // On keyboard, Jump reads the same key as Up, so holding Up reports both
                    // buttons.
                    case InputButton.Jump:              return Keyboard.GetKey( controlScheme.UpKey() );
                    case InputButton.Attack:            return Keyboard.GetKey( controlScheme.AttackKey() );
                    case InputButton.Bow:               return Keyboard.GetKey( controlScheme.BowKey() );
                    case InputButton.Gun:               return Keyboard.GetKey( controlScheme.GunKey() );
                    case InputButton.Pause:             return Keyboard.GetKey( KeyCode.Escape );
                    // Accept and Start share the same pair of keys, and either key counts as held.
                    case InputButton.Accept:            return Keyboard.GetKey( KeyCode.Return ) || Keyboard.GetKey( KeyCode.Space );
                    case InputButton.Start:             return Keyboard.GetKey( KeyCode.Return ) || Keyboard.GetKey( KeyCode.Space );
                    // Dash has no keyboard binding and always reads as not held.
                    case InputButton.DashLeft:          return false;
                    case InputButton.DashRight:         return false;
                }
            }
            else
            {
                switch( inputButton )
                {
                    // Each direction counts as held when either the stick's direction or the
                    // matching D-pad direction is pressed.
                    case InputButton.Left:              return controlScheme.Gamepad().LeftStick.Left.IsPressed || controlScheme.Gamepad().DPadLeft.IsPressed;
                    case InputButton.Right:             return controlScheme.Gamepad().LeftStick.Right.IsPressed || controlScheme.Gamepad().DPadRight.IsPressed;
                    case InputButton.Up:                return controlScheme.Gamepad().LeftStick.Up.IsPressed || controlScheme.Gamepad().DPadUp.IsPressed;
                    case InputButton.Down:              return controlScheme.Gamepad().LeftStick.Down.IsPressed || controlScheme.Gamepad().DPadDown.IsPressed;
                    // Jump and Accept both read Action1, and Pause and Start both read Command, so
                    // one press satisfies both names.
                    case InputButton.Jump:              return controlScheme.Gamepad().Action1.IsPressed;
                    case InputButton.Attack:            return controlScheme.Gamepad().Action3.IsPressed;
                    case InputButton.Bow:               return controlScheme.Gamepad().Action4.IsPressed;
                    case InputButton.Gun:               return controlScheme.Gamepad().Action2.IsPressed;
                    case InputButton.Pause:             return controlScheme.Gamepad().Command.IsPressed;
                    case InputButton.Accept:            return controlScheme.Gamepad().Action1.IsPressed;
                    case InputButton.Start:             return controlScheme.Gamepad().Command.IsPressed;
                    case InputButton.DashLeft:          return controlScheme.Gamepad().LeftBumper.IsPressed || controlScheme.Gamepad().LeftTrigger.IsPressed;
                    case InputButton.DashRight:         return controlScheme.Gamepad().RightBumper.IsPressed || controlScheme.Gamepad().RightTrigger.IsPressed;
                }
            }
        }
        return false;
	}
    
    /// <summary>
    /// Reports a press that began this frame. For a button merged from two sources, a fresh press
    /// of one source counts only while the other source isn't already held.
    /// </summary>
    public static bool GetButtonDown( InputButton inputButton, ControlScheme controlScheme )
    {
        if( controlScheme.IsAvailable() )
        {
            if( controlScheme.IsKeyboard() )
            {
                switch( inputButton )
                {
                    case InputButton.Left:              return Keyboard.GetKeyDown( controlScheme.LeftKey() );
                    case InputButton.Right:             return Keyboard.GetKeyDown( controlScheme.RightKey() );
                    case InputButton.Up:                return Keyboard.GetKeyDown( controlScheme.UpKey() );
                    case InputButton.Down:              return Keyboard.GetKeyDown( controlScheme.DownKey() );
                    case InputButton.Jump:              return Keyboard.GetKeyDown( controlScheme.UpKey() );
                    case InputButton.Attack:            return Keyboard.GetKeyDown( controlScheme.AttackKey() );
                    case InputButton.Bow:               return Keyboard.GetKeyDown( controlScheme.BowKey() );
                    case InputButton.Gun:               return Keyboard.GetKeyDown( controlScheme.GunKey() );
                    case InputButton.Pause:             return Keyboard.GetKeyDown( KeyCode.Escape );
                    // && binds tighter than ||, so this reads as (Return went down while Space is
                    // up) or (Space went down while Return is up). Pressing Space while Return is
                    // held therefore reports nothing, because the merged button was already down.
                    case InputButton.Accept:            return ( !Keyboard.GetKey( KeyCode.Space ) && Keyboard.GetKeyDown( KeyCode.Return ) || ( !Keyboard.GetKey( KeyCode.Return ) && Keyboard.GetKeyDown( KeyCode.Space ) ) );
                    case InputButton.Start:             return ( !Keyboard.GetKey( KeyCode.Space ) && Keyboard.GetKeyDown( KeyCode.Return ) || ( !Keyboard.GetKey( KeyCode.Return ) && Keyboard.GetKeyDown( KeyCode.Space ) ) );
                    case InputButton.DashLeft:          return false;
                    case InputButton.DashRight:         return false;
                }
            }
            else
            {
                switch( inputButton )
                {
                    // The stick and D-pad merge the same way: moving the stick left while the
                    // D-pad is held left does not register a second press.
                    case InputButton.Left:              return ( !controlScheme.Gamepad().LeftStick.Left.IsPressed && controlScheme.Gamepad().DPadLeft.WasPressed ) || ( !controlScheme.Gamepad().DPadLeft.IsPressed && controlScheme.Gamepad().LeftStick.Left.WasPressed );
                    case InputButton.Right:             return ( !controlScheme.Gamepad().LeftStick.Right.IsPressed && controlScheme.Gamepad().DPadRight.WasPressed ) || ( !controlScheme.Gamepad().DPadRight.IsPressed && controlScheme.Gamepad().LeftStick.Right.WasPressed );
                    case InputButton.Up:                return ( !controlScheme.Gamepad().LeftStick.Up.IsPressed && controlScheme.Gamepad().DPadUp.WasPressed ) || ( !controlScheme.Gamepad().DPadUp.IsPressed && controlScheme.Gamepad().LeftStick.Up.WasPressed );
                    case InputButton.Down:              return ( !controlScheme.Gamepad().LeftStick.Down.IsPressed && controlScheme.Gamepad().DPadDown.WasPressed ) || ( !controlScheme.Gamepad().DPadDown.IsPressed && controlScheme.Gamepad().LeftStick.Down.WasPressed );
                    case InputButton.Jump:              return controlScheme.Gamepad().Action1.WasPressed;
                    case InputButton.Attack:            return controlScheme.Gamepad().Action3.WasPressed;
                    case InputButton.Bow:               return controlScheme.Gamepad().Action4.WasPressed;
                    case InputButton.Gun:               return controlScheme.Gamepad().Action2.WasPressed;
                    case InputButton.Pause:             return controlScheme.Gamepad().Command.WasPressed;
                    case InputButton.Accept:            return controlScheme.Gamepad().Action1.WasPressed;
                    case InputButton.Start:             return controlScheme.Gamepad().Command.WasPressed;
                    // The bumper and trigger merge the same way for each dash direction.
                    case InputButton.DashLeft:          return ( !controlScheme.Gamepad().LeftTrigger.IsPressed && controlScheme.Gamepad().LeftBumper.WasPressed ) || ( !controlScheme.Gamepad().LeftBumper.IsPressed && controlScheme.Gamepad().LeftTrigger.WasPressed );
                    case InputButton.DashRight:         return ( !controlScheme.Gamepad().RightTrigger.IsPressed && controlScheme.Gamepad().RightBumper.WasPressed ) || ( !controlScheme.Gamepad().RightBumper.IsPressed && controlScheme.Gamepad().RightTrigger.WasPressed );
                }
            }
        }
        return false;
    }
    
    /// <summary>
    /// Reports a release this frame. A merged button reports it only when the release leaves
    /// neither source held, which is checked by calling GetButton.
    /// </summary>
    public static bool GetButtonUp( InputButton inputButton, ControlScheme controlScheme )
    {
        if( controlScheme.IsAvailable() )
        {
            if( controlScheme.IsKeyboard() )
            {
                switch( inputButton )
                {
                    case InputButton.Left:              return Keyboard.GetKeyUp( controlScheme.LeftKey() );
                    case InputButton.Right:             return Keyboard.GetKeyUp( controlScheme.RightKey() );
                    case InputButton.Up:                return Keyboard.GetKeyUp( controlScheme.UpKey() );
                    case InputButton.Down:              return Keyboard.GetKeyUp( controlScheme.DownKey() );
                    case InputButton.Jump:              return Keyboard.GetKeyUp( controlScheme.UpKey() );
                    case InputButton.Attack:            return Keyboard.GetKeyUp( controlScheme.AttackKey() );
                    case InputButton.Bow:               return Keyboard.GetKeyUp( controlScheme.BowKey() );
                    case InputButton.Gun:               return Keyboard.GetKeyUp( controlScheme.GunKey() );
                    case InputButton.Pause:             return Keyboard.GetKeyUp( KeyCode.Escape );
                    // Releasing Return while Space is still down returns false, since GetButton
                    // still sees Accept held. The release is reported when the last of the two
                    // keys comes up.
                    case InputButton.Accept:            return !GetButton( inputButton, controlScheme ) && ( Keyboard.GetKeyUp( KeyCode.Return ) || Keyboard.GetKeyUp( KeyCode.Space ) );
                    case InputButton.Start:             return !GetButton( inputButton, controlScheme ) && ( Keyboard.GetKeyUp( KeyCode.Return ) || Keyboard.GetKeyUp( KeyCode.Space ) );
                    case InputButton.DashLeft:          return false;
                    case InputButton.DashRight:         return false;
                }
            }
            else
            {
                switch( inputButton )
                {
                    // The recursive GetButton call checks both the stick and the D-pad, so the
                    // release counts only once both are let go.
                    case InputButton.Left:              return !GetButton( inputButton, controlScheme ) && ( controlScheme.Gamepad().LeftStick.Left.WasReleased || controlScheme.Gamepad().DPadLeft.WasReleased );
                    case InputButton.Right:             return !GetButton( inputButton, controlScheme ) && ( controlScheme.Gamepad().LeftStick.Right.WasReleased || controlScheme.Gamepad().DPadRight.WasReleased );
                    case InputButton.Up:                return !GetButton( inputButton, controlScheme ) && ( controlScheme.Gamepad().LeftStick.Up.WasReleased || controlScheme.Gamepad().DPadUp.WasReleased );
                    case InputButton.Down:              return !GetButton( inputButton, controlScheme ) && ( controlScheme.Gamepad().LeftStick.Down.WasReleased || controlScheme.Gamepad().DPadDown.WasReleased );
                    // Single-source buttons report their release directly.
                    case InputButton.Jump:              return controlScheme.Gamepad().Action1.WasReleased;
                    case InputButton.Attack:            return controlScheme.Gamepad().Action3.WasReleased;
                    case InputButton.Bow:               return controlScheme.Gamepad().Action4.WasReleased;
                    case InputButton.Gun:               return controlScheme.Gamepad().Action2.WasReleased;
                    case InputButton.Pause:             return controlScheme.Gamepad().Command.WasReleased;
                    case InputButton.Accept:            return controlScheme.Gamepad().Action1.WasReleased;
                    case InputButton.Start:             return controlScheme.Gamepad().Command.WasReleased;
                    case InputButton.DashLeft:          return !GetButton( inputButton, controlScheme ) && ( controlScheme.Gamepad().LeftBumper.WasReleased || controlScheme.Gamepad().LeftTrigger.WasReleased );
                    case InputButton.DashRight:         return !GetButton( inputButton, controlScheme ) && ( controlScheme.Gamepad().RightBumper.WasReleased || controlScheme.Gamepad().RightTrigger.WasReleased );
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Polls the schemes in enum order and stops at the first that reports the button held. Returns
    /// false when no scheme does.
    /// </summary>
    public static bool GetButton( InputButton inputButton )
    {
        for( int i = 0; i < _numControlSchemes; i++ )
        {
            if( GetButton( inputButton, (ControlScheme)i ) )
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Uses the same any-scheme polling for presses that began this frame.
    /// </summary>
    public static bool GetButtonDown( InputButton inputButton )
    {
        for( int i = 0; i < _numControlSchemes; i++ )
        {
            if( GetButtonDown( inputButton, (ControlScheme)i ) )
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Uses the same any-scheme polling for releases this frame.
    /// </summary>
    public static bool GetButtonUp( InputButton inputButton )
    {
        for( int i = 0; i < _numControlSchemes; i++ )
        {
            if( GetButtonUp( inputButton, (ControlScheme)i ) )
            {
                return true;
            }
        }

        return false;
    }
    
    /// <summary>
    /// The three debug reads return the raw key state only when _debugKeysEnabled is set, which
    /// happens only in the editor.
    /// </summary>
    public static bool GetDebugKey( KeyCode key )
    {
        return ( _debugKeysEnabled && Keyboard.GetKey( key ) );
    }

    public static bool GetDebugKeyDown( KeyCode key )
    {
        return ( _debugKeysEnabled && Keyboard.GetKeyDown( key ) );
    }

    public static bool GetDebugKeyUp( KeyCode key )
    {
        return ( _debugKeysEnabled && Keyboard.GetKeyUp( key ) );
    }
}
