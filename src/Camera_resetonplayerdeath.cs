/*
 * Moves the camera back to a fixed position each time the game state changes to the welcome
 * screen, and listens only while enabled.
 */
using UnityEngine;

public class Camera_resetonplayerdeath : MonoBehaviour {

	void OnEnable() {
		events.OnGameStateChanging += EventsOnOnGameStateChanging;
	}

	void EventsOnOnGameStateChanging (GameStates stateUpdate)
	{
		if (stateUpdate == GameStates.welcome_screen) {
			transform.position = new Vector3(0F, 0F, -21F);
		}
	}
	
	void OnDisable() {
		events.OnGameStateChanging -= EventsOnOnGameStateChanging;
	}	
	
}
