/*
 * Each test gets its own BlockMap from the constructor, because xUnit builds a new class instance
 * per test. The map is set up with prefabs for the solid, background and ladder types, and the
 * tests check how AddBlock places, replaces and removes blocks on it. Grid and world conversions
 * are checked against 8-unit cells. Ladders alone get leaveBackground, which the replacement rules
 * below depend on.
 */
using UnityEngine;
using Xunit;

// The tile map on a live 10 by 6 map.
public class BlockMapTests : GameTest
{
	readonly BlockMap map;

	public BlockMapTests()
	{
		map = new GameObject("Map").AddComponent<BlockMap>();
		map.prefabs = new AssetPool { brickBlock = Prefab(TerrainType.Solid), backgroundBlock = Prefab(TerrainType.Background), ladderBlock = Prefab(TerrainType.Ladder) };
		map.SetupMap(10, 6, false);
	}

	static TerrainBlock Prefab(TerrainType type)
	{
		TerrainBlock block = new GameObject(type + " Block").AddComponent<TerrainBlock>();
		block.terrainType = type;
		block.leaveBackground = type == TerrainType.Ladder;
		Engine.MarkPrefab(block.gameObject);
		return block;
	}

	/// <summary>
	/// Passing setupNow false defers positioning to the end of the frame. Passing destroyNow false
	/// keeps the replaced block alive until the next step.
	/// </summary>
	Block Add(int collumn, int row, TerrainType type, bool setupNow = true, bool destroyNow = true)
	{
		return map.AddBlock(collumn, row, type, false, 0, setupNow, destroyNow);
	}

	// A block set up at once sits on its cell; a queued one gets there at the end of the frame, once.
	[Fact]
	public void BlocksSetUpAtOnceOrAtTheEndOfTheFrameReachTheirCells()
	{
		Block now = Add(2, 3, TerrainType.Solid);
		Block later = Add(5, 1, TerrainType.Background, false);
		Block laterSolid = Add(7, 4, TerrainType.Solid, false);
		// Cells are 8 units, so cell (2,3) sits at (16,24).
		Assert.Equal(new Vector3(16, 24, 0), now.transform.position);
		Assert.Equal(Vector2.zero, (Vector2)later.transform.position);
		Engine.Step();
		Assert.Equal(new Vector2(40, 8), (Vector2)later.transform.position);
		Assert.Equal(new Vector3(56, 32, 0), laterSolid.transform.position);
		// Once a queued block has been placed, a later step leaves it where it was moved.
		laterSolid.transform.position = Vector3.one;
		Engine.Step();
		Assert.Equal(Vector3.one, laterSolid.transform.position);
	}

	// A point maps to its nearest 8-unit cell and back; only cells on the map take blocks.
	[Theory]
	[InlineData(0f, 0f, 0, 0, true)]
	[InlineData(11.9f, 3.9f, 1, 0, true)]
	[InlineData(12f, 4f, 2, 1, true)]
	[InlineData(75.9f, 43.9f, 9, 5, true)]
	[InlineData(76f, 0f, 10, 0, false)]
	[InlineData(0f, 44f, 0, 6, false)]
	[InlineData(-12f, 0f, -1, 0, false)]
	[InlineData(0f, -12f, 0, -1, false)]
	public void GridPositionsAndBounds(float x, float y, int collumn, int row, bool within)
	{
		// Coordinates round to the nearest cell, with halves going up. 11.9 / 8 = 1.49 gives 1, 12
		// / 8 = 1.5 gives 2, and -12 / 8 = -1.5 gives -1. The z of the vector is ignored.
		GridPoint point = map.GetGridPosition(x, y), fromVector = map.GetGridPosition(new Vector3(x, y, 5));
		Assert.Equal((collumn, row, collumn, row), (point.collumn, point.row, fromVector.collumn, fromVector.row));
		Assert.Equal(new Vector3(collumn * 8, row * 8, 0), map.GetWorldPosition(collumn, row));
		Assert.Equal(within, map.IsWithinBounds(collumn, row));
		Assert.Equal(within, Add(collumn, row, TerrainType.Solid) != null);
		Assert.Equal(!within, map.IsForegroundBlockEmpty(collumn, row));
		Assert.Equal(within, map.AddBackgroundBlock(collumn, row, TerrainType.Background, false, 0, true, true) != null);
	}

	// Solid blocks clear the cell and its background, ladders keep it, backgrounds clear solids; Empty clears.
	[Fact]
	public void AddingBlocksClearsWhatTheCellHeld()
	{
		Block back = Add(1, 1, TerrainType.Background);
		Block ladder = Add(1, 1, TerrainType.Ladder);
		// Destroyed blocks compare equal to null through Unity's overloaded ==, which is why these
		// checks use == and != rather than Assert.Null.
		Assert.True(back != null);
		// The ladder leaves the foreground empty and keeps the background block beneath it.
		Assert.True(map.IsForegroundBlockEmpty(1, 1));
		Block solid = Add(1, 1, TerrainType.Solid);
		Assert.True(ladder == null && back == null);
		Assert.Equal(TerrainType.Solid, map.terrainTypes[1, 1]);
		Assert.False(map.IsForegroundBlockEmpty(1, 1));
		// A background added over a solid destroys the solid and sets the terrain type to Empty.
		Add(1, 1, TerrainType.Background);
		Assert.True(solid == null);
		Assert.Equal(TerrainType.Empty, map.terrainTypes[1, 1]);
		ladder = Add(1, 1, TerrainType.Ladder);
		back = Add(1, 1, TerrainType.Background);
		Assert.True(ladder != null);
		Assert.Equal(TerrainType.Ladder, map.terrainTypes[1, 1]);
		// Adding Empty returns null, removes the ladder and leaves the background added after it.
		Assert.Null(Add(1, 1, TerrainType.Empty));
		Assert.True(ladder == null && back != null);
		Assert.False(map.blocksOccupied[1, 1]);
		solid = Add(3, 3, TerrainType.Solid);
		// The block being replaced survives until the next step. Its replacement holds the cell
		// straight away.
		Add(3, 3, TerrainType.Solid, true, false);
		Assert.True(solid != null);
		Engine.Step();
		Assert.True(solid == null);
		Assert.True(map.foregroundBlocks[3, 3] != null);
	}

	// A background block moves back 12 once it starts; map setup and the prefab pool reject what they lack.
	[Fact]
	public void BackgroundDepthAndErrors()
	{
		Block back = Add(4, 2, TerrainType.Background);
		// The background block's move back to z 12 only shows after two steps.
		Engine.Step(2);
		Assert.Equal(new Vector3(32, 16, 12), back.transform.position);
		// A zero width is refused, and the 10 by 6 size is kept.
		map.SetupMap(0, 3, true);
		Assert.Contains("The Size isn't setup!", Lines);
		Assert.Equal((10, 6, false), (map.width, map.height, map.IsEditing()));
		// Type 9 has no prefab and logs that it was not found. Empty also returns null, but
		// without a message.
		Assert.Null(map.prefabs.GetBlock((TerrainType)9));
		Assert.Contains("The terraintype was not found:9", Lines);
		Assert.Null(map.prefabs.GetBlock(TerrainType.Empty));
	}
}
