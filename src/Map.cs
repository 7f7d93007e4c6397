using UnityEngine;

public static class Map
{
	// Damages every living unit within range of (x, y) that is not on playerNum's side, pushing it
	// along (xI, yI); without penetrates it stops at the first unit, without knock it only damages.
	public static bool HitUnits(int playerNum, int damage, DamageType damageType, float range, float x, float y, float xI, float yI, bool penetrates, bool knock)
	{
		var hitAny = false;
		foreach (var unit in Object.FindObjectsOfType<Unit>())
		{
			if (unit.playerNum != playerNum && unit.health > 0 && (new Vector2(unit.x - x, unit.y - y)).sqrMagnitude <= range * range)
			{
				unit.Damage(new DamageObject(null, damage, damageType, xI, yI, 0, Vector3.zero, new Vector3(x, y, 0)));
				if (knock)
				{
					unit.Knock(damageType, xI, yI);
				}
				hitAny = true;
				if (!penetrates)
				{
					return true;
				}
			}
		}
		return hitAny;
	}
}
