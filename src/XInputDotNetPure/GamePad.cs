/*
 * Reads and drives native XInput controllers. GetState has the native call write the raw pad state
 * into an unmanaged buffer, copies it into a managed struct and frees the buffer. SetVibration
 * passes the motor values straight through.
 */
using System.Runtime.InteropServices;

namespace XInputDotNetPure
{
    public class GamePad
    {
        public static GamePadState GetState(PlayerIndex playerIndex)
        {
            System.IntPtr ptr =
                Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GamePadState.RawState)));

            try
            {
                uint result = Imports.XInputGamePadGetState((uint)playerIndex, ptr);

                GamePadState.RawState rawState = (GamePadState.RawState)Marshal.PtrToStructure(
                    ptr, typeof(GamePadState.RawState));

                // The first argument is true only when the native call returned zero, yet the raw
                // state is wrapped either way.
                return new GamePadState(result == 0, rawState);
            }
            finally
            {
                // Freed in finally so the buffer is released even when the native call or the copy
                // throws.
                Marshal.FreeHGlobal(ptr);
            }
        }

        public static void SetVibration(PlayerIndex playerIndex, float leftMotor, float rightMotor)
        {
            Imports.XInputGamePadSetState((uint)playerIndex, leftMotor, rightMotor);
        }
    }
}
