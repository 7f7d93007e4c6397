/*
 * A span of time that starts when it is made, measured on game time or on real time (real time
 * keeps running while Time.timeScale is 0, as in the pause menu).
 */
using UnityEngine;

public class Duration
{
	private float _seconds;
	private bool _useRealTime;
	private float _startTime;

	public Duration(float seconds, bool useRealTime)
	{
		_seconds = seconds;
		_useRealTime = useRealTime;
		_startTime = Now;
	}

	private float Now { get { return _useRealTime ? Time.realtimeSinceStartup : Time.time; } }

	public bool HasElapsed { get { return Now - _startTime >= _seconds; } }

	// 0 when made, 1 once the span has passed.
	public float ProportionElapsed { get { return Mathf.Clamp((Now - _startTime) / _seconds, 0, 1); } }

	public float ProportionRemaining { get { return 1 - ProportionElapsed; } }
}
