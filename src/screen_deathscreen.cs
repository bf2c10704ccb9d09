/*
 * Fills the level death screen when the game enters deathscreen. It clears the five text fields,
 * then writes the round's gold, roll time, distances and dash count from screen_gamescore and
 * player_controller statics. If the game service reports a connected player, the score goes to the
 * leaderboard chosen by the difficulty saved in PlayerPrefs. A coroutine waits 0.1 s, refreshes
 * the gold display, and slides the shop button in when at least one unbought upgrade is
 * affordable.
 */
using UnityEngine;
using System.Collections;
using Assets.Scripts.Game;

public class screen_deathscreen : MonoBehaviour
{
    public tk2dTextMesh RoundGold;
    public tk2dTextMesh RescueTime;
    public tk2dTextMesh MetresRolled;
    public tk2dTextMesh MetresFallen;
    public tk2dTextMesh TimesDashed;

    public UIAnim_move ToShopButton;

    #region Unity Callbacks

    void OnEnable()
    {
        events.OnGameStateChanging += EventsOnOnGameStateChanging;
    }
    #endregion

    private void EventsOnOnGameStateChanging(GameStates stateUpdate)
    {
        if (stateUpdate == GameStates.deathscreen)
        {
            EmptyFields();
            PopulateScreen();
        }
    }

    void OnDisable()
    {
        events.OnGameStateChanging -= EventsOnOnGameStateChanging;
    }
    #region Private Methods
    void EmptyFields()
    {
        RoundGold.text = string.Empty;
        RescueTime.text = string.Empty;
        MetresRolled.text = string.Empty;
        MetresFallen.text = string.Empty;
        TimesDashed.text = string.Empty;
    }

    void PopulateScreen()
    {
        Debug.Log("STARTING THE FINAL PANEL THING");
        StartCoroutine(CheckForShopButton());
        events.RequestOneShotSFX(OneShotSFX.LoseJingle, Vector3.zero);
 
        RoundGold.text = screen_gamescore.CurrentScore.ToString();
        
        if (SA_Singleton<UM_GameServiceManager>.Instance.ConnectionSate == UM_ConnectionState.CONNECTED && SA_Singleton<UM_GameServiceManager>.instance.Player != null)
        {
            string leaderboardID = "best_easy";
            // Difficulty 2 and 3 select the medium and hard boards. A value of 1, any other value,
            // or a missing key (GetInt returns 0) stays on best_easy.
            var difficulty = PlayerPrefs.GetInt("LastSelectedDifficulty");
            switch (difficulty)
            {
                case 2:
                    leaderboardID = "best_medium";
                    break;
                case 3:
                    leaderboardID = "best_hard";
                    break;
            }

            if (UM_GameServiceManager.Instance != null)
            {
                UM_GameServiceManager.Instance.SubmitScore(leaderboardID, screen_gamescore.CurrentScore);
            }
        }
        // Under the "#.##" format a value of 0 prints as empty text, and 3.14159 prints as 3.14;
        // the fallen distance shows 0 as 0.
        RescueTime.text = player_controller.RollDuration.ToString("#.##") + "s";
        MetresFallen.text = player_controller.PlayerCumulativeMovement.y.ToString("0.##");
        MetresRolled.text = player_controller.PlayerCumulativeMovement.x.ToString("#.##");
        TimesDashed.text = player_controller.NumberOfDashes.ToString();
    }

    private IEnumerator CheckForShopButton()
    {
        // By the time the wait ends, every handler of the same state change has finished,
        // including screen_gamescore adding the round's gold to the profile, so the balance below
        // includes it.
        yield return new WaitForSeconds(0.1f);
        Debug.Log("THIS IS THE FINAL THING, checking with player gold: " + profile_manager.PlayerProfile.Metrics.CurrentGold);
        events.RefreshCurrentGold();
        if (CheckIfCanAfford())
        {
            ToShopButton.GetComponent<UIAnim_OnState_CheckMoney>()._inPlace = true;
            ToShopButton.GetComponent<UIAnim_OnState_CheckMoney>().MoveInPosition();
        }
    }
    #endregion

    #region Private Methods
    private IEnumerator WaitAndSwapState(float time, GameStates state)
    {
        yield return new WaitForSeconds(time);
        events.RequestGameStateChange(state);
    }
    #endregion

    #region Private Methods
    /// <summary>
    /// Needs the catalogue filled by profile_manager.Awake. _can only ever turns true, so false
    /// means every upgrade is bought or each unbought one costs more than the balance.
    /// </summary>
    bool CheckIfCanAfford()
    {
        bool _can = false;
        foreach (Upgrade item in profile_manager.AvailableUpgrades)
        {
            if (profile_manager.PlayerProfile.Stats.HasPurchasedUpgrade((Upgrades)item.ID))
                continue;

            // Gold equal to a price is enough, as when buying.
            if (profile_manager.PlayerProfile.Metrics.CurrentGold >= item.GoldCost)
            {
                _can = true;
            }
        }

        return _can;
    }
    #endregion
}
