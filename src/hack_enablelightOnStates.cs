/*
 * Switches a post-process effect and a render mask on when the game state changes to
 * player-appearing or random-game preparation, and off on win or death screens. It hears these
 * changes only while this component is enabled.
 */
using UnityEngine;
using JALVOTOR.ImageEffects;
using JALVOTOR.Buffers;

public class hack_enablelightOnStates : MonoBehaviour
{
    public PostProcessBase ElementToEnable;
    public Render_Mask ElementToAlsoEnable;

    void OnEnable()
    {
        events.OnGameStateChanging += EventsOnOnGameStateChanging;


    }

    void EventsOnOnGameStateChanging(GameStates stateUpdate)
    {
        if (stateUpdate == GameStates.playerappearing || stateUpdate == GameStates.prepare_randomgame)
        {
            ElementToEnable.enabled = true;
            ElementToAlsoEnable.enabled = true;
        }
        if (stateUpdate == GameStates.winScreen || stateUpdate == GameStates.deathscreen || stateUpdate == GameStates.randomgame_deathscreen)
        {
            ElementToEnable.enabled = false;
            ElementToAlsoEnable.enabled = false;
        }
    }

    /// <summary>
    /// Unsubscribing here matches the OnEnable subscription, so a disabled object stops toggling
    /// the effects.
    /// </summary>
    void OnDisable()
    {
        events.OnGameStateChanging -= EventsOnOnGameStateChanging;
    }
}
