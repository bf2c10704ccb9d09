/*
 * Runs a loading screen that reveals the final relic when the game state changes to ResetState and
 * hides the reveal for any other state. Revealing shows the relic's name, description and matching
 * display, plus the play button and PSA object. The relic data is read from level_relic_keeper at
 * the moment of the reveal. Text is blanked on enable and on prepare_game, so old relic info does
 * not show before the next reveal.
 */
using UnityEngine;

public class UI_loadingscreen : MonoBehaviour {

    public  GameObject  RelicBackground;
    public  GameObject[]RelicDisplays;
    public  tk2dTextMesh        RelicName;
    public  tk2dTextMesh        RelicDescription;
    public  GameObject          PlayButton;
    public  GameObject          PSA;
    public  GameStates  ResetState;

    #region Unity Methods
    private void OnEnable()
    {
        RelicName.text = string.Empty;
        RelicDescription.text = string.Empty;
        events.OnGameStateChanging += EventsOnOnGameStateChanging;
    }

    private void EventsOnOnGameStateChanging(GameStates stateUpdate)
    {
        if(stateUpdate == GameStates.prepare_game)
        {
            RelicName.text = string.Empty;
            RelicDescription.text = string.Empty;
        }
        // This check runs after the prepare_game clearing, so if ResetState is prepare_game the
        // text is blanked and then refilled at once.
        if(ResetState == stateUpdate) {
            EnableItems();
        } else	{
            DisableItems();
        }
    }

    private void OnDisable() {
        events.OnGameStateChanging -= EventsOnOnGameStateChanging;
    }
    #endregion Unity Methods

    #region public methods
    public void EnableItems()
    {
        RelicName.text = level_relic_keeper.FinalRelicInfo.Name;
        RelicDescription.text = level_relic_keeper.FinalRelicInfo.Description;
        EnableRelics(level_relic_keeper.FinalRelicIndex);
        PlayButton.SetActive(true);
        PSA.SetActive(true);
    }

    /// <summary>
    /// Leaves RelicDisplays as they are; EnableRelics resets every one of them on the next reveal.
    /// </summary>
    public void DisableItems()
    {
        RelicBackground.SetActive(false);
        PlayButton.SetActive(false);
        PSA.SetActive(false);
    }

    /// <summary>
    /// Turns on the background and activates only the display at index. For example, index 2 with
    /// four displays activates element 2 and deactivates 0, 1 and 3. An index outside the array
    /// activates none.
    /// </summary>
    public void EnableRelics(int index)
    {
        RelicBackground.SetActive(true);
        for(int i = 0; i < RelicDisplays.Length; i++)
        {
            bool set = false;
            if(i == index)
            {
                set = true;
            }
            RelicDisplays[i].SetActive(set);
        }
    }
    #endregion public methods
}
