/// <summary>
/// The kinds of terrain cell: empty, solid, background or ladder.
/// </summary>
public enum TerrainType
{
	Empty,
	Solid,
	Background,
	Ladder
}
