/*
 * The kinds of puff effect that EffectsController.GetPuffPrefab picks a prefab for.
 */
public enum PuffEffectType
{
	Flame,
	SmokeSmall,
	FootPoof,
	BloodPuff,
	BloodSpray,
	Explosion,
	Plume,
	BulletHit,
	FireSmokeBall,
	Sparks,
	FlameThrowerFlame,
	Smoke,
	BloodSplash
}
