/*
 * Each frame, while the current option state equals EnabledOptionState, shows the off sprite when
 * the bar is exactly zero and the on sprite otherwise.
 */
using UnityEngine;

public class UI_options_soundicons : MonoBehaviour {
    public  tk2dUIProgressBar   TheBar;
    public  GameObject          OnSprite;
    public  GameObject          OffSprite;
    public  OptionStates        EnabledOptionState;

    #region Unity Methods
    private void Update()
    {
        if(EnabledOptionState == StateManager.CurrentOptionStates)
        {
            if(TheBar.Value == 0f)
            {
                // SetActive is called only when the wrong sprite is showing, so nothing changes on
                // frames where the display is already correct.
                if(OnSprite.activeSelf)
                {
                    OnSprite.SetActive(false);
                    OffSprite.SetActive(true);
                }
            }
            else
            {
                if(OffSprite.activeSelf)
                {
                    OffSprite.SetActive(false);
                    OnSprite.SetActive(true);
                }
            }
        }
    }

    #endregion Unity Methods
}
