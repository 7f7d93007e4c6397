/// <summary>
/// The kind of damage Map.HitUnits passes to each unit it hits.
/// </summary>
public enum DamageType
{
	Normal,
	Bullet,
	OutOfBounds
}
