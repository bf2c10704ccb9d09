using UnityEngine;

/// <summary>
/// Builds the logical level: tile codes in LevelTileMap, pickups, hazards, props and the final
/// relic. Everything instantiated is tracked for ClearUpExistingLevel.
/// </summary>
public class level_generator : MonoBehaviour {
	/*
	 * F: OK lets get this thing moving. 
	 * When the new game is born, we can grab the difficulty, 
	 * 		generate a level that way, 
	 * 		create the prefab that way etc.
	 * 
	 */
	
	public GameObject TrainingChunk; //this is the itemBuilder
	//the tile sizes
	public Vector3 	DefaultTileSize;
	
	//A list of integers for tiles
	public int[,] LevelTileMap; 
	public bool[,] containsRandomGoody;
    private int[] _impassableWalls;
	
	//F: These use to be plural, but how many ariable can you think off
	public GameObject DefaultHazard;
    public GameObject[] LevelHazards;
    public Pickups LevelPickups;

    public static System.Collections.Generic.List<pickup_base> CurrentLevelPickups;
    private System.Collections.Generic.List<GameObject> _stuffToCleanOnDeath;
    private System.Collections.Generic.List<level_prop> _propsToReturn;
    public static System.Collections.Generic.List<pickup_relic> RelicsInLevel;
	
    //F: map stuff 'reference
	public level_tile_keeper keeper;
	public level_prop_keeper propper;
	public level_relic_keeper relicker;
	
	//For random floors
	public bool[] RandomFloors;
	
	int _lastUsedChunk; //Things should be more random than this.
	int _lastUsedChunkDifficulty; //whaddaya know
	
	//level dimensions and difficulty
	public int LevelWidth = 16;
	public int LevelHeight = 50;
	public int levelDifficulty = 1;
	
	//generation chances
	public float LevelChunkChance = 0.1f;
	public float MissingTileChanceMin = 0.4f;
	public float MissingTileChanceMax = 0.6f;
	public float DeadlyTileChance = 0.375f;
	public float HazardOntilechance = 0.3f;
	
	void Awake(){
		LoadStuff();
    }
	
	void LoadStuff(){
		keeper = GetComponent<level_tile_keeper>();
		propper = GetComponent<level_prop_keeper>();
		relicker = GetComponent<level_relic_keeper>();
	}
	
	
	/// <summary>
	/// Difficulty sets LevelHeight: 1 gives 50, 2 gives 100, 3 gives 200, and anything else gives
	/// 50. Every grid and the static lists are recreated here on each build.
	/// </summary>
	void InitializeGrids(){
		
		switch (levelDifficulty){
					case 1:
						LevelHeight = 50;
					break;
			
					case 2:
						LevelHeight = 100;
					break;
			
					case 3:
						LevelHeight = 200;
					break;
					
					default:
						LevelHeight = 50;
					break;
		}
		LevelTileMap = new int[LevelWidth,LevelHeight]; 
		containsRandomGoody = new bool[LevelWidth,LevelHeight];
		
		_impassableWalls = new int[LevelHeight];
		_stuffToCleanOnDeath = new System.Collections.Generic.List<GameObject>();
		_propsToReturn = new System.Collections.Generic.List<level_prop>();
		RelicsInLevel = new System.Collections.Generic.List<pickup_relic>();
		
        CurrentLevelPickups = new System.Collections.Generic.List<pickup_base>();
		
        RandomFloors = new bool[LevelHeight];
	}
	
	/// <summary>
	/// The order matters. Hazards and props read RandomFloors, LevelTileMap and
	/// containsRandomGoody, which GenerateLevel fills in.
	/// </summary>
	public void BuildLevel(){
		InitializeGrids();
		GenerateLevel();
		ApplyGoodies();
		ApplyHazards();
		ApplyProps();
	}
	
