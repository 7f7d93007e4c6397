/*
 * Serializable set of block prefabs that maps a terrain type to its block. Empty yields null, and
 * an unlisted type logs an error and also yields null, so callers must handle null.
 */
using UnityEngine;

[System.Serializable]
public class AssetPool
{
	/// <summary>
	/// The block used for solid blocks.
	/// </summary>
	public TerrainBlock brickBlock;
	
	/// <summary>
	/// The block used for background blocks.
	/// </summary>
	public TerrainBlock backgroundBlock;
	
	/// <summary>
	/// The block used for ladder blocks.
	/// </summary>
	public TerrainBlock ladderBlock;
	
	public TerrainBlock[] barrels;
	
	public TerrainBlock GetBlock (TerrainType terrainType)
	{
		
		switch (terrainType) {
		case TerrainType.Empty:
			return null;
		case TerrainType.Solid:
			return brickBlock;
		case TerrainType.Background:
			return backgroundBlock;
		case TerrainType.Ladder:
			return ladderBlock;
		default:
			Debug.LogError("The terraintype was not found:" + terrainType);
			return null;
		}
	}
}
