/*
 * A dash button that shows its state with two child objects. Pressed shows EnabledButton,
 * unpressed shows DisabledButton and disabled hides both, and each press raises the dash request.
 */
using UnityEngine;

public class UIButton_gfx_dash : UIButton_basic
{

    public GameObject EnabledButton;
    public GameObject DisabledButton;


    public override void EnableButton()
    {
        base.EnableButton();
        DisabledButton.SetActive(false);
        EnabledButton.SetActive(true);


    }

    public override void DisableButton()
    {
        base.DisableButton();
        DisabledButton.SetActive(true);
        EnabledButton.SetActive(false);
    }


    public override void HideButton()
    {
        base.HideButton();
        DisabledButton.SetActive(false);
        EnabledButton.SetActive(false);
    }


    public override void CallButtonAction()
    {


        events.PlayerRequestedDash();
    }



}
