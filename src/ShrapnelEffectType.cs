/*
 * The kinds of shrapnel that EffectsController.GetShrapnelPrefab picks a prefab for.
 */
public enum ShrapnelEffectType
{
	BloodTrail,
	YellowSpark,
	YellowSparkLong,
	YellowSparkShort,
	Stone,
	ShotgunShell,
	SmokePlume,
	GibWithBloodStreams,
	FireSparks,
	FireDistortion,
	Star,
	BloodDrop
}