	void GenerateLevel() {
		//Setting up our level details.
		float startWidth =  -(LevelWidth*0.5f*DefaultTileSize.x); //this function generates the tiles such that world point 0 is in the middle
		//now about that tutorial chunk.
		int currentHeight = 0;
		// The training chunk occupies floors from 0 and random generation starts after its Floors
		// rows. Its floors are not marked in RandomFloors, so they get no hazards or props.
		if(!HasFinishedTraining()){
			//we're restarting the level and should put in the first level chunk
			GameObject t = Instantiate(TrainingChunk, Vector3.zero,  Quaternion.identity) as GameObject;
			level_chunk lChunk = t.GetComponent<level_chunk>();
			AddChunkToTiles(lChunk,0);
			currentHeight = lChunk.Floors;
			_stuffToCleanOnDeath.Add(t);
			for(int temp = 0; temp < lChunk.PickupsList.Length; temp++){
				CurrentLevelPickups.Add(lChunk.PickupsList[temp]);
			}
		}
		
		//Now we want to fill this up, baby!
		for(int curHeightInLevel = currentHeight; curHeightInLevel < LevelHeight; curHeightInLevel++){
			//F: This function generates the headers per height
			Vector3 startPosCurrentHeight = new Vector3(0, -(curHeightInLevel*DefaultTileSize.y), 0); //starting off at zero for simplicity
			// Each floor has a LevelChunkChance (0.1) of trying a chunk. If the chunk does not
			// fit, the floor falls back to a random one.
			if(Random.value < LevelChunkChance){ //come on baby. let's do that conker theme.
				level_chunk lChunk = GrabAppropriateChunk(curHeightInLevel);
				if(DoesChunkFit(lChunk.Floors,curHeightInLevel)){
					GameObject t = Instantiate(lChunk.gameObject, startPosCurrentHeight, Quaternion.identity) as GameObject;
					
					level_chunk placedChunk = t.GetComponent<level_chunk>();
					AddChunkToTiles(placedChunk,curHeightInLevel);
					for(int temp = 0; temp < placedChunk.PickupsList.Length; temp++){
						CurrentLevelPickups.Add(placedChunk.PickupsList[temp]);
					}
					for(int temp = 0; temp < placedChunk.Relics.Length; temp++){
						RelicsInLevel.Add(placedChunk.Relics[temp]);
					}
					
					_stuffToCleanOnDeath.Add(t);
					// Skips the chunk's remaining floors, and the loop's increment covers the last
					// one. A 4-floor chunk at floor 10 fills 10-13, and generation resumes at 14.
					curHeightInLevel += lChunk.Floors-1;
				}
				else{
					CreateRandomFloor(curHeightInLevel, startPosCurrentHeight, startWidth);
				}
			}
			else{
				//And these are just random floors. 
				CreateRandomFloor(curHeightInLevel, startPosCurrentHeight, startWidth);
			}
		}
	}
	
	/// <summary>
	/// Returns the offset in tiles from the centre to the first solid (code 1) tile on floor 0. The
	/// centre is checked first, then pairs 9/7, 10/6, 11/5 and 12/4. The fixed 8 is the centre only
	/// for a width of 16. Column 10 gives 2. If nothing is found, the result is 0.
	/// </summary>
	public float ReturnFirstFreeTileForPlayerSpawn(){
		float toreturn = 0;
		if(LevelTileMap[Mathf.FloorToInt(LevelWidth/2f),0] == 1){ //Are we lucky?
			return toreturn;
		}
		//quick and dirty, please.
		for(int n=1;n<5;n++){
			if(LevelTileMap[(8+n),0] == 1){ //are we lucky?
				//return that position as offset from the center;
				return ((8+n)-(LevelWidth/2));
			}
			else if(LevelTileMap[(8-n),0] == 1){ //maybe we are less lucky but still?
				return ((8-n)-(LevelWidth/2));
			}
		}
		
		return toreturn;
	}
	
	/// <summary>
	/// Copies the chunk's PlatformStatesA rows into LevelTileMap from floor currentH. The chunk
	/// needs Floors rows, each with LevelWidth columns.
	/// </summary>
	void AddChunkToTiles(level_chunk chunk, int currentH){
		int floors = chunk.Floors;
		
		float startWidth =  -(LevelWidth*0.5f*DefaultTileSize.x); //this function generates the tiles such that world point 0 is in the middle
		
		for(int n=0;n<floors;n++){
			int targetFloor = n+currentH; //the current height of hte floor to build
			Vector3 startPosCurrentHeight = new Vector3(0, -(targetFloor*DefaultTileSize.y), 0); //starting off at zero for simplicity
			for(int w=0;w<LevelWidth;w++){
				LevelTileMap[w,targetFloor] = chunk.PlatformStatesA[n].Columns[w];
			}
		}
		
	}
	
