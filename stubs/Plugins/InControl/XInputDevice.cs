/*
 * Stand-in of InControl's XInput device: one pad slot read through XInputDotNetPure.GamePad.GetState.
 * Each tick it maps the pad's state onto the controls: A, B, X, Y to Action1 to Action4, the
 * shoulders to the bumpers, the triggers (past XInput's trigger threshold), the d-pad, Start or Back
 * to Command, and the thumb sticks.
 */
using XInputDotNetPure;

namespace InControl
{
	public class XInputDevice : InputDevice
	{
		// XInput's own threshold for counting a trigger as pressed, 30 of 255.
		const float triggerThreshold = 30f / 255f;

		readonly int padIndex;

		public XInputDevice( int padIndex )
		{
			this.padIndex = padIndex;
		}

		public bool IsConnected
		{
			get { return GamePad.GetState( (PlayerIndex)padIndex ).IsConnected; }
		}

		public override void Update( ulong updateTick, float deltaTime )
		{
			var state = GamePad.GetState( (PlayerIndex)padIndex );

			Action1.UpdateState( state.IsDown( GamePadState.Button.A ) );
			Action2.UpdateState( state.IsDown( GamePadState.Button.B ) );
			Action3.UpdateState( state.IsDown( GamePadState.Button.X ) );
			Action4.UpdateState( state.IsDown( GamePadState.Button.Y ) );
			LeftBumper.UpdateState( state.IsDown( GamePadState.Button.LeftShoulder ) );
			RightBumper.UpdateState( state.IsDown( GamePadState.Button.RightShoulder ) );
			LeftTrigger.UpdateState( state.LeftTrigger > triggerThreshold );
			RightTrigger.UpdateState( state.RightTrigger > triggerThreshold );
			DPadUp.UpdateState( state.IsDown( GamePadState.Button.DPadUp ) );
			DPadDown.UpdateState( state.IsDown( GamePadState.Button.DPadDown ) );
			DPadLeft.UpdateState( state.IsDown( GamePadState.Button.DPadLeft ) );
			DPadRight.UpdateState( state.IsDown( GamePadState.Button.DPadRight ) );
			Command.UpdateState( state.IsDown( GamePadState.Button.Start ) || state.IsDown( GamePadState.Button.Back ) );
			LeftStick.UpdateState( state.LeftStick );
			RightStick.UpdateState( state.RightStick );
		}
	}
}
