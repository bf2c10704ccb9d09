/*
 * Holds one pool of mine objects, reached through the static instance set in Awake, and builds it
 * when the game state turns to initialize; GiveMine and TakeMine draw from and return to that
 * pool, so they need it built first.
 */
using UnityEngine;

public class level_mine_keeper : MonoBehaviour {
	public static level_mine_keeper instance;
	
	public GameObject MinePrefab;
	
	private level_GOpool mines;
	
	public int DefaultStartingValue = 3;
	
	// Use this for initialization
	void Awake () {
		instance = this;
	}
	
	void OnEnable(){
		events.OnGameStateChanging +=EventsOnOnGameStateChanging;
	}
	
	void EventsOnOnGameStateChanging(GameStates stateUpdate)
	{
		if(stateUpdate == GameStates.initialize){
			Initialize();
		}
	}
	
	public void Initialize(){
		// Later initialize states keep the existing pool.
		if(mines == null){
			mines = new level_GOpool(MinePrefab, DefaultStartingValue);
		}
	}
	
	void OnDisable(){
		events.OnGameStateChanging -= EventsOnOnGameStateChanging;
	}
	
	
	public GameObject GiveMine(){
		return mines.GiveObject();
	}
	
	public void TakeMine(GameObject mine){
		mines.StoreObject(mine);
	}
}
