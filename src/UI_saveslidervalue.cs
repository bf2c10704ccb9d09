/*
 * Binds a volume scrollbar to a PlayerPrefs key and to either the music or SFX volume in
 * SoundManager. On enable, and when the option state changes to OptionStateToSet, the saved value
 * (or StartValue) is loaded into the bar and applied. A change to any other option state writes
 * the bar's current value back. Scrolling changes the volume at once but does not save it.
 */
using UnityEngine;

public class UI_saveslidervalue : MonoBehaviour
{
    public  tk2dUIScrollbar theBar;
    public  string          VariableName;
    public  OptionStates    OptionStateToSet;
    public  float           StartValue = 1f;
    /// <summary>
    /// Selects which SoundManager volume the bar drives; any other value means the bar only loads
    /// and saves.
    /// </summary>
    public  VolumeChanges   VolumeChange;

    #region Unity Methods
    private void OnEnable()
    {
        theBar.Value = PlayerPrefs.GetFloat(VariableName, StartValue);
        if(VolumeChange == VolumeChanges.music)
        {
            SoundManager.SetVolumeMusic(theBar.Value);
        }

        if(VolumeChange == VolumeChanges.sfx)
        {
            SoundManager.SetVolumeSFX(theBar.Value);
        }
        events.OnOptionStateChanging += EventsOnOnOptionStateChanging;
        theBar.OnScroll += TheBarOnOnScroll;
    }

    private void TheBarOnOnScroll(tk2dUIScrollbar tk2dUiScrollbar)
    {
        if(VolumeChange == VolumeChanges.music)
        {
            SoundManager.SetVolumeMusic(tk2dUiScrollbar.Value);
        }
        
        if(VolumeChange == VolumeChanges.sfx)
        {
            SoundManager.SetVolumeSFX(tk2dUiScrollbar.Value);
        }
    }

    /// <summary>
    /// Moves the bar without firing its OnScroll event and then applies the volume directly, so the
    /// volume is set exactly once.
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
            if(VolumeChange == VolumeChanges.music)
            {
                SoundManager.SetVolumeMusic(theBar.Value);
            }

            if(VolumeChange == VolumeChanges.sfx)
            {
                SoundManager.SetVolumeSFX(theBar.Value);
            }
        } else {
            // Every non-matching option state saves, including states unrelated to this slider, so
            // leaving the slider's page stores its value.
            PlayerPrefs.SetFloat(VariableName, theBar.Value);
        }
    }

    private void OnDisable()
    {
        events.OnOptionStateChanging -= EventsOnOnOptionStateChanging;
        theBar.OnScroll -= TheBarOnOnScroll;
    }
    #endregion Unity Methods
}
