using UnityEngine;
using System.Collections;

/// <summary>
/// Builds and tears down the level on game state events. While playing, it also ticks every active
/// pickup and relic each frame.
/// </summary>
public class level_generator_controller : MonoBehaviour {

	//F: This class handles the generation of the map.
	//F: It thereby kind of depend on the GenerateLevel, from the level_generator.
	//F: This assumes that the type of clone and exactly all chunks added are contained in one LERP length
	
	
	public static int CurrentLevelDifficulty;
	private level_generator _levGen;
	private GameStates _lastGameState;
	
	public GameObject Instantiator;
	
	//F: done
	void Awake(){
		_lastGameState = GameStates.none;
		_levGen = GetComponent<level_generator>();
		
		//F: Load default from prefs to put that shit there so the genlevel doesn't fuck once we differentiate behavior
		EventsOnOnSelectingDifficultyLevel(PlayerPrefs.GetInt ("LastSelectedDifficulty"));
	}
	
	//F: done
	void OnEnable(){
		//F: Eventhandling
		events.OnGameStateChanging +=EventsOnOnGameStateChanging;
		events.OnSelectingDifficultyLevel +=EventsOnOnSelectingDifficultyLevel;
	}
	
	//F: done
	void EventsOnOnSelectingDifficultyLevel(int selectedLevel){
		_levGen.levelDifficulty = selectedLevel;
		CurrentLevelDifficulty = selectedLevel;
	}
	
	//F: done
	void EventsOnOnGameStateChanging(GameStates stateUpdate)
	{
        // A repeated event for the current state is ignored, so a build or cleanup runs once per
        // change.
        if(_lastGameState == stateUpdate){
			return;	
		}
		
		if(stateUpdate == GameStates.prepare_game){
			StartCoroutine(StartDelay());
		}
		
		// Both the generated objects and the streamed tiles are released, so the next prepare_game
		// starts from empty pools.
		if(stateUpdate == GameStates.deathscreen || stateUpdate == GameStates.winScreen){ //on death, level needs cleaning
			_levGen.ClearUpExistingLevel();
			GetComponent<level_gameplay_gen>().ClearAllTiles();
		}
		_lastGameState = stateUpdate;
	}
    
    void Update()
    {
        if (StateManager.CurrentGameState == GameStates.play_game)
        {
            //F: here please, we go update them pereks
            int pickupCount = level_generator.CurrentLevelPickups.Count;
			int relicCount = level_generator.RelicsInLevel.Count;
            
            for (int temp = 0; temp < pickupCount; temp++)
            {
                if (level_generator.CurrentLevelPickups[temp] != null && level_generator.CurrentLevelPickups[temp].isActiveAndEnabled)
                {
                    level_generator.CurrentLevelPickups[temp].UpdateMe();
                }
            }
			
			for (int temp = 0; temp < relicCount; temp++)
            {
                if (level_generator.RelicsInLevel[temp] != null && level_generator.RelicsInLevel[temp].isActiveAndEnabled)
                {
                    level_generator.RelicsInLevel[temp].UpdateMe();
                }
            }
        }
    }
	
	
	//F: Just to start the process of building the level: since it's now on an event, the beginning effect can play out probably.
	IEnumerator StartDelay()
	{
		// Waits a quarter second, then builds the level. BuildLevel must precede
		// PlayerSpawnPreparation, which sizes its map from LevelHeight.
		yield return new WaitForSeconds (0.25f);
  		_levGen.BuildLevel();
		GetComponent<level_gameplay_gen>().PlayerSpawnPreparation();
		events.RequestGameStateChange(GameStates.ready_to_instantiate);
	}
	
	//F: doen
	void OnDisable(){
		events.OnGameStateChanging -= EventsOnOnGameStateChanging;
		events.OnSelectingDifficultyLevel -= EventsOnOnSelectingDifficultyLevel;
		//F: Eventhandling
	}
}
