/// <summary>
/// Lists eight action states, from Idle, valued zero, to ClimbingLadder.
/// </summary>
public enum ActionState
{
	Idle,
	Falling,
	Tumbling,
	Dead,
	KnockedDown,
	PunchChargeUp,
	Punching,
	ClimbingLadder
}
