/*
 * A range between a minimum and a maximum, shown in the inspector: its length, where a value lies
 * within it (0 to 1), and a random value inside it.
 */
using System;
using UnityEngine;

[Serializable]
public class FloatRange
{
	[SerializeField]
	private float _min;

	[SerializeField]
	private float _max;

	public FloatRange(float min, float max)
	{
		_min = min;
		_max = max;
	}

	public float Min { get { return _min; } }

	public float Length { get { return _max - _min; } }

	// For 250 to 400, a value of 325 gives 0.5; values outside the range give 0 or 1.
	public float GetProportion(float value)
	{
		return Mathf.Clamp((value - _min) / Length, 0, 1);
	}

	public float ChooseRandom()
	{
		return UnityEngine.Random.Range(_min, _max);
	}
}
