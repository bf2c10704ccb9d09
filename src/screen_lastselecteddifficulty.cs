using System.Collections;
using UnityEngine;

public class screen_lastselecteddifficulty : MonoBehaviour
{
    public float[] LevelValues;

    private tk2dUIScrollableArea area;

    private void OnEnable()
    {
        area = GetComponent<tk2dUIScrollableArea>();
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
    }

    private void EventsOnOnSelectingDifficultyLevel(int selectedLevel)
    {
        PlayerPrefs.SetInt("LastSelectedDifficulty", selectedLevel);
        SetScroller();
    }

    private void OnDisable()
    {
        events.OnSelectingDifficultyLevel -= EventsOnOnSelectingDifficultyLevel;
        events.OnGameStateChanging -= EventsOnOnGameStateChanging;
    }

    private void SetLastLevel()
    {
        if (PlayerPrefs.HasKey("LastSelectedDifficulty"))
        {
            events.SelectDifficultyLevel(PlayerPrefs.GetInt("LastSelectedDifficulty"));
            return;
        }

        PlayerPrefs.SetInt("LastSelectedDifficulty", 1);
        events.SelectDifficultyLevel(PlayerPrefs.GetInt("LastSelectedDifficulty"));
    }

    private void SetScroller()
    {
        // Stored level is 1-based, so 1 maps to LevelValues[0]. A saved value of 0 or one above
        // LevelValues.Length throws IndexOutOfRangeException. A new scroll replaces one still running.
        StopAllCoroutines();
        StartCoroutine(SetScrollerSmoothly(LevelValues[PlayerPrefs.GetInt("LastSelectedDifficulty") - 1], 0.25f));
    }

    private IEnumerator SetScrollerSmoothly(float endPosition, float duration)
    {
        var start = area.Value;
        var timer = 0.0f;
        var rate = 1.0f / duration;
        // Timer runs from 0 to 1 over duration seconds; with 0.25 and 60 fps rate is 4, so about
        // 15 frames. The loop exits before Lerp reaches 1, so the end position is set after it.
        while (timer < 1.0f)
        {
            area.SetScrollPercentWithoutEvent(Mathf.Lerp(start, endPosition, timer));
            timer += Time.deltaTime * rate;
            yield return null;
        }
        area.SetScrollPercentWithoutEvent(endPosition);
    }
}
