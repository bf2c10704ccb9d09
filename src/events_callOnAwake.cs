/*
 * Requests a switch to the configured game state when this object awakes.
 */
using UnityEngine;

public class events_callOnAwake : MonoBehaviour
{
    public GameStates GameState;

    void Awake()
    {
        events.RequestGameStateChange(GameState);
    }
}
