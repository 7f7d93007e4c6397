/*
 * Stand-in of the native XInput library that XInputDotNetPure calls. It holds four pads whose state
 * the start or a test sets (SetPad, or the Connected and States arrays directly; Reset clears them).
 * XInputGamePadGetState writes the pad's raw state into the caller's buffer and returns 0 when the
 * pad is connected, else ERROR_DEVICE_NOT_CONNECTED with a zeroed state; slots past the four pads
 * are never connected. XInputGamePadSetState records each pad's motor values in LeftMotor and
 * RightMotor.
 */
using System;
using System.Runtime.InteropServices;

namespace XInputDotNetPure
{
    public static class Imports
    {
        public const uint ErrorDeviceNotConnected = 1167;

        public static bool[] Connected = new bool[4];
        public static GamePadState.RawState[] States = new GamePadState.RawState[4];
        public static float[] LeftMotor = new float[4];
        public static float[] RightMotor = new float[4];

        /// <summary>
        /// Sets the whole state of pad index (0 to 3); buttons are GamePadState.Button bits.
        /// </summary>
        public static void SetPad(uint index, bool connected, ushort buttons, byte leftTrigger = 0, byte rightTrigger = 0,
            short thumbLX = 0, short thumbLY = 0, short thumbRX = 0, short thumbRY = 0)
        {
            Connected[index] = connected;
            States[index].dwPacketNumber++;
            States[index].Gamepad.wButtons = buttons;
            States[index].Gamepad.bLeftTrigger = leftTrigger;
            States[index].Gamepad.bRightTrigger = rightTrigger;
            States[index].Gamepad.sThumbLX = thumbLX;
            States[index].Gamepad.sThumbLY = thumbLY;
            States[index].Gamepad.sThumbRX = thumbRX;
            States[index].Gamepad.sThumbRY = thumbRY;
        }

        public static void Reset()
        {
            Array.Clear(Connected, 0, 4);
            Array.Clear(States, 0, 4);
            Array.Clear(LeftMotor, 0, 4);
            Array.Clear(RightMotor, 0, 4);
        }

        public static uint XInputGamePadGetState(uint dwUserIndex, IntPtr pState)
        {
            bool connected = dwUserIndex < 4 && Connected[dwUserIndex];
            Marshal.StructureToPtr(connected ? States[dwUserIndex] : new GamePadState.RawState(), pState, false);
            return connected ? 0 : ErrorDeviceNotConnected;
        }

        public static void XInputGamePadSetState(uint dwUserIndex, float leftMotor, float rightMotor)
        {
            LeftMotor[dwUserIndex] = leftMotor;
            RightMotor[dwUserIndex] = rightMotor;
        }
    }
}
