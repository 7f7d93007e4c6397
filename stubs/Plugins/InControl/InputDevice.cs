/*
 * Stand-in of InControl's InputDevice: the controls of one pad, and whether InputManager has it
 * attached. InputManager calls Update on every attached device once per tick; a device that reads a
 * real source overrides it to give each control its state.
 */
namespace InControl
{
	public class InputDevice
	{
		public readonly InputControl Action1 = new InputControl();
		public readonly InputControl Action2 = new InputControl();
		public readonly InputControl Action3 = new InputControl();
		public readonly InputControl Action4 = new InputControl();
		public readonly InputControl LeftBumper = new InputControl();
		public readonly InputControl RightBumper = new InputControl();
		public readonly InputControl LeftTrigger = new InputControl();
		public readonly InputControl RightTrigger = new InputControl();
		public readonly InputControl DPadUp = new InputControl();
		public readonly InputControl DPadDown = new InputControl();
		public readonly InputControl DPadLeft = new InputControl();
		public readonly InputControl DPadRight = new InputControl();
		public readonly InputControl Command = new InputControl();
		public readonly TwoAxisInputControl LeftStick = new TwoAxisInputControl();
		public readonly TwoAxisInputControl RightStick = new TwoAxisInputControl();

		public bool IsAttached { get; internal set; }

		public virtual void Update( ulong updateTick, float deltaTime )
		{
		}
	}
}
