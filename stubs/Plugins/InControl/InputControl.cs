/*
 * Stand-in of an InControl button control. The owning device gives it its state once per
 * InputManager tick: IsPressed is that state, WasPressed and WasReleased are true only on the tick
 * where it changed.
 */
namespace InControl
{
	public class InputControl
	{
		bool thisState;
		bool lastState;

		public bool IsPressed
		{
			get { return thisState; }
		}

		public bool WasPressed
		{
			get { return thisState && !lastState; }
		}

		public bool WasReleased
		{
			get { return !thisState && lastState; }
		}

		internal void UpdateState( bool state )
		{
			lastState = thisState;
			thisState = state;
		}
	}
}
