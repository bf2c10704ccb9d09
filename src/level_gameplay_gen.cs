using UnityEngine;

/// <summary>
/// Streams tile rows from level_generator's LevelTileMap into the world. Tiles come from the
/// keeper's left, mid and right pools.
/// </summary>
public class level_gameplay_gen : MonoBehaviour {
	//This controls the generation of the gameplay
	//F: It also used to grow/rotateover the gameplay level. 
	//F: However, for this game you don't want that. Unless you do :)
    //They must be one width wide, a full floor, repeatable pattern
	private level_generator theGen;
	private level_tile_keeper theKeeper;
	
	private int _nextPlayerPosition;
	
	private platform_configuration[,] levelMap;
	//It's a map. Not gonna be bigger than it is. 
	public int LevelChunk = 50;
	public int PlayerFloorsUpdate = 15;
	
	//How many blocks any update needs
	
	
	
	private int UpperFloorLimit = 15;
	//This has to be determined with gameplay
	//F: This basically says that in the level gen system, the rows will increment the position. 
	//F: Not the camera.
	
	void Awake() {
		theGen = gameObject.GetComponent<level_generator>();
		theKeeper = gameObject.GetComponent<level_tile_keeper>();
	}
	
	/// <summary>
	/// Builds floors 0 to LevelChunk-1 up front. The first streaming step then fires at floor
	/// PlayerFloorsUpdate*2, which is 30 with the defaults.
	/// </summary>
	public void PlayerSpawnPreparation(){
		CreateLevelMap();
		for(int n=0;n<LevelChunk;n++){
			//just create the first chunk at the spawngame point
			//and the next chunk when needed
			CreateRow(n); //because yes.
		}
		_nextPlayerPosition = PlayerFloorsUpdate*2;		
	}
	
	
	
	void LateUpdate(){
		// This fires only when the player's floor equals _nextPlayerPosition exactly. With the
		// defaults, floor 30 clears floors 0-14 and builds 50-64. Floor 45 then clears 15-29 and
		// builds 65-79.
		if(StateManager.IsPlaying() && player_controller.CurrentPlayerFloor == _nextPlayerPosition){
			int tempclear = player_controller.CurrentPlayerFloor-(PlayerFloorsUpdate*2);
			// Both the start and the loop end are clamped to LevelHeight, so creation never
			// indexes past the map on short levels.
			int tempcreate = Mathf.Clamp(tempclear+LevelChunk, 0, theGen.LevelHeight-1);
			for(int n = tempclear; n < tempclear+PlayerFloorsUpdate; n++){
				RemoveRow(n);
			}
			for(int n = tempcreate; n < Mathf.Clamp((tempcreate+PlayerFloorsUpdate),0,theGen.LevelHeight); n++){
				CreateRow(n);
			}
			_nextPlayerPosition += PlayerFloorsUpdate;
		}
	}
	
	/// <summary>
	/// The map is sized from the generator's current width and height. BuildLevel must run first,
	/// because it sets LevelHeight from the difficulty.
	/// </summary>
	void CreateLevelMap(){
		//F: Letse. The assumption that the map will be equal to that which is in the level generator - 
		//F: as this class is needed to grab tiles from the levelMap. 10% change its not.
		levelMap = new platform_configuration[theGen.LevelWidth,theGen.LevelHeight];
	}
	
	void CreateRow(int floor){
		//this creates a row in world space
		//This needs some examination to see how this one fits in.
		if(levelMap[0,floor] != null){ Debug.Log("floor "+floor+" not empty!"); return;} //if the first tile is not empty
			
		// Floor type is 2 by default. On random floors there is a 20% chance of a change, split
		// evenly between 1 and 3, so each of those ends up at 10%.
		int floortype = 2; //normal
		if(theGen.RandomFloors[floor]){ //if it's a 'tricksy' floor, and we've won the random floor lotto, randomize regular floors and mobilized floors
			if (Random.value < 0.2f){	// chance
				floortype = Random.value < 0.5f ? 1 : 3;
			}
		}
        
		for(int w=0;w<theGen.LevelWidth;w++){
			//just look up the current row. Not that hard. Build it at the correct position.
			platform_configuration tempConfig = null;
			
			// The leftmost column uses the left pool, the rightmost uses the right pool, and
			// everything between uses the mid pool. RemoveRow and ClearAllTiles return tiles using
			// the same split.
			if(w == 0){
				//grab a left tile
				tempConfig = theKeeper.LeftTilesPool.GiveTile();
			}
			else if(w == theGen.LevelWidth-1){
				//grab a right tile
				tempConfig = theKeeper.RightTilesPool.GiveTile();
			}
			else{
				//grab a middle tile
				tempConfig = theKeeper.MidTilesPool.GiveTile(); //is also used for mid-down tiles and stuff. Or bridges.
			}
			levelMap[w,floor] = tempConfig;
			  
            tempConfig.FloorType = floortype; //as variable to the platform configs
            tempConfig.gameObject.transform.position = theGen.PositionFromCoords(w,floor);
			                       
            // The tile's state is the raw LevelTileMap code cast to TileStates.
            tempConfig.SetState((TileStates)theGen.LevelTileMap[w,floor]); //F: It's needed to see if there are any holes there									
			tempConfig.gameObject.SetActive(true);
		}
	}
	
	
	/// <summary>
	/// Each tile goes back to the pool matching its column. The slot is then nulled so CreateRow
	/// can rebuild this floor later.
	/// </summary>
	void RemoveRow(int floor){
		//We have to look up the row currently spawned at this index
		//Just send it back home. I don't want the tiles to disappear, yet. until they exit the viewsphere or something like that
		for(int w=0;w<theGen.LevelWidth;w++){
			//send it back into the pool, straight away.
			if(w == 0){
				theKeeper.LeftTilesPool.StoreTile(levelMap[w,floor]);
			}
			else if(w == theGen.LevelWidth-1){
				theKeeper.RightTilesPool.StoreTile(levelMap[w,floor]);
			}
			else{
				theKeeper.MidTilesPool.StoreTile(levelMap[w,floor]); //is also used for mid-down tiles and stuff. Or bridges.
			}
			levelMap[w,floor] = null;
		}
	}
	
	/// <summary>
	/// Empty slots are skipped, so this works with any mix of built and removed rows.
	/// </summary>
	public void ClearAllTiles(){
		for(int f=0;f<theGen.LevelHeight;f++){
			for(int w=0;w<theGen.LevelWidth;w++){
				if(levelMap[w,f] != null){
					if(w == 0){
						theKeeper.LeftTilesPool.StoreTile(levelMap[w,f]);
					}
					else if(w == theGen.LevelWidth-1){
						theKeeper.RightTilesPool.StoreTile(levelMap[w,f]);
					}
					else{
						theKeeper.MidTilesPool.StoreTile(levelMap[w,f]); //is also used for mid-down tiles and stuff. Or bridges.
					}
					levelMap[w,f] = null;	
				}
			}
		}
	}
	
}
