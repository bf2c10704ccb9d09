using UnityEngine;

/// <summary>
/// Pool of endless tiles. GiveTile hands out an unused tile (a new one when empty); the caller
/// activates it. StoreTile deactivates it again.
/// </summary>
public class level_tilepool_endless {
	private System.Collections.Generic.Stack<GameObject> UnusedTiles;
	private GameObject prefab;

	public level_tilepool_endless(GameObject pref, int startingPool)
	{
		prefab = pref;
		UnusedTiles = new System.Collections.Generic.Stack<GameObject>();
		for (int i = 0; i < startingPool; i++)
		{
			StoreTile(Object.Instantiate<GameObject>(prefab).GetComponent<platform_configuration_endless>());
		}
	}

	public void StoreTile(platform_configuration_endless tile){
		tile.gameObject.SetActive(false);
		UnusedTiles.Push(tile.gameObject);
	}

	public GameObject GiveTile()
	{
		if (UnusedTiles.Count > 0)
		{
			return UnusedTiles.Pop();
		}
		return Object.Instantiate<GameObject>(prefab);
	}
}
