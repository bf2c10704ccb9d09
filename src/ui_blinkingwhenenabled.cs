/*
 * Blinks a renderer on and off while the object is enabled, starting visible each time it is
 * enabled.
 */
using UnityEngine;

public class ui_blinkingwhenenabled : MonoBehaviour
{
    public float    BlinkRate;
    public Renderer sprite;
    private float   _blinktimer;

    #region Unity Methods
    private void OnEnable() {
        SetSprite(true);
        // The timer holds one interval in seconds. For example, BlinkRate 4 toggles every 0.25 s,
        // so a full on-off cycle takes 0.5 s.
        _blinktimer = 1f / BlinkRate;
    }

    private void Update() {
        if(_blinktimer > 0)
            _blinktimer -= Time.deltaTime;
        else
        {
            _blinktimer = 1f / BlinkRate;
            SwitchSprite();
        }
    }
    #endregion Unity Methods

    #region private methods
    private void SetSprite(bool state)
    {
        sprite.enabled = state;
    }

    private void SwitchSprite()
    {
        SetSprite(!sprite.enabled);
    }
    #endregion private methods
}
