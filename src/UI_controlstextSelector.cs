/*
 * Shows one of three configured strings in a text mesh according to the control method, and
 * updates it whenever the control-change event fires while the object is enabled.
 */
using UnityEngine;

public class UI_controlstextSelector : MonoBehaviour {
    public  tk2dTextMesh    theMesh;
    public  string          TiltText;
    public  string          HalvesText;
    public  string          ButtonsText;

    #region Unity Methods
    private void OnEnable() {
        events.OnChangingControls += EventsOnOnChangingControls;
    }

    private void Start() {
        // Applies the current method once at startup, because subscribing alone does not set any
        // text until an event arrives.
        EventsOnOnChangingControls(input_master.ControlMethod);
    }

    /// <summary>
    /// A method other than the three listed leaves the previous text in place.
    /// </summary>
    private void EventsOnOnChangingControls(ControlMethods newControl) {
        if(newControl == ControlMethods.tilt) {
            theMesh.text = TiltText;
        }

        if(newControl == ControlMethods.halves) {
            theMesh.text = HalvesText;
        }

        if(newControl == ControlMethods.buttons) {
            theMesh.text = ButtonsText;
        }
    }

    private void OnDisable() {
        events.OnChangingControls -= EventsOnOnChangingControls;
    }
    #endregion Unity Methods
}
