/*
 * Keeps a horizontal difficulty scroller in step with the level saved under the PlayerPrefs key
 * LastSelectedDifficulty, which runs from 1 to LevelValues.Length. Entering either shop state
 * restores the saved level (storing 1 first if none exists), passes it to
 * events.SelectDifficultyLevel, and slides the scroller. Selections arriving through
 * OnSelectingDifficultyLevel are saved and slide the area to LevelValues[level − 1] over 0.25 s.
 * MoveLeft and MoveRight step the saved level within its bounds, and the arrows hide at either
 * end.
 */
using UnityEngine;
using System.Collections;

public class screen_difficultyselection : MonoBehaviour
{

    public Transform area;

    /// <summary>
    /// Target x positions for area, one per level. Level n uses index n − 1, so a saved level
    /// outside 1..Length makes the lookup throw.
    /// </summary>
    public float[] LevelValues; // easy to hard
    public GameObject RightArrow;
    public GameObject LeftArrow;
    #region UNITY CALLBACKS
    private void OnEnable()
    {
        events.OnSelectingDifficultyLevel += EventsOnOnSelectingDifficultyLevel;
        events.OnGameStateChanging += EventsOnOnGameStateChanging;
    }

    private void EventsOnOnGameStateChanging(GameStates stateUpdate)
    {
        if (stateUpdate == GameStates.shop_display)
        {
            SetLastLevel();
            SetScroller();
        }

        if (stateUpdate == GameStates.shop_real)
        {
            SetLastLevel();
            SetScroller();
        }
    }

    private void EventsOnOnSelectingDifficultyLevel(int selectedLevel) { DifficultySelected(selectedLevel);  }

    private void OnDisable()
    {
        events.OnSelectingDifficultyLevel -= EventsOnOnSelectingDifficultyLevel;
        events.OnGameStateChanging -= EventsOnOnGameStateChanging;
    }
    #endregion

    #region PUBLIC METHODS
    public void DifficultySelected(int selectedLevel)
    {
        
        PlayerPrefs.SetInt("LastSelectedDifficulty", selectedLevel);
        
        SetScroller();
    }
    #endregion

    #region PRIVATE METHODS
    private void SetLastLevel()
    {
        if (PlayerPrefs.HasKey("LastSelectedDifficulty"))
        {
            events.SelectDifficultyLevel(PlayerPrefs.GetInt("LastSelectedDifficulty"));
        }
        else
        {
            PlayerPrefs.SetInt("LastSelectedDifficulty", 1);
            events.SelectDifficultyLevel(PlayerPrefs.GetInt("LastSelectedDifficulty"));
        }
    }

    private void SetScroller()
    {
        // Level 1 reads LevelValues[0], and level 3 reads LevelValues[2].
        StartCoroutine(SetScrollerSmoothly(LevelValues[PlayerPrefs.GetInt("LastSelectedDifficulty") - 1], 0.25f));
        CheckArrows();
    }

    private IEnumerator SetScrollerSmoothly(float endX, float duration)
    {
        Vector3 start = area.localPosition;
        Vector3 endPosition = start;
        endPosition.x = endX;
        float timer = 0f;
        float rate = 1f / duration;

        // timer runs from 0 to 1 over duration seconds; for 0.25 s the rate is 4 per second. The
        // assignment after the loop snaps to the exact end position, because the last lerp uses a
        // timer below 1.
        while (timer < 1)
        {
            area.localPosition = Vector3.Lerp(start, endPosition, timer);

            timer += Time.deltaTime * rate;
            yield return null;
        }
        area.localPosition = endPosition;
    }

    private void CheckArrows()
    {
        int i = PlayerPrefs.GetInt("LastSelectedDifficulty") - 1;

        // Level 1 hides the left arrow, and the last level hides the right one.
        LeftArrow.SetActive(i == 0 ? false : true);
        RightArrow.SetActive(i == LevelValues.Length - 1 ? false : true);
    }

    public void MoveRight()
    {
        int i = PlayerPrefs.GetInt("LastSelectedDifficulty");
        // Levels start at 1, so i equal to LevelValues.Length is already the highest level. With
        // three values, a saved 3 returns here.
        if (i == LevelValues.Length)
        {
            return;
        }

        PlayerPrefs.SetInt("LastSelectedDifficulty", i + 1);
        Debug.Log("right press with current " + i + " setting value to " + (i + 1));
        events.SelectDifficultyLevel(i + 1);
    }

    public void MoveLeft()
    {
        int i = PlayerPrefs.GetInt("LastSelectedDifficulty");
        // 1 is the lowest level, so nothing below it is ever stored.
        if (i == 1)
        {
            return;
        }
        Debug.Log("left press with current " + i + " setting value to " + (i - 1));
        PlayerPrefs.SetInt("LastSelectedDifficulty", i - 1);
        events.SelectDifficultyLevel(i - 1);
       
    }
    #endregion
}
