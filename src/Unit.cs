/*
 * Base class for anything that can be hit. It holds health, the owner's playerNum, and the x and y
 * that Map.HitUnits reads. Awake copies x and y from the transform. Damage, Knock and the clash
 * hooks do nothing unless a subclass overrides them.
 */
using UnityEngine;

public class Unit : MonoBehaviour
{
	public int health;
	public int maxHealth = 4;
	public int tempHealth;
	public int playerNum;

	[HideInInspector]
	public float x;
	[HideInInspector]
	public float y;

	protected float tempHealthLossTimer;
	protected float tempHealthGainTimer;

	public bool invulnerable;

	protected virtual void Awake()
	{
		x = transform.position.x;
		y = transform.position.y;
	}

	protected virtual void Start()
	{
	}

	protected virtual void Update()
	{
	}

	public virtual void Damage(DamageObject damageObject)
	{
	}

	public virtual void ReduceHealth(int damage)
	{
		// Health has no floor and can go below zero, and HitUnits skips any unit whose health is
		// zero or less.
		health -= damage;
	}

	public virtual void Knock(DamageType damageType, float xI, float yI)
	{
	}

	public virtual void Clash(float xForce, float yForce, float otherCharge)
	{
	}

	public virtual void ForceClash(float xForce, float yForce, float otherCharge)
	{
	}

	public virtual void SetLosingHealth(bool losingHealth)
	{
	}
}
