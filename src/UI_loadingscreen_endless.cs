/*
 * Shows the play button only while the state from the most recent state-change event equals
 * EnableState. Until the first event after enabling, the button keeps whatever active state it
 * already had.
 */
using UnityEngine;

public class UI_loadingscreen_endless : MonoBehaviour
{
    public  GameObject  PlayButton;
    public  GameStates  EnableState;

    #region Unity Methods
    private void OnEnable()
    {
        events.OnGameStateChanging += EventsOnOnGameStateChanging;
    }

    private void EventsOnOnGameStateChanging(GameStates stateUpdate)
    {
        if(stateUpdate == EnableState) {
            PlayButton.SetActive(true);
        } else	{
            PlayButton.SetActive(false);
        }
    }

    private void OnDisable() {
        events.OnGameStateChanging -= EventsOnOnGameStateChanging;
    }
    #endregion Unity Methods
}
