/*
 * Stand-in of InControl's InputDeviceManager: the base of the managers that InputManager ticks. A
 * manager keeps its devices and attaches or detaches them through InputManager.
 */
using System.Collections.Generic;

namespace InControl
{
	public abstract class InputDeviceManager
	{
		protected List<InputDevice> devices = new List<InputDevice>();

		public virtual void Update( ulong updateTick, float deltaTime )
		{
		}

		public virtual void Destroy()
		{
		}
	}
}
