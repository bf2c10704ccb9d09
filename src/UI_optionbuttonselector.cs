/*
 * Switches between an on object and an off object depending on whether the announced option state
 * matches ActiveOptionState. Exactly one of the two is active after each event.
 */
using UnityEngine;

public class UI_optionbuttonselector : MonoBehaviour {
    public  OptionStates    ActiveOptionState;
    public  GameObject      OnState;
    public  GameObject      OffState;

    #region Unity Methods
    private void OnEnable()
    {
        events.OnOptionStateChanging += EventsOnOnOptionStateChanging;
    }

    private void OnDisable()
    {
        events.OnOptionStateChanging -= EventsOnOnOptionStateChanging;
    }

    /// <summary>
    /// There is no initial sync, so both objects keep their scene state until the first event fires
    /// while this component is enabled.
    /// </summary>
    private void EventsOnOnOptionStateChanging(OptionStates stateUpdate)
    {
        if(ActiveOptionState == stateUpdate)
        {
            EnableButton(true);
        } else {
            EnableButton(false);
        }
    }
    #endregion Unity Methods

    #region Private Methods
    private void EnableButton(bool enabling)
    {
        OnState.SetActive(enabling);
        OffState.SetActive(!enabling);
    }
    #endregion Private Methods
}
