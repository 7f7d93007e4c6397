/*
 * Stand-in of InControl's InputManager: the attached devices, in the order they were attached, and
 * the device managers. Each tick (InControlManager calls Update once a frame) the managers update
 * first, attaching or detaching devices, then every attached device reads its state. Reset
 * destroys the managers and detaches every device.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using UnityEngine;

namespace InControl
{
	public static class InputManager
	{
		static List<InputDevice> devices = new List<InputDevice>();
		static ReadOnlyCollection<InputDevice> readOnlyDevices = devices.AsReadOnly();
		static List<InputDeviceManager> deviceManagers = new List<InputDeviceManager>();
		static ulong updateTick;

		public static ReadOnlyCollection<InputDevice> Devices
		{
			get { return readOnlyDevices; }
		}

		public static void AttachDevice( InputDevice device )
		{
			devices.Add( device );
			device.IsAttached = true;
		}

		public static void DetachDevice( InputDevice device )
		{
			devices.Remove( device );
			device.IsAttached = false;
		}

		public static void AddDeviceManager<T>() where T : InputDeviceManager, new()
		{
			deviceManagers.Add( new T() );
		}

		public static void Update()
		{
			updateTick++;
			var deltaTime = Time.deltaTime;

			foreach (var manager in deviceManagers)
			{
				manager.Update( updateTick, deltaTime );
			}

			foreach (var device in devices)
			{
				device.Update( updateTick, deltaTime );
			}
		}

		public static void Reset()
		{
			foreach (var manager in deviceManagers)
			{
				manager.Destroy();
			}
			deviceManagers.Clear();

			foreach (var device in devices)
			{
				device.IsAttached = false;
			}
			devices.Clear();
			updateTick = 0;
		}
	}
}
