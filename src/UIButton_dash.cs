/*
 * A UIButton_basic whose press raises the player's dash request through events.
 */
using UnityEngine;

public class UIButton_dash : UIButton_basic {



    public override void CallButtonAction()
    {


        events.PlayerRequestedDash();
    }
}
