using UnityEngine;

public class button_requestOptionsStateChange : MonoBehaviour
{
	public OptionStates RequestedState;

	/// <summary>
	/// Requests this button's option screen. StateManager toggles, so pressing it while that screen
	/// is open closes it.
	/// </summary>
	public void RequestingOptionState()
	{
		events.RequestOptionStateChange(RequestedState);
	}
}
