/*
 * Serializable inspector data describing a shrapnel burst's type, count, radius, force, xI and yI.
 */
using System;
using UnityEngine;

[Serializable]
public class ShrapnelInfo
{
	public ShrapnelEffectType type;
	public float count;
	public float radius;
	public float force;
	public float xI;
	public float yI;
}
