/*
 * Holds inspector settings for a laser beam: material, damage, fire rate and hit effects.
 */
using UnityEngine;

public class LaserBeamInfo : MonoBehaviour
{
	public Material laserMaterial;
	public int damage = 2;
	public float laserBeamFireRate = 0.0334f;
	public Puff [] hitPrefabs;
	public Shrapnel [] hitShrapnelPrefabs;
}
