/*
 * Stand-in of InControl's XInput device manager: one XInputDevice for each of the four pads. It
 * attaches a device when its pad connects and detaches it when the pad drops, first when it is
 * made and then on every tick.
 */
namespace InControl
{
	public class XInputDeviceManager : InputDeviceManager
	{
		public XInputDeviceManager()
		{
			for (var i = 0; i < 4; ++i)
			{
				devices.Add( new XInputDevice( i ) );
			}

			Update( 0, 0 );
		}

		public override void Update( ulong updateTick, float deltaTime )
		{
			foreach (XInputDevice device in devices)
			{
				var connected = device.IsConnected;
				if (connected && !device.IsAttached)
				{
					InputManager.AttachDevice( device );
				}
				else if (!connected && device.IsAttached)
				{
					InputManager.DetachDevice( device );
				}
			}
		}
	}
}
