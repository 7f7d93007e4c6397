/*
 * A level tile that stores its grid column, row and terrain type. Setup records the owning map and
 * places the tile at the map's world position for that cell. Start pushes background tiles 12
 * units along z. DestroySelf removes the tile at once, as needed outside play mode, or at the end
 * of the frame. GridPoint is a plain column and row pair.
 */
using UnityEngine;

/// <summary>
/// A block that is part of a level. The location as well as the type
/// is defined here: A level is defined by a BlockMap.
/// </summary>
[AddComponentMenu("Tile System/Block")]
public class Block : MonoBehaviour
{
	/// <summary>
	/// The index of the block in its row. Must be equal to the index
	/// of the block in block map.
	/// </summary>
	public int collumn;
	
	/// <summary>
	/// The index of the row the block is in. -1 mean it has not been set up
	/// yet, ergo doesn't support inserting
	/// </summary>
	public int row = -1;
	
	public TerrainType terrainType;
	
	protected int variation;
	protected int randomNumber;
	
	protected bool hasSetup = false;
	
	public bool leaveBackground = false;
	
	protected BlockMap blockMap;
	protected int recursiveVariationCount;

	protected virtual void Awake ()
	{

	}
	
	protected virtual void Start ()
	{
		hasSetup = true;
		
		if(terrainType == TerrainType.Background)
		{
			// Start runs once per component, so the 12-unit shift is never applied twice.
			transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z + 12);
		}
	}
	
	public virtual void SetDestroyedType (TerrainType terrainType)
	{
		
	}
	
	public virtual void Setup (BlockMap blockMap, int collumn, int row)
	{
		this.blockMap = blockMap;
		this.collumn = collumn;
		this.row = row;

		// The position comes from the map, so it stays matched to the column and row stored above.
		transform.position = blockMap.GetWorldPosition (collumn, row);
		
		
	}

	public void SetVariation (int v)
	{
		variation = v;
	}

	protected virtual void Update ()
	{
		
	}
	
	public virtual void DestroySelf (bool immediately)
	{
		if (immediately)
		{
			// DestroyImmediate removes the object at once and works in edit mode, while Destroy
			// waits until the end of the frame.
			Object.DestroyImmediate(gameObject);
		}
		else
		{
            Object.Destroy(gameObject);
		}
	}
}

public class GridPoint
{
	public int collumn;
	public int row;
	
	public GridPoint (int c, int r)
	{
		collumn = c;
		row = r;
	}
	
	public override string ToString ()
	{
		return "GridPoint : " + collumn + ", " + row;
	}
}
