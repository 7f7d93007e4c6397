/*
 * Stand-in of an InControl stick control. Vector is the stick's position; Left, Right, Up and Down
 * act as buttons that are pressed while the stick is pushed that way past StateThreshold.
 */
using UnityEngine;

namespace InControl
{
	public class TwoAxisInputControl
	{
		public float StateThreshold = 0.5f;

		public readonly InputControl Left = new InputControl();
		public readonly InputControl Right = new InputControl();
		public readonly InputControl Up = new InputControl();
		public readonly InputControl Down = new InputControl();

		public Vector2 Vector { get; private set; }

		internal void UpdateState( Vector2 vector )
		{
			Vector = vector;
			Left.UpdateState( -vector.x > StateThreshold );
			Right.UpdateState( vector.x > StateThreshold );
			Up.UpdateState( vector.y > StateThreshold );
			Down.UpdateState( -vector.y > StateThreshold );
		}
	}
}
