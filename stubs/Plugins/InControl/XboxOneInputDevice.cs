/*
 * Stand-in of InControl's Xbox One device: device slot deviceID (from 1) reads pad deviceID - 1
 * through XInputDotNetPure.GamePad.GetState, so IsConnected and the controls follow that pad. Slots
 * past the four pads are never connected.
 */
namespace InControl
{
	public class XboxOneInputDevice : XInputDevice
	{
		public XboxOneInputDevice( uint deviceID ) : base( (int)deviceID - 1 )
		{
		}
	}
}
