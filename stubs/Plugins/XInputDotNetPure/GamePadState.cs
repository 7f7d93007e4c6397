/*
 * Stand-in of XInputDotNetPure's GamePadState: one reading of a pad. RawState has the layout of the
 * native XInput state (packet number, then buttons, triggers and thumb sticks) so that GamePad.GetState
 * can marshal it through an unmanaged buffer. The reading answers whether the pad is connected,
 * which buttons are down, and the triggers (0 to 1) and sticks (-1 to 1) as values.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

namespace XInputDotNetPure
{
    public struct GamePadState
    {
        [StructLayout(LayoutKind.Sequential)]
        public struct RawState
        {
            public uint dwPacketNumber;
            public GamePad Gamepad;

            [StructLayout(LayoutKind.Sequential)]
            public struct GamePad
            {
                public ushort wButtons;
                public byte bLeftTrigger;
                public byte bRightTrigger;
                public short sThumbLX;
                public short sThumbLY;
                public short sThumbRX;
                public short sThumbRY;
            }
        }

        /// <summary>
        /// XInput's bits in wButtons.
        /// </summary>
        [Flags]
        public enum Button : ushort
        {
            DPadUp = 0x0001,
            DPadDown = 0x0002,
            DPadLeft = 0x0004,
            DPadRight = 0x0008,
            Start = 0x0010,
            Back = 0x0020,
            LeftThumb = 0x0040,
            RightThumb = 0x0080,
            LeftShoulder = 0x0100,
            RightShoulder = 0x0200,
            A = 0x1000,
            B = 0x2000,
            X = 0x4000,
            Y = 0x8000
        }

        bool isConnected;
        RawState.GamePad pad;

        public GamePadState(bool isConnected, RawState rawState)
        {
            this.isConnected = isConnected;
            pad = rawState.Gamepad;
        }

        public bool IsConnected
        {
            get { return isConnected; }
        }

        public bool IsDown(Button button)
        {
            return (pad.wButtons & (ushort)button) != 0;
        }

        public float LeftTrigger
        {
            get { return pad.bLeftTrigger / 255f; }
        }

        public float RightTrigger
        {
            get { return pad.bRightTrigger / 255f; }
        }

        public Vector2 LeftStick
        {
            get { return new Vector2(Axis(pad.sThumbLX), Axis(pad.sThumbLY)); }
        }

        public Vector2 RightStick
        {
            get { return new Vector2(Axis(pad.sThumbRX), Axis(pad.sThumbRY)); }
        }

        static float Axis(short value)
        {
            return Math.Max(-1f, value / 32767f);
        }
    }
}
