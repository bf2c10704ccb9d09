/*
 * Builds a grid of platform tiles in the editor and randomizes it. BuildEditorLevel must run
 * first: it instantiates ChunkWidth by ChunkHeight tiles centred on x, each floor one
 * DefaultTileSize.y lower, using edge prefabs for the first and last columns, and resets the
 * per-floor wall record. PopulateChunk then places walls, then holes that read those walls, then
 * pickups that skip walls and holes, so its order matters. At most one impassable wall goes on a
 * floor, and holes are cut beside walls on the same floor or the floor below.
 */
using UnityEngine;

public class level_chunk_generator : MonoBehaviour {
	public int ChunkWidth = 16;
	public int ChunkHeight = 5;
	public int WorldToGenerate = 1;
	public GameObject[] LeftMostPlatforms;
	public GameObject[] MiddlePlatforms;
	public GameObject[] RightMostPlatforms;
	public Vector3 DefaultTileSize;
	
	public float ImpassableWallChance = 0.2f;
	public float HoleInFloorChance = 0.2f;

	public float GoodieOnFloorChanceHigh = 0.3f;
	public float GoodieOnFloorChanceLow = 0.1f;
	
	
	public int ImpassableWallMinX = 3;
	public int ImpassableWallMaxX = 13;
	
	private platform_configuration[,] _levelTiles;
	/// <summary>
	/// Holds one wall column per floor; 0 means no wall, so ImpassableWallMinX must stay above 0.
	/// </summary>
	private int[] _impassableWalls;

	public GameObject[] PickUps;

	public void BuildEditorLevel()
	{
		_levelTiles = new platform_configuration[ChunkWidth, ChunkHeight];
		_impassableWalls = new int[ChunkHeight];

		// ChunkWidth 16 with tile width 1 puts tiles at x -8 through 7.
		float startPosition = -(ChunkWidth * 0.5f * DefaultTileSize.x);

		for (int iHeight = 0; iHeight < ChunkHeight; iHeight++)
		{
			Vector3 temp = new Vector3(0, -(iHeight * DefaultTileSize.y), 0);
			for (int iWidth = 0; iWidth < ChunkWidth; iWidth++)
			{
				temp.x = startPosition + iWidth * DefaultTileSize.x;
				// WorldToGenerate counts from 1 while the prefab arrays count from 0.
				GameObject normaltile = Instantiate(ReturnCorrectPiece(iWidth, WorldToGenerate - 1), temp, Quaternion.identity) as GameObject;
				normaltile.transform.parent = transform;
				_levelTiles[iWidth, iHeight] = normaltile.GetComponent<platform_configuration>();
				_levelTiles[iWidth, iHeight].SetStartState(TileStates.normal);
				_levelTiles[iWidth, iHeight].SetState(TileStates.normal);
			}	
		}
	}

	public void PopulateChunk()
	{
		ApplyImpassableWalls();
		ApplyFloorHoles();
		ApplyGoodiesAndHazards();
	}

	public void ApplyImpassableWalls()
	{
		// Add impassable walls in some floors
		for (int iHeight = 0; iHeight < ChunkHeight; iHeight++)
		{
			// Walls never go on the top or bottom floor, or on a floor directly under a wall.
			if (!CanContainBigWall(iHeight)) continue;
			if (Random.value < ImpassableWallChance)
			{
				// The int Range excludes its upper bound, hence +1; defaults give columns 3 to 13.
				int randomImpassableWall = Random.Range(ImpassableWallMinX, ImpassableWallMaxX + 1);
				_levelTiles[randomImpassableWall, iHeight].SetState(TileStates.impassable_wall);
				_levelTiles[randomImpassableWall, iHeight].SetStartState(TileStates.impassable_wall);
				_impassableWalls[iHeight] = randomImpassableWall;
			}
		}
	}

