/*
 * Opens and closes the options menu. Opening slides ChildButtons in, adds QuitButton during
 * play_game or play_randomgame, and pauses when allowed. Closing reverses this and unpauses when
 * allowed. An option state of none, or any game state change, closes the menu, and on death
 * screens the game is also unpaused and the quit button moved out.
 */
using UnityEngine;

public class button_OptionsButtons : MonoBehaviour {

    public bool CurrentlyOpen;
    public UIAnim_move[] ChildButtons;
    public UIAnim_move QuitButton;
    public button_requestOptionsStateChange butt;
 
	void OnEnable () {



        events.OnGameStateChanging +=  EventsOnOnGameStateChanging;
        events.OnOptionStateChanging += EventsOnOnOptionStateChanging;

	}




    void EventsOnOnOptionStateChanging (OptionStates stateUpdate)
	{
        // Only an open menu is closed here, and CurrentlyOpen stops the buttons being moved out a
        // second time.
        if (stateUpdate==OptionStates.none)
        {
         if (CurrentlyOpen)
            {
                CurrentlyOpen=false;
                CloseButtons();
            }
        }
		
	}


	void EventsOnOnGameStateChanging (GameStates stateUpdate)
	{
if (StateManager.CurrentOptionStates!=OptionStates.none)
{
	events.RequestOptionStateChange(OptionStates.none);
	CloseButtons();
}


		// Reads the state manager's current state, not the stateUpdate argument.
		if ((StateManager.CurrentGameState == GameStates.deathscreen)||(StateManager.CurrentGameState == GameStates.randomgame_deathscreen))
		{
			StateManager.UnPauseGame();
            events.UnPauseGame();
            events.RequestOptionStateChange(OptionStates.none);
            CloseButtons();
            // QuitButton moves out here whatever the play-state test in CloseButtons decided.
            QuitButton.MoveOut();
		}

	}


    void OnDisable()
    {
        events.OnGameStateChanging -= EventsOnOnGameStateChanging;
        events.OnOptionStateChanging -= EventsOnOnOptionStateChanging;
    }

    public void SwitchButtonStates()
    {
        if (CurrentlyOpen)
        {
            events.RequestOptionStateChange(OptionStates.none);
            CloseButtons();
            CurrentlyOpen = false;
            if (StateManager.CanUnpause())
            {
                StateManager.UnPauseGame();
                events.UnPauseGame();
            }
        }
        else
        {

            // Opening is refused while the game is already paused.
            if (StateManager.CurrentlyPaused)
            {
                return;
            }
            OpenButtons();
            CurrentlyOpen = true;
            if (StateManager.CanPause())
            {
                StateManager.PauseGame();
                events.PauseGame();
            }

        }

    }


    void OpenButtons()
    {

        for (int i = 0; i < ChildButtons.Length; i++)
        {

            ChildButtons[i].MoveIn();

        }


        // The quit button joins only in play states, and CloseButtons applies the same test, so it
        // moves out only then too.
        if ((StateManager.CurrentGameState == GameStates.play_game) || (StateManager.CurrentGameState == GameStates.play_randomgame))
        {
            QuitButton.MoveIn();
        }
    }



    void CloseButtons()
    {

        for (int i = 0; i < ChildButtons.Length; i++)
        {

            ChildButtons[i].MoveOut();

        }
        if ((StateManager.CurrentGameState == GameStates.play_game) || (StateManager.CurrentGameState == GameStates.play_randomgame))
        {
            QuitButton.MoveOut();
        }


        // butt is optional, and when set, its RequestingOptionState runs after every close.
        if (butt!=null)
        {
        butt.RequestingOptionState();
        }

    }




}
