/*
 * Stores a chunk's platforms as plain data and rebuilds them later. GhostChunk scans the direct
 * children, records each platform_configuration's edge type from its name (0 left, 1 middle, 2
 * right), start state and local position, fills a 16-column state grid per floor, lists
 * non-harmful pickups and relics, then destroys the platform objects. ResurrectChunk reverses
 * this, instantiating left, middle or right prefabs from level_tile_keeper at the saved positions
 * with the saved states.
 */
using UnityEngine;
[System.Serializable]
public class ColumnsArray
{
	public int[] Columns;
	/// <summary>
	/// Wrapping each row in a serializable class lets Unity store the grid floor by floor.
	/// </summary>
	public ColumnsArray(int width)
	{
		Columns = new int[width];
	}
}
public class level_chunk : MonoBehaviour {

	public int[]	Platforms;
	public int[]	PlatformStates;
	public ColumnsArray[] PlatformStatesA;
	public Vector3[]	PlatformPositions;
	public pickup_base[] PickupsList;
	public pickup_relic[] Relics;

	public int Difficulty = 1;
	public int Floors = 1;
	public void GhostChunk()
	{
		System.Collections.Generic.List<platform_configuration> platformsTemp= new System.Collections.Generic.List<platform_configuration>();
		System.Collections.Generic.List<pickup_base> pickupsListTemp= new System.Collections.Generic.List<pickup_base>();
		System.Collections.Generic.List<pickup_relic> relicsTemp= new System.Collections.Generic.List<pickup_relic>();

		//Collect the components
		foreach (Transform child in transform)
		{
			platform_configuration tile = child.GetComponent<platform_configuration>();
			pickup_base pickup = null;
			pickup_relic tempRelic = null;
			if (tile != null)
			{
				platformsTemp.Add(tile);
			}
			pickup = child.GetComponent<pickup_base>();
			if (pickup != null)
			{
				tempRelic = child.GetComponent<pickup_relic>();
				if (tempRelic == null)
				{
					// Harmful non-relic pickups are left out of the list.
					if(!pickup.isHarmful)
					pickupsListTemp.Add(pickup);						
				}
				else
				{
					relicsTemp.Add(tempRelic);
				}
			}
		}

		//Set the Arrays
		Platforms = new int[platformsTemp.Count];
		PlatformStates = new int[platformsTemp.Count];
		// The grid has Floors rows of 16 columns, so every platform must map into that range.
		PlatformStatesA = new ColumnsArray[Floors];
		for(int f = 0;f<Floors;f++)
		{
			PlatformStatesA[f] = new ColumnsArray(16);
		}
		PlatformPositions = new Vector3[platformsTemp.Count];
		PickupsList = pickupsListTemp.ToArray();
		Relics = relicsTemp.ToArray();

		//Fill in the data from the object
		for (int i = 0; i < platformsTemp.Count; i++)
		{
			int state = (int) platformsTemp[i].StartState;
			int biome = 1; // Middle
			if(platformsTemp[i].name.Contains("left")) // Left
			{
				biome = 0;
			}
			// "right" is checked after "left", so a name containing both gets 2.
			if(platformsTemp[i].name.Contains("right")) // Right
			{
				biome = 2;
			}
			Platforms[i] = biome;
			PlatformStates[i] = state;
			PlatformPositions[i] = platformsTemp[i].transform.localPosition;
			int column = ReturnXCoord(platformsTemp[i].transform.localPosition.x);
			int row = ReturnYCoord(platformsTemp[i].transform.localPosition.y);
			// Row comes from y and column from x, so the grid mirrors the chunk's layout.
			PlatformStatesA[row].Columns[column] = state;
		}

		//Deactivate the children
		foreach (platform_configuration platform in platformsTemp)
		{
			DestroyImmediate(platform.gameObject);
		}
	}

	private int ReturnXCoord(float Xvalue)
	{
		// x -8 maps to column 0 and x 7.5 to column 15.
		return Mathf.FloorToInt(Xvalue + 8);
	}
	private int ReturnYCoord(float Yvalue)
	{
		// Floors are 1.5 units apart going down: y 0 gives row 0, y -1.5 row 1, y -3 row 2.
		return Mathf.FloorToInt((Yvalue / 1.5f) * -1);
	}
	public void ResurrectChunk()
	{
		// Tile prefabs must be loaded before the loop reads them.
		level_tile_keeper.LoadTiles();
		for (int i = 0; i < Platforms.Length; i++)
		{
			GameObject prefab = level_tile_keeper.MiddlePlatform;
			if (Platforms[i] == 0)
				prefab = level_tile_keeper.LeftMostPlatform;
			if (Platforms[i] == 2)
				prefab = level_tile_keeper.RightMostPlatform;
			GameObject newTile = Instantiate(prefab);
			newTile.transform.parent = transform;
			newTile.transform.localPosition = PlatformPositions[i];
			TileStates state = (TileStates) PlatformStates[i];
			// A stored 0 is turned into normal before the state is applied.
			if(state == 0) state = TileStates.normal;
			
			newTile.GetComponent<platform_configuration>().StartState = state;
			newTile.GetComponent<platform_configuration>().SetState(state);
		}
	}
}
