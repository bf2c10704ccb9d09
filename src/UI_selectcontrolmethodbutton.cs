/*
 * Drives a control-method button. It shows OnState when ActiveMethod is the current control method
 * and OffState otherwise. Pressing it asks for a switch to ActiveMethod through
 * events.ChangeControls. Start syncs the visuals from input_master once; later changes come
 * through the OnChangingControls event while the button is enabled.
 */
using UnityEngine;

public class UI_selectcontrolmethodbutton : MonoBehaviour
{
    public  ControlMethods  ActiveMethod;
    public  GameObject      OnState;
    public  GameObject      OffState;

    #region Unity Methods
    private void OnEnable()
    {
        events.OnChangingControls += EventsOnOnChangingControls;
    }

    private void Start()
    {
        if(input_master.ControlMethod == ActiveMethod)
        {
            OnState.SetActive(true);
            OffState.SetActive(false);
        } else {
            OnState.SetActive(false);
            OffState.SetActive(true);
        }
    }

    /// <summary>
    /// The ChangeControls call from any button reaches this handler, so after a change only buttons
    /// whose ActiveMethod equals the new method show OnState.
    /// </summary>
    private void EventsOnOnChangingControls(ControlMethods newControl)
    {
        if(ActiveMethod == newControl)
        {
            OnState.SetActive(true);
            OffState.SetActive(false);
        } else {
            OnState.SetActive(false);
            OffState.SetActive(true);
        }
    }

    private void OnDisable()
    {
        events.OnChangingControls -= EventsOnOnChangingControls;
    }
    #endregion Unity Methods

    /// <summary>
    /// Called by the button press: switches the controls to this button's method.
    /// </summary>
    public void PerformButtonAction()
    {
        events.ChangeControls(ActiveMethod);
    }
}
