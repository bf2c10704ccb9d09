using UnityEngine;

/// <summary>
/// Keeps the campaign's tiles and designed chunks. The three pools are made on the first
/// initialize event; level_gameplay_gen takes its tiles from them.
/// </summary>
public class level_tile_keeper : MonoBehaviour {

	public GameObject LeftTilePrefab;
	public GameObject MidTilePrefab;
	public GameObject RightTilePrefab;

	//F: a level_gameplay_gen map of 50 floors by 16 holds 50 edge tiles each side and 700 middle ones
	public int EdgePoolSize = 50;
	public int MidPoolSize = 700;

	public level_tilepool LeftTilesPool;
	public level_tilepool RightTilesPool;
	public level_tilepool MidTilesPool;

	//F: designed chunks (prefabs holding a ghosted level_chunk)
	public GameObject[] DesignedChunks;
	//F: floors per step of chunk difficulty
	public int FloorsPerDifficulty = 35;

	//F: tiles that level_chunk.ResurrectChunk rebuilds a chunk from
	public static GameObject MiddlePlatform;
	public static GameObject LeftMostPlatform;
	public static GameObject RightMostPlatform;

	void OnEnable(){
		events.OnGameStateChanging += EventsOnOnGameStateChanging;
	}

	void EventsOnOnGameStateChanging(GameStates stateUpdate)
	{
		// The pools are created on the first initialize only and reused afterwards.
		if(stateUpdate == GameStates.initialize && MidTilesPool == null){
			LeftTilesPool = new level_tilepool(LeftTilePrefab, EdgePoolSize);
			RightTilesPool = new level_tilepool(RightTilePrefab, EdgePoolSize);
			MidTilesPool = new level_tilepool(MidTilePrefab, MidPoolSize);
		}
	}

	void OnDisable(){
		events.OnGameStateChanging -= EventsOnOnGameStateChanging;
	}

	/// <summary>
	/// A random designed chunk whose Difficulty is at most the depth's: floors 0-35 take
	/// difficulty 1, 36-70 up to 2, and so on. At least one chunk of difficulty 1 must be set.
	/// </summary>
	public level_chunk ProvideAppropriateChunkName(int floor){
		int depthDifficulty = Mathf.Max(1, Mathf.CeilToInt(floor/(float)FloorsPerDifficulty));
		System.Collections.Generic.List<level_chunk> fitting = new System.Collections.Generic.List<level_chunk>();
		for(int n=0;n<DesignedChunks.Length;n++){
			level_chunk chunk = DesignedChunks[n].GetComponent<level_chunk>();
			if(chunk.Difficulty <= depthDifficulty){
				fitting.Add(chunk);
			}
		}
		return fitting[Random.Range(0,fitting.Count)];
	}

	public static void LoadTiles(){
		MiddlePlatform = Resources.Load<GameObject>("Tiles/Middle");
		LeftMostPlatform = Resources.Load<GameObject>("Tiles/LeftMost");
		RightMostPlatform = Resources.Load<GameObject>("Tiles/RightMost");
	}
}
