/*
 * Tracks eight fixed Xbox One device slots and reports changes to InControl. Each update compares
 * every slot's current connection with the last state it saw. It attaches a device that has just
 * connected and detaches one that has just dropped, so each change is reported once. Enable
 * registers the manager only when running on Xbox One.
 */
using System.Collections.Generic;
using UnityEngine;

namespace InControl
{
	public class XboxOneInputDeviceManager : InputDeviceManager
	{
		const int maxDevices = 8;

		bool[] deviceConnected = new bool[ maxDevices ];


		public XboxOneInputDeviceManager()
		{
			for (uint deviceID = 1; deviceID <= maxDevices; ++deviceID)
			{
				devices.Add( new XboxOneInputDevice( deviceID ) );
			}

			// Runs one pass at construction, so pads that are already connected are attached at
			// once and don't wait for the first frame.
			Update( 0, 0 );
		}


		public override void Update( ulong updateTick, float deltaTime )
		{
			for (var i = 0; i < maxDevices; ++i)
			{
				var device = devices[i] as XboxOneInputDevice;
				
				// The cached flag limits Attach and Detach to the moment of change rather than
				// calling them every frame.
				if (device.IsConnected != deviceConnected[i])
				{
					if (device.IsConnected)
					{
						InputManager.AttachDevice( device );
					}
					else
					{
						InputManager.DetachDevice( device );
					}
					
					deviceConnected[i] = device.IsConnected;
				}
			}
		}


		public override void Destroy()
		{
		}


		/// <summary>
		/// Never adds to errors, so on other platforms Enable returns false and logs nothing.
		/// </summary>
		public static bool CheckPlatformSupport( ICollection<string> errors )
		{
			if (Application.platform != RuntimePlatform.XboxOne)
			{
				return false;
			}

			return true;
		}


		internal static bool Enable()
		{
			var errors = new List<string>();
			if (CheckPlatformSupport( errors ))
			{
				InputManager.AddDeviceManager<XboxOneInputDeviceManager>();
				return true;
			}

			foreach (var error in errors)
			{
				Logger.LogError( error );
			}

			return false;
		}
	}
}
