// The kind of Block that a BlockMap places for a terrain type.
public class TerrainBlock : Block
{
}