	level_chunk GrabAppropriateChunk(int currentFloor){
		return keeper.ProvideAppropriateChunkName(currentFloor);
	}
	
	/// <summary>
	/// Marks the floor as random. The last floor is made fully solid so the final relic has ground.
	/// </summary>
	void CreateRandomFloor(int f, Vector3 startpos, float widthOffset){
		RandomFloors[f] = true;
		
		for(int w=0;w<LevelWidth;w++){
			if(f == LevelHeight-1){
				//beyond the well, lets make this an exit - or something
				LevelTileMap[w,f] = 1; //just within reach, i guess. I guess.
			}
			else{
				float MissingTilesChance = Random.Range(MissingTileChanceMin,MissingTileChanceMax);
				// Deadly chance is DeadlyTileChance*f/100 scaled by SinusAttenuation, clamped to
				// [0, DeadlyTileChance]. At f=40 the unscaled value is 0.375*40/100 = 0.15. Below
				// floor 40 the chance is zero.
				float DeadlyFloorChance = Mathf.Clamp((((DeadlyTileChance*(float)f)/100f))*MasterUtilities.SinusAttenuation(f,50),0,DeadlyTileChance);
				if(f < 40){
					DeadlyFloorChance = 0;
				}
				// The deadly roll is a separate draw, so a tile is deadly with probability (1 -
				// hole chance) * deadly chance.
				if(Random.value < MissingTilesChance){
					LevelTileMap[w,f] = 2; //it has holes.
				}
				else if(Random.value < DeadlyFloorChance){
					LevelTileMap[w,f] = 3; //it has deadlies.
				}
				else{
					LevelTileMap[w,f] = 1; //it's complete. 
					
					//now for the random pickups.
					
					GameObject pickupToAdd = null;
					// Chained rolls on solid tiles give points 50%, air 0.5*0.15 = 7.5%, speed
					// 0.5*0.85*0.1 = 4.25%, and no pickup about 38%.
					if(Random.value < 0.5f){
						pickupToAdd = LevelPickups.PointsPickup;
					}
                    else if (Random.value < 0.15)
                    {
                        pickupToAdd = LevelPickups.AirPickup;
                    }
                    else if(Random.value <0.1)
                    {
                        pickupToAdd = LevelPickups.SpeedPickup;
                    }
					
					if(pickupToAdd == null){
						// The tile stays solid without the goody flag, so hazards may still land
						// on it.
						continue;
					}
					//and adding the pickup, depending on the Random value
					GameObject go = Instantiate(pickupToAdd, PositionFromCoords(w,f)+Vector3.up*0.3f, Quaternion.identity) as GameObject;
					
					int pickupsInt = Mathf.Clamp(Mathf.CeilToInt(f/35f),1,levelDifficulty);
					
					if(Random.value < 0.6f){
					}
					// Flags the tile so ApplyHazards puts no on-tile hazard over the pickup.
					containsRandomGoody[w,f] = true;
					CurrentLevelPickups.Add(go.GetComponent<pickup_base>());
					_stuffToCleanOnDeath.Add(go);
				}
			}
		}
	}
	
	/// <summary>
	/// The chunk must end below LevelHeight-2. With a height of 50, a 5-floor chunk fits at floor
	/// 42 (47 &lt; 48) but not at 43.
	/// </summary>
	bool DoesChunkFit(int chunksize, int currentfloor){
		return (currentfloor+chunksize)<LevelHeight-2; //we can't have the chunk be at the top 
	}
	
	
	//F: This grabs the appropriate chunk (testing -currently easily) 
	//F: and adds it to the wall
	
	void ApplyGoodies(){
		//lets add the finisher relic
		GameObject relic = relicker.GiveFinalRelic(); //we're not keeping track of them, bummer?
		// The relic goes in the centre column of the last floor, raised 0.3 like the other
		// pickups. LevelWidth/2 is integer division, so the column is 8 for a width of 16.
		relic.transform.position = PositionFromCoords((Mathf.CeilToInt(LevelWidth/2)),LevelHeight-1)+Vector3.up*0.3f;
		relic.GetComponent<pickup_relic>().UpdateBoxColliderPosition();
		relic.GetComponent<pickup_relic>().isFinalRelic = true;
		RelicsInLevel.Add(relic.GetComponent<pickup_relic>());
		_stuffToCleanOnDeath.Add(relic);
	}
	
