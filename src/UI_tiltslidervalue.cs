/*
 * Links a tilt-sensitivity scrollbar to a PlayerPrefs key and to
 * input_master.AccelerationThreshold. The bar's value is loaded on enable and when the option
 * state becomes OptionStateToSet, and saved when the state becomes anything else. It is converted
 * to a threshold on every scroll.
 */
using UnityEngine;

public class UI_tiltslidervalue : MonoBehaviour
{
    public  tk2dUIScrollbar theBar;
    public  string          VariableName;
    public  OptionStates    OptionStateToSet;
    public  float           StartValue = 0.5f;
    public  float           MinThreshold = 0.05f;
    public  float           MaxThreshold = 0.5f;


    #region Unity Methods
    private void OnEnable()
    {
        theBar.Value = PlayerPrefs.GetFloat(VariableName, StartValue);
        input_master.AccelerationThreshold = ClampValue(theBar.Value);
        events.OnOptionStateChanging += EventsOnOnOptionStateChanging;
        theBar.OnScroll += TheBarOnOnScroll;
    }

    private void TheBarOnOnScroll(tk2dUIScrollbar tk2dUiScrollbar)
    {
        input_master.AccelerationThreshold = ClampValue(theBar.Value);
    }

    /// <summary>
    /// Moves the bar without firing OnScroll and then updates the threshold directly, so the
    /// threshold changes exactly once.
    /// </summary>
    public void SetVolume(float percentage)
    {
        theBar.SetScrollPercentWithoutEvent(percentage);
        TheBarOnOnScroll(theBar);
    }

    private void EventsOnOnOptionStateChanging(OptionStates stateUpdate)
    {
        if(stateUpdate == OptionStateToSet)
        {
            theBar.Value = PlayerPrefs.GetFloat(VariableName, StartValue);
            input_master.AccelerationThreshold = ClampValue(theBar.Value);
        } else {
            PlayerPrefs.SetFloat(VariableName, theBar.Value);
        }
    }

    private void OnDisable()
    {
        events.OnOptionStateChanging -= EventsOnOnOptionStateChanging;
        theBar.OnScroll -= TheBarOnOnScroll;
    }
    #endregion Unity Methods

    #region Non-Unity Methods
    /// <summary>
    /// Inverts and scales the bar value, so a fuller bar gives a lower threshold. With the
    /// defaults, 0 gives 0.5, 0.5 gives 0.25, and 1 gives 0, which is clamped up to 0.05.
    /// </summary>
    private float ClampValue(float value)
    {
        return Mathf.Clamp(MaxThreshold - (value * MaxThreshold), MinThreshold, MaxThreshold);
    }
    #endregion Non-Unity Methods
}
