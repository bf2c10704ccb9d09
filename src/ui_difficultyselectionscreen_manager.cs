/*
 * On each difficulty-selection event, moves every listed back element to the preset matching the
 * chosen level.
 */
using UnityEngine;

public class ui_difficultyselectionscreen_manager : MonoBehaviour
{
    public ui_difficultyselectionscreen_backelement[] elements;
    #region Unity Methods
    private void OnEnable()
    {
        events.OnSelectingDifficultyLevel += EventsOnOnSelectingDifficultyLevel;
    }

    private void EventsOnOnSelectingDifficultyLevel(int selectedLevel)
    {
        foreach(var item in elements)
        {
            // Levels are treated as 1-based: level 1 uses positions[0], level 2 uses positions[1].
            item.GoToPosition(selectedLevel - 1);
        }
    }

    private void OnDisable()
    {
        events.OnSelectingDifficultyLevel -= EventsOnOnSelectingDifficultyLevel;
    }
    #endregion Unity Methods
}
