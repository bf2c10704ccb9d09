using UnityEngine;

/// <summary>
/// Static pools, one per pickup kind, rebuilt on every initialize event.
/// </summary>
public class level_pickups_keeper : MonoBehaviour {
	
	public static level_GOpool Coins;
	public static level_GOpool BigCoins;
	
	
	public static level_GOpool Gold;
	
	public static level_GOpool BigGold;
	
	public static level_GOpool Diamonds;
	
	public static level_GOpool BigDiamonds;
	
	public static level_GOpool Platinum;
	public static level_GOpool BigPlatinum;
	
	public static level_GOpool AirBubbles;
	
	public static level_GOpool TurboPickups;

	public GameObject CoinsPrefab;
	public GameObject BigCoinsPrefab;
	
	public GameObject GoldPrefab;
	public GameObject BigGoldPrefab;
	
	public GameObject DiamondsPrefab;
	public GameObject BigDiamondsPrefab;
	
	public GameObject PlatinumPrefab;
	public GameObject BigPlatinumPrefab;
	
	public GameObject AirPrefab;
	
	public GameObject TurboPickupPrefab;
	
	/// <summary>
	/// Pre-warms 1190 instances in total. Each call replaces every static pool with new ones, and
	/// nothing here removes the previous pools' objects.
	/// </summary>
	private void Prepare(){
		//F: This creates the pools of the pickups
		//F: I chose for default pools to solve stuttering issued 
		//F: It's close to maximum but for editdesign reasons, easily increased 
		Coins = new level_GOpool(CoinsPrefab,220);
		BigCoins = new level_GOpool(BigCoinsPrefab,200); 
		Gold = new level_GOpool(GoldPrefab,100);
		BigGold = new level_GOpool(BigGoldPrefab,100); 
		Diamonds = new level_GOpool(DiamondsPrefab,100);
		BigDiamonds = new level_GOpool(BigDiamondsPrefab,100);
		Platinum = new level_GOpool(PlatinumPrefab,100);
		BigPlatinum = new level_GOpool(BigPlatinumPrefab,100);
		AirBubbles= new level_GOpool(AirPrefab,120);
		TurboPickups = new level_GOpool(TurboPickupPrefab,50);
		//F: and there we instantiate the prefabs (all the pools, straight back into their object prefabs.)
	}
	
	//F: Event handling
	
	void OnEnable(){
		events.OnGameStateChanging +=EventsOnOnGameStateChanging;
	}
	
	void EventsOnOnGameStateChanging(GameStates stateUpdate)
	{
		if(stateUpdate == GameStates.initialize){
			Prepare();	
		}
	}
	
	void OnDisable(){
		events.OnGameStateChanging -= EventsOnOnGameStateChanging;
	}
}