	/// <summary>
	/// Column 0 sits half the level width left of world zero, and floors go downward. For a width
	/// of 16 with unit tiles, x=0 gives -8, x=15 gives 7, and floor 3 gives y -3.
	/// </summary>
	public Vector3 PositionFromCoords(int x, int y){
		//This returns a position in the world where a x/y position should be.
		float startWidth =  -(LevelWidth*0.5f*DefaultTileSize.x); //this function generates the tiles such that world point 0 is in the middle
		return new Vector3(x*DefaultTileSize.x+startWidth,-y*DefaultTileSize.y,0);
	}
	
	
	/// <summary>
	/// Hazards go only on random floors from 5 upward, in columns 1 to LevelWidth-2.
	/// </summary>
	void ApplyHazards(){
		//F: THIS SUCKS!
		//F: no longer first because they're added in a generation process;
        
		for(int h =0;h<LevelHeight;h++){
			if(h < 5){
				//keep em' comin' for a while longer
				continue;
			}
			if(!RandomFloors[h]){
				continue; 
			}
            int lastSent =9999;
            // LevDif is ceil(h/35) clamped to 1..levelDifficulty. Floor 70 at difficulty 3 gives
            // 2, so the spike chance is 0.4.
            int LevDif = Mathf.Clamp(Mathf.CeilToInt(h/35f),1,levelDifficulty);
            float chanceMod = 0.2f*LevDif;
            for (int w = 1; w < LevelWidth-1; w++)
            {
                if (LevelTileMap[w, h] == 1) //if its a passable thing
                {
                    // Spikes are placed only in columns 4-12. After a spike the next three columns
                    // are skipped.
                    if(w<13 && w >3){
                        if(Random.value < chanceMod){
                            GameObject spike = Instantiate(DefaultHazard, PositionFromCoords(w,h)-Vector3.right*0.5f, Quaternion.identity) as GameObject;
							  _stuffToCleanOnDeath.Add(spike);
                            w = Mathf.Clamp(w+3,3,13);
                        }
                    }
					// The last two floors get no on-tile hazards. For a height of 50, that means
					// floors above 47.
					if (h > LevelHeight-3)
					{
						continue; //we dont want stuff at the end floor
					}
					if(h < 5){
						continue;
					}
                    if(containsRandomGoody[w,h]){
                        continue;
                    }
					if(LevelTileMap[w,h] != 1){
						continue;
					}
                    
                    if (Random.value < HazardOntilechance){ 
                        // The integer Random.Range excludes its max, so the count is LevDif or
                        // LevDif+1, capped at the number of hazard prefabs.
                        int hazTypeCount= Mathf.Clamp(Random.Range(LevDif,LevDif+2),
                            0,LevelHazards.Length);
                        int hazType = Random.Range(0,hazTypeCount);
                        // The same type as the previous hazard on this floor is skipped. lastSent
                        // starts at 9999, so the first roll always passes.
                        if(lastSent == hazType){
                            continue;
                        }
						else{
							lastSent = hazType;	
						}
						
						// Type 2 is not instantiated here. The tile is recoded to 9 instead.
						if(hazType == 2){ //minez
							LevelTileMap[w,h] = 9;
						}
						else{
							Vector3 hazTypePos = PositionFromCoords(w,h);
							if(hazType == 3){ //Boulder //make these more often use so you don't get a sense of theh difficulty
								// Type 3 spawns 1.4 units above the tile.
								hazTypePos.y += 1.4f;
							}
							GameObject hazard = Instantiate(LevelHazards[hazType], hazTypePos, Quaternion.identity) as GameObject;
							
							  _stuffToCleanOnDeath.Add(hazard);
						}
                        
                        
                    }
                }
            }
		}
	}
	
