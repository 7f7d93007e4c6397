/// <summary>
/// The result of a trajectory check: a hit, or a target that is too close or too far.
/// </summary>
public enum bbTrajectoryResult
{
	Hit,
	TooClose,
	TooFar
}
