/*
 * A direction button that shows its state with two child objects: pressed shows EnabledButton,
 * unpressed shows DisabledButton, disabled shows neither. Each press sends theDirection through
 * events.PlayerChangedDirection.
 */
using UnityEngine;

public class UIButton_gfx_direction : UIButton_basic {


public float theDirection;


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
       

        events.PlayerChangedDirection(theDirection);
    }

}
