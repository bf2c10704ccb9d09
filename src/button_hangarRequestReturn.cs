/*
 * Remembers the most recent game state other than the hangar. On return, it goes back to the real
 * shop if that was the last state, and otherwise to the welcome screen.
 */
using UnityEngine;

public class button_hangarRequestReturn : MonoBehaviour
{
	public GameStates LastStateUpdate;
	
	private void OnEnable()
	{
		events.OnGameStateChanging += EventsOnOnGameStateChanging;
	}
	
	private void EventsOnOnGameStateChanging(GameStates stateUpdate)
	{
		// Skipping hangar_only keeps the state from before the hangar opened.
		if (stateUpdate != GameStates.hangar_only)
		{
			LastStateUpdate = stateUpdate;
		}
	}
	
	private void OnDisable()
	{
		events.OnGameStateChanging -= EventsOnOnGameStateChanging;
	}
	
	public void ReturnToPreviousState()
	{
		if (LastStateUpdate == GameStates.shop_real)
		{
			events.RequestGameStateChange(GameStates.shop_real);
		}
		else
		{
			events.RequestGameStateChange(GameStates.welcome_screen);		
		}
	}
}
