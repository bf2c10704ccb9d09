using UnityEngine;

/// <summary>
/// Owns the relics: gives the level its final relic and answers every relic picked up. A relic's
/// value goes to the run's gold, and the final relic ends the run in the win screen.
/// </summary>
public class level_relic_keeper : MonoBehaviour {

	//F: final relic prefabs, each with pickup_relic. The index matches UI_loadingscreen's RelicDisplays.
	public GameObject[] FinalRelics;

	public static int FinalRelicIndex;
	public static RelicInfo FinalRelicInfo;

	void OnEnable(){
		events.OnPlayerHittingRelic += EventsOnOnPlayerHittingRelic;
	}

	void EventsOnOnPlayerHittingRelic(relic pickedRelic)
	{
		// The value is added before the win screen, which banks the round's gold.
		events.AddPoints(pickedRelic.Value);
		if(pickedRelic.isFinalRelic){
			events.RequestGameStateChange(GameStates.winScreen);
		}
	}

	void OnDisable(){
		events.OnPlayerHittingRelic -= EventsOnOnPlayerHittingRelic;
	}

	/// <summary>
	/// Picks a random final relic, records its index and info for the loading screen, and returns
	/// a new copy of it.
	/// </summary>
	public GameObject GiveFinalRelic(){
		FinalRelicIndex = Random.Range(0,FinalRelics.Length);
		pickup_relic info = FinalRelics[FinalRelicIndex].GetComponent<pickup_relic>();
		FinalRelicInfo = new RelicInfo(info.RelicName, info.RelicDescription);
		return Instantiate(FinalRelics[FinalRelicIndex]);
	}
}

public class RelicInfo
{
	public string Name;
	public string Description;

	public RelicInfo(string name, string description){
		Name = name;
		Description = description;
	}
}
