/*
 * Turns taps into dash requests: during play, a tap whose y is above 50 raises
 * events.PlayerRequestedDash, and lower taps are ignored.
 */
using UnityEngine;

public class screen_checkOptionsButtonTap : MonoBehaviour
{

    #region Private Fields
    private BoxCollider _boxy;
    #endregion

    #region Unity Callbacks

    private void OnEnable()
    {
        events.OnPlayerTapping += EventsOnOnPlayerTapping;
       
    }

    private void EventsOnOnPlayerTapping(Vector3 pos)
    {
        if (!StateManager.IsPlaying())
            return;

        if (pos.y > 50)
        {
            events.PlayerRequestedDash();
        } 

    }

    private void Start()
    {
        _boxy = GetComponent<BoxCollider>();
    }

    private void OnDisable()
    {
        events.OnPlayerTapping -= EventsOnOnPlayerTapping;
    }

    #endregion
}
