/*
 * Serializable record of one puff effect's type, placement, delay, rotation, scale and velocity.
 */
using UnityEngine;

[System.Serializable]
public class PuffInfo {
	public PuffEffectType type;
	public float x, y, delay, eulerAngleZ, scaleM;
	public Vector3 velocity;
}
