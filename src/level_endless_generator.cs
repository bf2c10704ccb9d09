/*
 * Generates an endless downward stack of tile rows from pooled tiles and adds turrets and coin
 * pickups. On the GenerationState change it creates the three tile pools if missing, resets lists
 * and heights, builds ChunkSize rows and requests randomgame_ready; on ActiveState it spawns the
 * player on the first normal middle tile; on CleanupState it returns tiles to the pools, destroys
 * turrets and clears coins. While ActiveState holds, Update adds ChunkSize/2 rows whenever the
 * player falls below the regeneration height, first pooling tiles too far above the player. Each
 * middle tile is randomly left missing, made deadly, given a turret, or kept normal with a chance
 * of coins.
 */
using UnityEngine;
using System.Collections.Generic;
using Random = UnityEngine.Random;


public class level_endless_generator : MonoBehaviour
{
	// CHUNK Generation settings
	public int LevelWidth = 16;
	public int ChunkSize = 20;
	public int FloorMargin = 5;
	public float FloorHeight = 1.5f;
	public float TileCLeanupHeight = 10f;

	private float EmptyTileChance;
	public float MinEmptyTileChance;
	public float MaxEmptyTileChance;
	public float DeadlyTileChance;
	
	public float DeadlyTurretChance;

	public float PickupChance;
	public float CoinToTurboChance;
	public GameObject TurboPickup;
	
	public GameObject DeatlyTurretPrefab;
	public GameObject PlayerPrefab;

	private float _startingHeight;

	private float _regenerationHeight;
	
	public GameStates GenerationState;
	public GameStates ActiveState;
	public GameStates CleanupState = GameStates.randomgame_deathscreen;


	private List<GameObject> LeftTilesList;
	private List<GameObject> MiddleTilesList;
	private List<GameObject> RightTilesList;
	private List<GameObject> TurretsList;
	private CoinList CoinsList;
	public GameObject CoinPickup;

	public GameObject TilePrefab;
	public GameObject TilePrefabLeft;
	public GameObject TilePrefabRight;

	private level_tilepool_endless MiddleTilePoolEndless;
	private level_tilepool_endless RightTilePoolEndless;
	private level_tilepool_endless LeftTilePoolEndless;
	

	private Vector3 firstPlatform;
	private bool firstPlatformSet;
	
	private void OnEnable()
	{
		// A new coin list holding 50 pickups is made on each enable.
		CoinsList = new CoinList(CoinPickup, 50);
		events.OnGameStateChanging += EventsOnOnGameStateChanging;
	}

	private void EventsOnOnGameStateChanging(GameStates stateUpdate)
	{

		if(stateUpdate == GenerationState)
		{
			// Pools persist across runs and are created only the first time, with 480 middle tiles
			// and 50 of each edge.
			if (MiddleTilePoolEndless == null)
			{
				MiddleTilePoolEndless = new level_tilepool_endless(TilePrefab, 480);
			}
			if (LeftTilePoolEndless == null)
			{
				LeftTilePoolEndless = new level_tilepool_endless(TilePrefabLeft, 50);
			}
			if (RightTilePoolEndless == null)
			{
				RightTilePoolEndless = new level_tilepool_endless(TilePrefabRight, 50);
			}
			Initialize();
			ResetValues();
			// false skips recycling, since nothing has been placed above the player yet.
			GenerateChunk(ChunkSize, false);
			events.RequestGameStateChange(GameStates.randomgame_ready);
		}

		if (stateUpdate == ActiveState)
		{
			Instantiate(PlayerPrefab, firstPlatform, Quaternion.identity);
			
		}
		if (stateUpdate == CleanupState)
		{
			CleanupList();
		}
	}
	
	private void OnDisable()
	{
		events.OnGameStateChanging -= EventsOnOnGameStateChanging;
	}
	
	private void Initialize()
	{
		LeftTilesList = new List<GameObject>();
		RightTilesList = new List<GameObject>();
		MiddleTilesList = new List<GameObject>();
		TurretsList = new List<GameObject>();
	}
	private void ResetValues()
	{
		_startingHeight = 0;
		_regenerationHeight = 0;
		firstPlatformSet = false;

	}


	private void Update()
	{

		if(StateManager.CurrentGameState == ActiveState)
		{
			if (IsItRegenerationTime(player_controller.PlayerPosition))
			{
				// Later batches are half a chunk.
				GenerateChunk(ChunkSize/2, true);
			}
			
			CoinsList.UpdatePickups();
		}
	}

	private bool IsItRegenerationTime(Vector3 PlayerPos)
	{
		return (PlayerPos.y < _regenerationHeight);
	}

	private void GenerateChunk(int floors, bool CheckFloors)
	{
		if (CheckFloors)
		{
			CheckLists();
		}
		// One empty-tile chance is drawn per batch, so density varies between batches.
		EmptyTileChance = Random.Range(MinEmptyTileChance, MaxEmptyTileChance);
		for (int i = 0; i < floors; i++)
		{
			// Starting at 0 with FloorHeight 1.5 and 20 floors, rows go at -1.5 down to -30.
			GenerateRow(_startingHeight - ((i+1) * FloorHeight));
		}
		_startingHeight -= floors*FloorHeight;
		// Continuing that example, regeneration triggers below -30 + 5 * 1.5 = -22.5, five floors
		// above the lowest row.
		_regenerationHeight = _startingHeight + (FloorMargin*FloorHeight);
	}

