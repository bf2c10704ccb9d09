using UnityEngine;

public class instantiate_player : MonoBehaviour {


	public GameObject PlayerPrefab;

	private void OnEnable()
	{
		events.OnGameStateChanging += EventsOnOnGameStateChanging;
		// If this is enabled while the state is already ready_to_instantiate, the player spawns at
		// once as well.
		if(StateManager.CurrentGameState == GameStates.ready_to_instantiate)
		{
			EventsOnOnGameStateChanging(GameStates.ready_to_instantiate);
		}
	}

	private void EventsOnOnGameStateChanging(GameStates stateUpdate)
	{
		if (stateUpdate == GameStates.ready_to_instantiate)
		{
			Instantiate(PlayerPrefab, transform.position, Quaternion.identity);
			events.RequestGameStateChange(GameStates.playerappearing);
		}
	}

	private void OnDisable()
	{
		events.OnGameStateChanging -= EventsOnOnGameStateChanging;
	}
}
