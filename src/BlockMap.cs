using System;
using System.Collections.Generic;
using UnityEngine;
#if UNITY_EDITOR
using UnityEditor;
#endif

// BlockMap is a general component for a map that consists of Blocks. These blocks are
//   placed and managed in a grid system. For a given position (column and row or x and 
//   y) the BlockMap determines the type and visual state of that block, displaying a 
//   graphic in its place. Changes to foreground and background blocks are handled
//   separately. Currently the BlockMap can represent terrain, platforms and wiring.

	[AddComponentMenu ("Tile System/Block Map")]
	public class BlockMap : MonoBehaviour {

		public AssetPool prefabs;
		protected int _width;
		protected int _height = -1;

		public TerrainBlock[,] foregroundBlocks;
		public TerrainBlock[,] backgroundBlocks;
		public TerrainType[,] terrainTypes;
		public bool[,] blocksOccupied;
		public Block[,] wiringBlocks;
		public bool isEditingMap = true;

		protected List<TerrainBlock> blocksToSetup;
		protected List<TerrainBlock> blocksToRefresh;
		protected bool mustRefreshBlocks = false;
		protected float xOffset;

		public bool testingSetupAutomatically = false;

		protected TerrainBlock tempBlock;

		protected TerrainType placeGroundType;
		protected TerrainBlock currentBlock;
		protected TerrainBlock currentBackgroundBlock;

		#region area
		public int width {
			get {
				return _width;
			}
			set {
				if (value != _width) {
					_width = value;
					ResizeMap (_width, _height);
				}
			}
		}

		public int height {
			get {
				return _height;
			}
			set {
				if (value != _height) {
					_height = value;
					ResizeMap (_width, _height);
				}
			}
		}
		#endregion

		protected virtual void Awake () {
			blocksToSetup = new List<TerrainBlock> ();
			blocksToRefresh = new List<TerrainBlock> ();
			if (testingSetupAutomatically) {
				SetupMap (32, 32, true);
			}
		}

		protected virtual void LateUpdate () {
			if (mustRefreshBlocks) {
				foreach (TerrainBlock block in blocksToSetup) {
					block.Setup (this, block.collumn, block.row);
				}
				blocksToSetup.Clear ();
				blocksToRefresh.Clear ();
				mustRefreshBlocks = false;
			}
		}

		public void SetupMap (int w, int h, bool isEditing) {
			if (w <= 0 || h <= 0) {
				Debug.LogError ("The Size isn't setup!");
				return;
			}
			if (_width != w) {
				_width = w;
			}
			if (_height != h) {
				_height = h;
			}
			foregroundBlocks = new TerrainBlock[_width,_height];
			backgroundBlocks = new TerrainBlock[_width,_height];
			terrainTypes = new TerrainType[_width,_height];
			blocksOccupied = new bool[_width,_height];
			for (int i=0; i<blocksOccupied.GetUpperBound (0); i++) {
				for (int j=0; j<blocksOccupied.GetUpperBound (1); j++) {
					blocksOccupied [i, j] = false;
				}
			}
			wiringBlocks = new Block[_width,_height];
			isEditingMap = isEditing;
		}

		public bool IsEditing () {
			return isEditingMap;
		}

		public void FinishEditingMap () {
			isEditingMap = false;
		}

		#region block placement

		public bool IsForegroundBlockEmpty (int collumn, int row) {
			if (!IsWithinBounds (collumn, row)) {
				return true;
			}
			if (foregroundBlocks [collumn, row] == null) { return true; }
			if (foregroundBlocks [collumn, row].terrainType == TerrainType.Ladder) { return true; }
			return false;
		}

		// Checks to see if the grid position is within bounds, not position :)
		public bool IsWithinBounds (int collumn, int row) {
			if (collumn >= _width || 
				collumn < 0 ||
				row >= _height ||
				row < 0) {
				return false;
			}
			return true;
		}

		public Vector3 GetWorldPosition (int collumn, int row) {
			return new Vector3 (xOffset + (collumn * 8),
									(row * 8));
		}

		public GridPoint GetGridPosition (float x, float y) {
			return new GridPoint (Mathf.FloorToInt((x + 4f - xOffset) / 8f),
				Mathf.FloorToInt((y + 4f) / 8f));
		}

		public GridPoint GetGridPosition (Vector3 worldPosition) {
			return new GridPoint ((int)((worldPosition.x + 4f - xOffset) / 8f),
				(int)((worldPosition.y + 4f) / 8f));
		}

		// General purpose function to add a block
		public Block AddBlock (int collumn, int row, TerrainType terrainType, bool randomize, int variation, bool setupBlockImmediately, bool destroyExistingImmediate) {
			if (terrainType == TerrainType.Background) {
				return AddBackgroundBlock (collumn, row, terrainType, randomize, variation, setupBlockImmediately, destroyExistingImmediate);
			} else {
				return AddForegroundBlock (collumn, row, terrainType, randomize, variation, setupBlockImmediately, destroyExistingImmediate);
			}
		}

		public TerrainBlock AddForegroundBlock (int collumn, int row, TerrainType terrainType, bool randomize, int variation, bool setupBlockImmediately, bool destroyExistingImmediate) {
			if (!IsWithinBounds (collumn, row)) {
				return null;
			}
			return AddForegroundBlock (collumn, row, GetBlock (terrainType), randomize, variation, setupBlockImmediately, destroyExistingImmediate);
		}

		// Add background terrain to the block at x, y
		public TerrainBlock AddBackgroundBlock (int collumn, int row, TerrainType terrainType, bool randomize, int variation, bool setupBlockImmediately, bool destroyExistingImmediate) {
			if (!IsWithinBounds (collumn, row)) {
				return null;
			}
			return AddBackgroundBlock (collumn, row, GetBlock (terrainType), randomize, variation, setupBlockImmediately, destroyExistingImmediate);
		}

		public TerrainBlock InstantiateBlock (TerrainBlock blockPrefab) {
			return UnityEngine.Object.Instantiate (blockPrefab);
		}

		protected void ClearForegroundBlock (int collumn, int row, bool destroyExistingImmediate) {
			if (foregroundBlocks [collumn, row] != null) {
				foregroundBlocks [collumn, row].DestroySelf (destroyExistingImmediate);
				terrainTypes [collumn, row] = TerrainType.Empty;
				blocksOccupied [collumn, row] = false;
			}
		}

		protected bool ClearSolidForegroundBlock (int collumn, int row, bool destroyExistingImmediate) {
			if (foregroundBlocks [collumn, row] != null && terrainTypes[collumn,row] != TerrainType.Ladder) {
				foregroundBlocks [collumn, row].DestroySelf (destroyExistingImmediate);
				terrainTypes [collumn, row] = TerrainType.Empty;
				blocksOccupied [collumn, row] = false;
				return true;
			}
			return false;
		}

		protected bool ClearBackgroundBlock (int collumn, int row, bool destroyExistingImmediate) {
			if (backgroundBlocks [collumn, row] != null) {
				backgroundBlocks [collumn, row].DestroySelf (destroyExistingImmediate);
				return true;
			}
			return false;
		}

		// General purpose function to add foreground terrain to the block at x, y and set it up
		// or mark if for setup
		public TerrainBlock AddForegroundBlock (int collumn, int row, TerrainBlock block, bool randomize, int variation, bool setupBlockImmediately, bool destroyExistingImmediate) {
			if (!IsWithinBounds (collumn, row)) {
				return null;
			}
			ClearForegroundBlock (collumn, row, destroyExistingImmediate);
			if (block != null) {
				// if it's not a block that leaves the background, then clear it out
				if (!block.leaveBackground) {
					if (ClearBackgroundBlock (collumn, row, destroyExistingImmediate)) {
						AddNeighboursToRefresh (backgroundBlocks, collumn, row);
					}
				}
			}

			if (block != null) {
				foregroundBlocks [collumn, row] = block;
				terrainTypes [collumn, row] = block.terrainType;
				blocksOccupied [collumn, row] = true;
				if (setupBlockImmediately) {
					block.Setup (this, collumn, row);
				} else {
					AddBlockToSetup (block, collumn, row);
					AddNeighboursToRefresh (foregroundBlocks, collumn, row);
				}
				return block;
			} else {
				AddNeighboursToRefresh (foregroundBlocks, collumn, row);
				return null;
			}
		}

		// General purpose function to add background terrain to the block at x, y and set it up
		// or mark if for setup
		public TerrainBlock AddBackgroundBlock (int collumn, int row, TerrainBlock block, bool randomize, int variation, bool setupBlockImmediately, bool destroyExistingImmediate) {
			if (!IsWithinBounds (collumn, row)) {
				return null;
			}
			// if the block is a background block, but the foreground block
			// is not in the background list, then clear the foreground and 
			// refresh
			if (ClearSolidForegroundBlock (collumn, row, destroyExistingImmediate)) {
				AddNeighboursToRefresh (foregroundBlocks, collumn, row);
			}

			ClearBackgroundBlock (collumn, row, destroyExistingImmediate);
			if (setupBlockImmediately) {
				if (block != null) {
					block.Setup (this, collumn, row);
				}
			} else {
				AddBlockToSetup (block, collumn, row);
				AddNeighboursToRefresh (backgroundBlocks, collumn, row);
			}
			if (block != null) {
				backgroundBlocks [collumn, row] = block;
				return block;
			} else {
				AddNeighboursToRefresh (backgroundBlocks, collumn, row);
				return null;
			}
		}

		protected void AddBlockToSetup (TerrainBlock block, int collumn, int row) {
			if (block != null) {
				if (!blocksToSetup.Contains (block)) {
					block.collumn = collumn;
					block.row = row;
					blocksToSetup.Add (block);
					mustRefreshBlocks = true;
				}
			}
		}

		protected void AddNeighboursToRefresh (TerrainBlock[,] blocks, int collumn, int row) {
			for (int i=-1; i<=1; i++) {
				for (int j=-1; j<=1; j++) {
					if (i != 0 || j != 0) {
						if (IsWithinBounds (collumn + i, row + j)) {
							tempBlock = blocks [collumn + i, row + j];
							if (tempBlock != null) {
								if (!blocksToSetup.Contains (tempBlock)) {
									if (!blocksToRefresh.Contains (tempBlock)) {
										blocksToRefresh.Add (tempBlock);
										mustRefreshBlocks = true;
									}
								}
							}
						}
					}
				}
			}
		}

		protected TerrainBlock GetBlock (TerrainType terrainType) {
			if (terrainType == TerrainType.Empty) {
				return null;
			}
			return InstantiateBlock (prefabs.GetBlock (terrainType));
		}

		protected void ResizeMap (int w, int h) {
		}

		#endregion

		#region Editing

		public void Load () {
		}
	
		#endregion

		#region level editor

		public void PlaceGround (int x, int y, TerrainType placeGroundType) {
			currentBlock = null;
			
			Debug.LogError("Not implemented");

		}

		#endregion
	}