	private void CleanupList()
	{
		foreach (GameObject tile in MiddleTilesList)
		{
			MiddleTilePoolEndless.StoreTile(tile.GetComponent<platform_configuration_endless>());
		}
		foreach (GameObject tile in LeftTilesList)
		{
			LeftTilePoolEndless.StoreTile(tile.GetComponent<platform_configuration_endless>());
		}
		foreach (GameObject tile in RightTilesList)
		{
			RightTilePoolEndless.StoreTile(tile.GetComponent<platform_configuration_endless>());
		}
		foreach (GameObject turret in TurretsList)
		{
			Destroy(turret);
		}
		MiddleTilesList.Clear();
		CoinsList.CleanupList();
	}
	private void CheckLists()
	{
		CheckList(LeftTilesList, LeftTilePoolEndless);
		CheckList(RightTilesList, RightTilePoolEndless);
		CheckList(MiddleTilesList, MiddleTilePoolEndless);
	}

	private void CheckList(List<GameObject> theList, level_tilepool_endless pool)
	{
		// Tiles are gathered first and removed afterwards, because removing from a List inside its
		// own foreach throws.
		List<GameObject> tilesToDelete = new List<GameObject>();

		foreach (GameObject tile in theList)
		{
			// Only tiles more than TileCLeanupHeight above the player are recycled.
			if(tile.transform.position.y - player_controller.PlayerPosition.y > TileCLeanupHeight)
			{
				tilesToDelete.Add(tile);
			}
		}
		
		foreach (var toDel in tilesToDelete)
		{
			theList.Remove(toDel);
			pool.StoreTile(toDel.GetComponent<platform_configuration_endless>());
		}
	}

	private void GenerateRow(float height)
	{
		// LevelWidth 16 places tiles at x -8 through 7, one unit apart.
		float startposition = -LevelWidth*0.5f ;
		for (int i = 0; i < LevelWidth; i++)
		{
			Vector3 tempPos = new Vector3(startposition + i, height , 0);
			// Edge tiles are always normal; only middle tiles go through DoTileState.
			if (i == 0) // is leftmost platform
			{
				platform_configuration_endless temp = LeftTilePoolEndless.GiveTile().GetComponent<platform_configuration_endless>();
				temp.gameObject.SetActive(true);
				LeftTilesList.Add(temp.gameObject);
				temp.SetState(TileStates.normal);
				temp.transform.position = tempPos;
			}
			else if (i == LevelWidth - 1)
			{
				platform_configuration_endless temp = RightTilePoolEndless.GiveTile().GetComponent<platform_configuration_endless>();
				temp.gameObject.SetActive(true);
				RightTilesList.Add(temp.gameObject);
				temp.SetState(TileStates.normal);
				temp.transform.position = tempPos;
			}
			else
			{
				platform_configuration_endless temp = MiddleTilePoolEndless.GiveTile().GetComponent<platform_configuration_endless>();
				temp.gameObject.SetActive(true);
				MiddleTilesList.Add(temp.gameObject);
				temp.transform.position = tempPos;
				DoTileState(temp);
			}
		}
	}

	private void DoTileState(platform_configuration_endless tile)
	{
		// The chance grows with depth and is clamped to 0..DeadlyTileChance; tiles above y 0 give
		// a negative product and so 0.
		float tileChance = Mathf.Clamp(DeadlyTileChance * -(tile.transform.position.y / 100) * MasterUtilities.SinusAttenuation(tile.transform.position, 50),0,DeadlyTileChance);
		
		// Each test draws a new Random.value, so the hazard branch happens with probability (1 -
		// EmptyTileChance) * tileChance.
		if (Random.value < EmptyTileChance)
		{
			tile.SetState(TileStates.missing);
		}
		else if (Random.value < tileChance)
		{
			// A turret tile stays walkable, with the turret placed on it.
			if (Random.value < DeadlyTurretChance)
			{
				tile.SetState(TileStates.normal);
				SpawnTurret(tile.transform.position);
			}
			else
			{
				tile.SetState(TileStates.deadly_tile);
				
			}
		}
		else
		{
			tile.SetState(TileStates.normal);
			CheckForPickups(tile.transform.position);
			
			// The first normal middle tile since ResetValues becomes the player spawn point.
			if (!firstPlatformSet)
			{
				firstPlatformSet = true;
				firstPlatform = tile.transform.position;
			}
		}
	}

	private void CheckForPickups(Vector3 tilePos)
	{
		if (Random.value < PickupChance)
		{
			SpawnCoinPickup(tilePos);
		}
	}
	
	
	private void SpawnTurret(Vector3 pos)
	{
		GameObject current = Instantiate(DeatlyTurretPrefab, pos, Quaternion.identity) as GameObject;
		TurretsList.Add(current);
	}

	private void SpawnCoinPickup(Vector3 pos)
	{
		// At y -12, CeilToInt(-2.4) is -2, giving 2; at y -40 it gives 8, clamped to 7.
		int _iCoins = Mathf.Clamp(Mathf.CeilToInt(pos.y/5)*-1,0,7);

		// The int Range excludes its upper bound, so 2 yields 0 or 1.
		_iCoins = Random.Range(0, _iCoins);

		// Lifts the coin 0.2 units above the tile.
		pos.y += 0.2f;
		pickup_points_3 current = CoinsList.GrabPickupFromList();
		current.gameObject.SetActive(true);
		current.gameObject.transform.position = pos;
		current.SetItUp(_iCoins);
	}
}
