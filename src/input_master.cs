/*
 * Reads player input every frame and turns it into a horizontal direction of -1, 0 or 1, plus
 * dash, pause and ad requests sent through the events class. The control method is loaded from
 * PlayerPrefs in Awake and replaced and saved whenever an OnChangingControls event arrives. A
 * change to play_game resets the direction to 0. In swipe mode the device tilt picks the
 * direction; in halves mode a touch on the right half dashes and a touch on the left half starts
 * or flips the direction. With PCBuild set, keyboard and mouse do the same jobs, and the stored
 * direction is then copied into the static HorizontalInput for other components.
 */
using UnityEngine;

public class input_master : MonoBehaviour {

	public static float AccelerationThreshold;
	public static float HorizontalInput;
	public static ControlMethods ControlMethod;

	private string MethodNameSave = "ControlMethod";

	public float horry;

	private float _spamDelay;

	public bool PCBuild;

	public void SetHorry(float value)
	{
		horry =  value;
	}	

	private void Awake()
	{
		// When nothing has been saved yet, 1 is used, and the stored int is cast straight to the
		// enum.
		ControlMethod = (ControlMethods) PlayerPrefs.GetInt(MethodNameSave, 1);
	}

	private void OnEnable()
	{
		events.OnGameStateChanging += EventsOnOnGameStateChanging;
		events.OnChangingControls += EventsOnOnChangingControls;
	}

	private void EventsOnOnChangingControls (ControlMethods newControl)
	{
		ControlMethod = newControl;
		PlayerPrefs.SetInt(MethodNameSave, (int) newControl);
	}

	private void EventsOnOnGameStateChanging (GameStates stateUpdate)
	{
		if (stateUpdate == GameStates.play_game)
		{
			SetHorry(0);
		}
	}

	private void OnDisable()
	{
		events.OnGameStateChanging -= EventsOnOnGameStateChanging;
		events.OnChangingControls -= EventsOnOnChangingControls;
	}

	private void Update()
	{
		float newValue = 0;
		if (ControlMethod == ControlMethods.swipe)
		{
			// With AccelerationThreshold 0.2, a tilt of 0.5 gives 1 and -0.5 gives -1, while
			// anything from -0.2 to 0.2 leaves 0 and stops the player.
			if(Input.acceleration.x > AccelerationThreshold)
			{
				newValue = 1;
			}
			if(Input.acceleration.x < -AccelerationThreshold)
			{
				newValue = -1;
			}
			// The direction event fires only when the value changes, not every frame the tilt is
			// held.
			if (horry != newValue)
			{
				SetHorry(newValue);
				events.PlayerChangedDirection(horry);
			}
		}
		if (ControlMethod == ControlMethods.halves)
		{
			foreach(Touch touch in Input.touches)
			{
				if(touch.phase == TouchPhase.Began)
				{
					// Screen.width / 2 is integer division, so on a 1081-pixel-wide screen x must
					// exceed 540.
					if (touch.position.x > Screen.width / 2)
					{
						events.PlayerRequestedDash();
					}
					else
					{
						// After the play_game reset horry is 0, so the first left tap moves right
						// (1), and each later tap flips the sign.
						if (horry == 0)
						{
							SetHorry(1);
						}
						else
						{
							SetHorry(-horry);
						}
						events.PlayerChangedDirection(horry);
					}
				}
			}
			htcdebugcode.DebugLineGalratra = "Player touches count is "+ Input.touchCount + " and Horry is set to " + horry;
		}


		if (PCBuild)
		{
			if (Input.GetKeyDown(KeyCode.P))
			{
				// These early returns also skip the HorizontalInput copy at the end of Update for
				// this frame.
				if (StateManager.CurrentGameState != GameStates.play_game) return;

				if(StateManager.CurrentlyPaused)
				{
					if(!StateManager.CanUnpause()) return;
					StateManager.UnPauseGame();
					events.UnPauseGame();
				}
				else
				{
					if(!StateManager.CanPause()) return;
					StateManager.PauseGame();
					events.PauseGame();
				}
				return;
			}
			else
			{
				if (ControlMethod != ControlMethods.halves)
				{
					// When the axis reads 0, newValue keeps what the tilt check set, or 0 outside
					// swipe mode, so a held key overrides tilt only while it is down.
					if(Input.GetAxisRaw("Horizontal") != 0)
					{
						newValue = Input.GetAxisRaw("Horizontal");
					}
					if (horry != newValue)
					{
						SetHorry(newValue);
						events.PlayerChangedDirection(horry);
					}
					if (Input.GetKeyDown(KeyCode.Space))
					{
						events.PlayerRequestedDash();
					}
					
					if (Input.GetKeyDown(KeyCode.Keypad0))
					{
						events.RequestAdPlay();
					}
					
					if (Input.GetKeyDown(KeyCode.P))
					{
						if (StateManager.CurrentlyPaused)
						{
							StateManager.UnPauseGame();
						}
						else
						{
							StateManager.PauseGame();
						}
						Debug.Log("Game paused: " + StateManager.CurrentlyPaused);
					}
				}
				else if (Input.GetMouseButtonDown(0) && ControlMethod == ControlMethods.halves)
				{
					Vector3 mousePosition = Input.mousePosition;
					if (mousePosition.x > Screen.width / 2)
					{
						events.PlayerRequestedDash();
					}
					else
					{
						if (horry == 0)
						{
							SetHorry(1);
						}
						else
						{
							SetHorry(-horry);
						}
						events.PlayerChangedDirection(horry);
					}
				}
			}
		}
		// Other scripts read this static rather than horry.
		HorizontalInput = horry;
	}

	public void PlayerTappedDesignedStartButton()
	{
		events.RequestGameStateChange(GameStates.prepare_designedgame);
	}
}
