/*
 * Runs the same flow as the level death screen, but on randomgame_deathscreen. It clears and fills
 * the five fields, then after 0.1 s refreshes the gold display and shows the shop button when an
 * unbought upgrade is affordable. This class submits no leaderboard score, and it shows the fallen
 * distance as a whole number.
 */
using UnityEngine;
using System.Collections;
using Assets.Scripts.Game;

public class screen_deathscreen_endless : MonoBehaviour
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
        if (stateUpdate == GameStates.randomgame_deathscreen)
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
        StartCoroutine(CheckForShopButton());
        events.RequestOneShotSFX(OneShotSFX.LoseJingle, Vector3.zero);

        RoundGold.text = screen_gamescore.CurrentScore.ToString();
        // The "#.##" format drops trailing zeros and prints 0 as nothing: 12.5 shows as "12.5s"
        // and 0 as "s".
        RescueTime.text = player_controller.RollDuration.ToString("#.##") + "s";
        // Fallen distance is divided by 1.5 and floored, so a y of 31 shows as 20, and below 1.5 as 0.
        MetresFallen.text = Mathf.FloorToInt((player_controller.PlayerCumulativeMovement.y / 1.5f)).ToString();
        MetresRolled.text = player_controller.PlayerCumulativeMovement.x.ToString("#.##");
        TimesDashed.text = player_controller.NumberOfDashes.ToString();
    }

    private IEnumerator CheckForShopButton()
    {
        // The wait lets screen_gamescore's handler for the same state add the run's gold before
        // affordability is checked.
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
    bool CheckIfCanAfford()
    {
        bool _can = false;
        foreach (Upgrade item in profile_manager.AvailableUpgrades)
        {
            // item.ID can be cast back to Upgrades because each ID equals its catalogue index.
            if (profile_manager.PlayerProfile.Stats.HasPurchasedUpgrade((Upgrades)item.ID))
                continue;

            // Gold equal to a price is enough, as when buying; upgrades already bought are skipped.
            if (profile_manager.PlayerProfile.Metrics.CurrentGold >= item.GoldCost)
            {
                _can = true;
            }
        }

        return _can;
    }
    #endregion
}
