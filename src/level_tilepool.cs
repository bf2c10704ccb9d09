using UnityEngine;

/// <summary>
/// Pool of campaign tiles, one per tile kind (left edge, middle, right edge) in level_tile_keeper.
/// GiveTile hands out an unused tile (a new one when empty); the caller sets its state and
/// activates it. StoreTile deactivates it again.
/// </summary>
public class level_tilepool {
	private System.Collections.Generic.Stack<platform_configuration> UnusedTiles;
	private GameObject prefab;

	public level_tilepool(GameObject pref, int startingPool)
	{
		prefab = pref;
		UnusedTiles = new System.Collections.Generic.Stack<platform_configuration>();
		for (int i = 0; i < startingPool; i++)
		{
			StoreTile(CreateTile());
		}
	}

	public void StoreTile(platform_configuration tile){
		tile.gameObject.SetActive(false);
		UnusedTiles.Push(tile);
	}

	public platform_configuration GiveTile()
	{
		if (UnusedTiles.Count > 0)
		{
			return UnusedTiles.Pop();
		}
		return CreateTile();
	}

	platform_configuration CreateTile()
	{
		return Object.Instantiate<GameObject>(prefab).GetComponent<platform_configuration>();
	}
}
