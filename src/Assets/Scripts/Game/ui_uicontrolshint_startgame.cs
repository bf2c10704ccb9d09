/*
 * While the state is playerappearing, a primary mouse click or any touch that begins this frame
 * requests moveCameraToPlayer. The touch loop sends at most one request per frame.
 */
using UnityEngine;

namespace Assets.Scripts.Game
{
	public class ui_uicontrolshint_startgame : MonoBehaviour
	{
		void Update ()
		{
			if (StateManager.CurrentGameState == GameStates.playerappearing)
			{
				if (Input.GetMouseButtonDown (0))
				{
					events.RequestGameStateChange (GameStates.moveCameraToPlayer);
				}

				foreach (Touch touch in Input.touches)
				{
					if (touch.phase == TouchPhase.Began)
					{
						events.RequestGameStateChange (GameStates.moveCameraToPlayer);
						break;
					}
				}
			}
		}
	}
}
