/*
 * When the player is appearing, this shows a controls hint that matches the current control
 * method. Under button controls it skips straight to moving the camera instead. The first mouse
 * press or touch in that state hides the hint and asks for the camera move.
 */
using UnityEngine;
using System.Collections;

public class hint_controlsreminder : MonoBehaviour {
	
	public string 					TiltString;
	public string					HalvesString;
	public string					ButtonsString;
	
	public float					NotificationDelay = 3f;
	
	public UIAnim_move				HalvesReminder;
	public UIAnim_move				TiltReminder;
	
	UIAnim_move						shownReminder;
	
	void OnEnable() {
		events.OnGameStateChanging += EventsOnOnGameStateChanging;
	}

	void EventsOnOnGameStateChanging (GameStates stateUpdate)
	{
		if (stateUpdate == GameStates.playerappearing) {
			if (input_master.ControlMethod == ControlMethods.buttons) {
				events.RequestGameStateChange(GameStates.moveCameraToPlayer);
			}
			else {

				// The halves hint is the default for any control method that is neither buttons
				// nor tilt.
				UIAnim_move move_hint = HalvesReminder;

				if (input_master.ControlMethod == ControlMethods.tilt) {
					move_hint = TiltReminder;
				}
				move_hint.MoveIn();
				shownReminder = move_hint;
			}
		}
	}

	
	IEnumerator DelayedNotificationReturn(UIAnim_move reminder){
		yield return new WaitForSeconds(NotificationDelay);
		reminder.MoveOut();
	}

	
	void OnDisable() {
		events.OnGameStateChanging -= EventsOnOnGameStateChanging;
	}
	
	void Update(){
		// shownReminder is set only by the state handler, so this input path depends on that
		// handler having shown a hint.
		if (StateManager.CurrentGameState == GameStates.playerappearing) {
			if (Input.GetMouseButtonDown(0)){
				shownReminder.MoveOut();
				events.RequestGameStateChange(GameStates.moveCameraToPlayer);
				// A tap's touch also makes this mouse press, so the touches are not read again.
				return;
			}

			foreach (Touch screenpoke in Input.touches) 
			{
				if (screenpoke.phase == TouchPhase.Began){
					shownReminder.MoveOut();
					events.RequestGameStateChange(GameStates.moveCameraToPlayer);

					// One touch that has just begun is enough, and the break stops a second state
					// request in the same frame.
					break;
				}
			}
		}
	}

}
