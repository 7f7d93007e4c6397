/*
 * Spawns projectiles through a static method that adds a yellow glow with a random size from 5 to
 * 20, instantiates the prefab, records it in a shared list and fires it. Awake builds that list,
 * so SpawnProjectile needs this component to have woken first.
 */
using UnityEngine;
using System.Collections.Generic;

public class ProjectileController : MonoBehaviour
{
	protected static List<Projectile> projectiles;

	static Projectile tempProjectile;

	public static Projectile SpawnProjectile(Projectile projectilePrefab, float x, float y, float xI, float yI, int playerNum)
	{
		EffectsController.CreateGlow(x, y, 5 + Random.value * 15, Color.yellow);

		tempProjectile = Instantiate(projectilePrefab, new Vector3(x, y, 0), Quaternion.identity);
		projectiles.Add(tempProjectile);
		tempProjectile.Fire(x, y, xI, yI, playerNum);
		return tempProjectile;
	}

	void Awake()
	{
		ObnozoMath.SetupLookupTables();
		projectiles = new List<Projectile>();
	}

	// Update is called once per frame
	void Update()
	{

	}
}