	public void ApplyFloorHoles()
	{
		for (int iHeight = 0; iHeight < ChunkHeight; iHeight++)
		{
			// The bottom floor has no floor below to check, so the loop stops there.
			if(iHeight == ChunkHeight -1)
			{
				break;
			}

			int wall = DoesFloorContainImpassableWall(iHeight);
			int wallBelow = DoesFloorContainImpassableWall(iHeight+1);
			if ( wall == 0 && wallBelow == 0)
				{
						MakeRandomTileHole(ImpassableWallMinX, ImpassableWallMaxX, iHeight);
						//Add more random holes in this floor
						float holeChance = HoleInFloorChance;
						// This draw is only renewed after a hole is made, so holes spread left to
						// right until a draw fails; with chance 0.2, a draw of 0.1 cuts the first
						// eligible tile, and a later draw of 0.5 ends the run.
						float addHoleChance = Random.value;
						for (int iWidth = 0; iWidth < ChunkWidth; iWidth++)
						{
							if (addHoleChance < holeChance)
							{
								if (_levelTiles[iWidth, iHeight].CurrentState != TileStates.impassable_wall &&
								    _levelTiles[iWidth, iHeight].CurrentState != TileStates.missing)
								{
									_levelTiles[iWidth, iHeight].SetState(TileStates.missing);
									_levelTiles[iWidth, iHeight].SetStartState(TileStates.missing);
									addHoleChance = Random.value;
								}
							}
						}
				}

			// A wall below at column 8 gets one hole in 0..7 and one in 9..15 on this floor, so a
			// drop is possible on each side.
			if(wallBelow > 0)
			{
				MakeRandomTileHole(0, wallBelow - 1, iHeight);
				MakeRandomTileHole(wallBelow+1, ChunkWidth-1, iHeight);
			}
			if(wall > 0)
			{
				MakeRandomTileHole(0, wall - 1, iHeight);
				MakeRandomTileHole(wall+1, ChunkWidth-1, iHeight);
			}
		}
	}

	private void ApplyGoodiesAndHazards()
	{
		for (int iHeight = 0; iHeight < ChunkHeight; iHeight++)
		{
			for (int iWidth = 0; iWidth < ChunkWidth; iWidth++)
			{
				// Only place stuff on normal floors
				if(_levelTiles[iWidth, iHeight].CurrentState == TileStates.normal ||
					(int) _levelTiles[iWidth,iHeight].CurrentState == 0)
				{
					// Columns outside the wall range use the higher goodie chance.
					float tempChance = iWidth < ImpassableWallMinX || iWidth > ImpassableWallMaxX ? GoodieOnFloorChanceHigh : GoodieOnFloorChanceLow;
					float RandomNum = Random.value;
					if (RandomNum < tempChance)
					{
						// Pickups spawn 0.3 units above the tile, unparented.
						Instantiate(PickUps[Random.Range(0,PickUps.Length)], _levelTiles[iWidth,iHeight].transform.position + (Vector3.up * 0.3f), Quaternion.identity);
					}
				}
			}	
		}
	}

	private bool CanContainBigWall(int iFloor)
	{
		if (iFloor == ChunkHeight - 1)
		{
			return false;
		}
		if (iFloor == 00)
		{
			return false;
		}
		if (DoesFloorContainImpassableWall(iFloor - 1) > 0)
		{
			return false;
		}
		return true;
	}

	private void MakeRandomTileHole(int X1, int X2, int floor)
	{
		// Range(X1, X2 + 1) makes X2 inclusive.
		int whereTheHole = Random.Range(X1,X2+1);
		if (_impassableWalls[floor] != whereTheHole)
		{
			// make a random hole
			_levelTiles[whereTheHole, floor].SetState(TileStates.missing);
			_levelTiles[whereTheHole, floor].SetStartState(TileStates.missing);
		}
		else
		{
			// pick a neighbour wall to make a hole
			int direction = _impassableWalls[floor] > whereTheHole ? -1 : 1;
			_levelTiles[whereTheHole + direction, floor].SetState(TileStates.missing);
			_levelTiles[whereTheHole + direction, floor].SetStartState(TileStates.missing);
		}
	}

	private int DoesFloorContainImpassableWall(int iFloor)
	{
		return _impassableWalls[iFloor];
	}

	private GameObject ReturnCorrectPiece(int currentwidth, int world)
	{
		// Column 0 and the last column use edge prefabs; the rest use middle ones.
		if (currentwidth == 0)
		{
			return LeftMostPlatforms[world];
		}
		else if (currentwidth == ChunkWidth-1)
		{
			return RightMostPlatforms[world];
		}
		return MiddlePlatforms[world];
	}
}
