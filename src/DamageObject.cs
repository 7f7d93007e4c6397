/*
 * Bundles the facts of one hit: who dealt it, how much damage and of which type, its direction,
 * force and charge, and the slash direction and centre. Each of the two constructors fills every
 * field.
 */
using UnityEngine;

public class DamageObject {
	
	public int damage;
	public Vector3 direction;
	public DamageType damageType;
	public float force = 100;
	public float charge;
	public Vector3 damageSlashDirection;
	public Vector3 damageCentre;
	public Character attacker;

	public DamageObject (Character attacker, int damage, DamageType damageType, 
		Vector3 direction, float force, float charge,
		Vector3 damageSlashDirection, Vector3 damageCentre) {
		this.attacker = attacker;
		this.damage = damage;
		this.direction = direction;
		this.damageType = damageType;
		this.force = force;
		this.charge = charge;
		this.damageSlashDirection = damageSlashDirection;
		this.damageCentre = damageCentre;
	}

	/// <summary>
	/// Takes the direction as separate x and y components instead of a vector, with z set to 0.
	/// </summary>
	public DamageObject (Character attacker, int damage, DamageType damageType, 
		float xI, float yI, float charge,
		Vector3 damageSlashDirection, Vector3 damageCentre) {
		this.attacker = attacker;
		this.damage = damage;
		this.direction = new Vector3 (xI, yI, 0);
		this.damageType = damageType;
		// Force becomes the length of the direction vector, so xI = 3 and yI = 4 give a force of
		// 5. This replaces the default of 100.
		this.force = direction.magnitude;
		this.charge = charge;
		this.damageSlashDirection = damageSlashDirection;
		this.damageCentre = damageCentre;
	}
}
