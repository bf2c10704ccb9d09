/*
 * Every frame forces the scrollable area to the percentage in value without raising its scroll
 * event, so any user scrolling is overridden.
 */
using UnityEngine;

public class UI_testscrollableareapercentage : MonoBehaviour
{
    public  tk2dUIScrollableArea        area;
    public  float                       value;

    #region Unity Methods
    private void Update()
    {
        area.SetScrollPercentWithoutEvent(value);
    }
    #endregion Unity Methods
}
