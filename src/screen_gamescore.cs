/*
 * Keeps the on-screen gold counter and the static CurrentScore in step with game states. Preparing
 * a run zeroes the score, points events add to it with a top notification, and menu and shop
 * states show the profile's saved gold instead. On the three end screens the score is added to
 * both current and lifetime gold. After the endless death screen it also goes to the best_pit
 * leaderboard when a connected player exists. During an endless run, Update passes the player's
 * floor to a GoldFloorCounter for floor bonuses.
 */
using UnityEngine;

public class screen_gamescore : MonoBehaviour
{
    public tk2dTextMesh ScoreDisplay;
    public static int CurrentScore;
    GoldFloorCounter county;

    #region Unity Callbacks
    private void OnEnable()
    {
        events.OnGameStateChanging += EventsOnOnGameStateChanging;
        events.OnAddingPoints += EventsOnOnAddingPoints;
        events.OnRefreshingCurrentGold += EventsOnOnRefreshingCurrentGold;
    }

    private void EventsOnOnRefreshingCurrentGold(){ SetToCurrentGold(); }
    
    private void EventsOnOnAddingPoints(int amount)
    {
        AddToCurrentScore(amount);
        events.RequestTopNotification("+" + amount + " GOLD");
    }

    private void EventsOnOnGameStateChanging(GameStates stateUpdate)
    {
        if (stateUpdate == GameStates.prepare_game || stateUpdate == GameStates.prepare_randomgame)
        {
            ResetCurrentScore();
        }

        if (stateUpdate == GameStates.welcome_screen || stateUpdate == GameStates.shop_display || stateUpdate == GameStates.shop_real || stateUpdate == GameStates.hangar_only)
        {
            SetToCurrentGold();
        }

        if (stateUpdate == GameStates.deathscreen || stateUpdate == GameStates.winScreen || stateUpdate == GameStates.randomgame_deathscreen)
        {
            // CurrentScore still holds the run's gold here, because only a prepare state or a menu
            // state overwrites it. Adding it to the profile has to happen before a menu state
            // replaces it with the balance.
            profile_manager.PlayerProfile.Metrics.AddCurrentGold(CurrentScore);
            profile_manager.PlayerProfile.Metrics.AddLifetimeGold(CurrentScore);
        }

        if (stateUpdate == GameStates.randomgame_deathscreen)
        {
            if (SA_Singleton<UM_GameServiceManager>.instance.Player != null)
            {
                if (SA_Singleton<UM_GameServiceManager>.Instance.ConnectionSate == UM_ConnectionState.CONNECTED) {
                    string leaderboardID = "best_pit";
               

                    if (UM_GameServiceManager.Instance != null)
                    {
                        UM_GameServiceManager.Instance.SubmitScore(leaderboardID, screen_gamescore.CurrentScore);
                    }
                }
            }
        }

        if (stateUpdate == GameStates.play_randomgame)
        {
            // A new counter each endless run, so its floor threshold starts again from 5.
            county = new GoldFloorCounter(5f, 5);
        }
    }


    private void OnDisable()
    {
        events.OnGameStateChanging -= EventsOnOnGameStateChanging;
        events.OnAddingPoints -= EventsOnOnAddingPoints;
        events.OnRefreshingCurrentGold -= EventsOnOnRefreshingCurrentGold;
    }
    #endregion

    #region Private Methods
    private void ResetCurrentScore() { SetCurrentScore(0); }
    private void AddToCurrentScore(int increase) { SetCurrentScore(CurrentScore + increase); }
    /// <summary>
    /// Setting the score always redraws the text, so every path that changes the score updates the
    /// display.
    /// </summary>
    private void SetCurrentScore(int value)
    {
        CurrentScore = value;
        DisplayCurrentScore();
    }

    private void DisplayCurrentScore()
    {
        ScoreDisplay.text = CurrentScore.ToString();
    }

    private void SetToCurrentGold() { SetCurrentScore(profile_manager.PlayerProfile.Metrics.CurrentGold); }
    #endregion

    private void Update()
    {
        // county exists only after a play_randomgame transition, and it is read only while that
        // state is current.
        if (StateManager.CurrentGameState == GameStates.play_randomgame)
            county.CheckFloor(player_controller.CurrentPlayerFloor);
    }
}
/// <summary>
/// Tracks a rising floor threshold and awards a bonus each time the player reaches it. The
/// threshold starts at the interval and grows by the interval after each award.
/// </summary>
public class GoldFloorCounter
{
    float OriginalInterval;
    float FloorIntervals;
    int Reward;
    public GoldFloorCounter(float intervals, int money)
    {
        FloorIntervals = intervals;
        OriginalInterval = intervals;
        Reward = money;
    }

    public void CheckFloor(float playerfloor)
    {
        // With an interval of 5: floors 5 to 9.99 give 1, award the bonus and move the threshold
        // to 10. Floors 10 to 19.99 then give 1, and the next award moves it to 15. Floors below
        // the threshold give 0 and award nothing.
        if(Mathf.FloorToInt(playerfloor / FloorIntervals) == 1)
        {
             events.RequestTopNotification("Floor bonus!");
             events.AddPoints(5);
             FloorIntervals += OriginalInterval;
        }
    }
    
}
