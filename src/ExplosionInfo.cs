/*
 * Serializable holder for an explosion's puff and shrapnel settings.
 */
using UnityEngine;

[System.Serializable]
public class ExplosionInfo
{
	public PuffInfo[] puffs;
	public ShrapnelInfo[] shrapnel;
}
