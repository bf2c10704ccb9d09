/*
 * Keeps the current game state, option-screen state, pause flag and ad flag in static fields that
 * any code can query, and turns requests raised on the events class into state changes. Start
 * begins analytics tracking and enters the initialize state. OnEnable subscribes the request
 * handlers and OnDisable removes them. Each game-state change broadcasts the new state and then
 * resets the option state to none, which can also unpause play.
 */
using UnityEngine;

public class StateManager : MonoBehaviour
{
    /// <summary>
    /// These statics are shared by every instance, so they hold the real state.
    /// </summary>
    public static bool ShowingAds = false;
    public static GameStates CurrentGameState;
    public static OptionStates CurrentOptionStates;
    public static bool CurrentlyPaused = false;
    /// <summary>
    /// Copies of the static states, kept only so they show in the inspector.
    /// </summary>
    public GameStates Gamestate;
    public OptionStates OptionState;

    void Start()
    {
        GoogleAnalytics.StartTracking();
        SetGameState(GameStates.initialize);
    }

    void OnEnable()
    {
        events.OnRequestingGameStateChange += this.EventsOnOnRequestingGameStateChange;
        events.OnRequestingOptionStateChange += this.EventsOnOnRequestingOptionStateChange;
        events.OnCompletingAdPlay += this.EventsOnOnCompletingAdPlay;
    }



    /// <summary>
    /// Clears the ad flag only if StartedAd set it, so a stray completion event changes nothing.
    /// </summary>
    void EventsOnOnCompletingAdPlay()
    {
        if (ShowingAds)
        {
            EndedAd();
        }
    }

    void EventsOnOnRequestingOptionStateChange(OptionStates stateRequest)
    {
        SetOptionsState(stateRequest);
    }

    void EventsOnOnRequestingGameStateChange(GameStates stateRequest)
    {
        SetGameState(stateRequest);
    }

    public void SetGameState(GameStates request)
    {
        // A repeated request for the current state is ignored and raises no event.
        if (CurrentGameState != request)
        {
            Debug.Log("changing game state to: " + request + " at " + Time.time);
            CurrentGameState = request;
            Gamestate = CurrentGameState; // not necesary, but it is useful for seeing what is going on int the instpector and debugging
            events.GameStateChange(CurrentGameState);
            // Resetting to none broadcasts an option change even when no screen was open, because
            // the equal-request branch below fires.
            SetOptionsState(OptionStates.none);
        }
    }

    public void SetOptionsState(OptionStates request)
    {
        // Closing an open screen while paused, with none or by requesting it again, resumes play,
        // and the unpause broadcast goes out before the option change event.
        if (CurrentOptionStates != OptionStates.none && (request == OptionStates.none || request == CurrentOptionStates)) // closing an option from within that option
        {
            if (CurrentlyPaused) // was paused
            {
                UnPauseGame();
                events.UnPauseGame();
            }
        }
        if (CurrentOptionStates != request) // is changing states
        {
            CurrentOptionStates = request;
            OptionState = request; // is not necessary, but is for visually inspecting in the editor
            events.OptionStateChange(CurrentOptionStates);
        }
        else if (CurrentOptionStates == request) // turning off current state (defaulting to OptionStates.none)
        {
            CurrentOptionStates = OptionStates.none;
            OptionState = OptionStates.none;
            events.OptionStateChange(CurrentOptionStates);
        }
    }

    void OnDisable()
    {
        events.OnRequestingGameStateChange -= this.EventsOnOnRequestingGameStateChange;
        events.OnRequestingOptionStateChange -= this.EventsOnOnRequestingOptionStateChange;
        events.OnCompletingAdPlay -= this.EventsOnOnCompletingAdPlay;
    }

    public static bool IsPlaying()
    {
        // Random games are excluded here, unlike IsPlayingIncludingRandom.
        if (CurrentGameState == GameStates.play_game && CurrentlyPaused == false)
        {
            return true;
        }
        return false;
    }

    public static bool IsPlayingIncludingRandom()
    {
        if ((CurrentGameState == GameStates.play_game || CurrentGameState == GameStates.play_randomgame) && CurrentlyPaused == false)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Pausing is allowed only in the two play states and only when not already paused.
    /// </summary>
    public static bool CanPause()
    {
        if (CurrentGameState == GameStates.play_game || CurrentGameState == GameStates.play_randomgame)
        {
            if (CurrentlyPaused == false)
            {
                return true;
            }
        }
        return false;
    }

    public static bool CanUnpause()
    {
        if (CurrentGameState == GameStates.play_game || CurrentGameState == GameStates.play_randomgame)
        {
            if (CurrentlyPaused)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Only sets the flag and raises no event, so callers must broadcast the pause themselves.
    /// </summary>
    public static void PauseGame()
    {
        CurrentlyPaused = true;
    }

    public static void UnPauseGame()
    {
        CurrentlyPaused = false;
    }

    /// <summary>
    /// Paired with EndedAd, which the ad completion handler calls.
    /// </summary>
    public static void StartedAd()
    {
        ShowingAds = true;
    }

    public static void EndedAd()
    {
        ShowingAds = false;
    }


}