	/// <summary>
	/// Places one prop per random floor, in a column from 3 to 12, since the integer Random.Range
	/// excludes 13.
	/// </summary>
	void ApplyProps(){
		for(int h =0;h<LevelHeight;h++){
			if(!RandomFloors[h]){
				continue; 
			}
			int x = Random.Range(3,13);
			if(LevelTileMap[x,h] == 9){ //if it has a mine or something
				continue;
			}
			level_prop temp = propper.GiveRandomProp();
			temp.transform.position = PositionFromCoords(x,h);
			temp.transform.Translate(temp.PropOffset);
			
			temp.gameObject.SetActive(true);
			_propsToReturn.Add(temp);
		}
	}
	
	void MakeRandomTileHole(int minX, int maxX, int floor){
		if(!RandomFloors[floor]){
			return; //don't make holes on tricky platforms.
		}
		int x = Random.Range(minX, maxX+1); //+1 because UInt32  < maxvalue principal
		if(_impassableWalls[floor] != x){
			LevelTileMap[x,floor] = 2; //make a hole
		}
		else{
			int pos =_impassableWalls[floor] > x ? -1 : 1;
			LevelTileMap[x+pos,floor] = 2;
		}
	}
	
	/// <summary>
	/// A big wall is allowed only on random floors other than the first and last, and only when the
	/// floor below is random and has no wall.
	/// </summary>
	bool CanContainBigWall(int floor){
		if(floor == LevelHeight-1){
			//we can't have the last floor as a big wall
			return false;
		}
		if(floor == 0){
			//we can't have the first floor as a big wall
			return false;
		}
		if(!RandomFloors[floor]){
			//we can't have it on custom designed floors.
			return false;
		}
		if(DoesFloorContainImpassableWall(floor-1) > 0){
			return false;
		}
		return RandomFloors[floor-1];
	}
	
	int DoesFloorContainImpassableWall(int floor){
		return _impassableWalls[floor];
	}
	
	//F: And this is a function to clear up the current level
	//This will return the float to the default setting and clean all the active items.
    public void ClearUpExistingLevel()
    {
        // Destroy here removes the pickup_base component. Random pickups' GameObjects are
        // destroyed through _stuffToCleanOnDeath.
        foreach (pickup_base curPic in CurrentLevelPickups)
        {
            Destroy(curPic);
        }
        CurrentLevelPickups.Clear();
		
        if (_stuffToCleanOnDeath.Count > 0)
        {
            for (int temp = 0; temp < _stuffToCleanOnDeath.Count; temp++)
            {
				Destroy(_stuffToCleanOnDeath[temp]);
            }
            _stuffToCleanOnDeath.Clear();
			
			Debug.Log(_propsToReturn.Count+" props to clear up");
			
			// Props are handed back to the prop keeper for reuse instead of being destroyed.
			foreach(level_prop pro in _propsToReturn){
				propper.ReturnProp(pro);
			}
			_propsToReturn.Clear();
        }
    }
	
	
	//F: A function to check if we can dish out training levels
	public bool HasFinishedTraining(){
		return profile_manager.PlayerProfile.CompletedTraining;
	}
}

/// <summary>
/// Caches the level_chunk component of each chunk prefab. The integer Random.Range picks uniformly
/// across all of them.
/// </summary>
public class LevelChunks
{
	private level_chunk[] _chunks;
	
	public LevelChunks(int level, GameObject[] chunks){
		Difficulty = level;
		_chunks = new level_chunk[chunks.Length];
		for(int n=0;n<chunks.Length;n++){
			_chunks[n] = chunks[n].GetComponent<level_chunk>();
		}
	}
	
	public int Difficulty { get; private set; }
	
	public level_chunk GrabRandomChunk(){
		return _chunks[Random.Range(0,_chunks.Length)];
	}
}

public class LevelObjects
{
	private GameObject[] _objects;
	
	/// <summary>
	/// Loads every GameObject under the Resources path once, at construction.
	/// </summary>
	public LevelObjects(string path){
		_objects = Resources.LoadAll<GameObject>(path);
	}
	
	public GameObject GrabRandomChunk(){
		return _objects[Random.Range(0,_objects.Length)];
	}
}

/// <summary>
/// Serializable so the three prefab slots appear in the inspector on level_generator.
/// </summary>
[System.Serializable]
public class Pickups
{
    public GameObject PointsPickup;
    public GameObject AirPickup;
	public GameObject SpeedPickup;
}
