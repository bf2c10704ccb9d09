/*
 * Scales an oxygen meter's background width and bar scale with an upgrade value. It also offsets
 * the background from its Awake position by half the added width.
 */
using UnityEngine;

public class UI_oxygenresizer : MonoBehaviour {

    public float StartBackWidth = 217f;
    public float EndBackWidth = 420f;
    public float StartBarWidth = 2f;
    public float EndBarWidth = 6.4f;
    public tk2dSlicedSprite TheBackground;
    public tk2dClippedSprite TheBar;
    private Vector3 BackgroundPosition;

    #region Unity Methods
    private void Awake() {
        BackgroundPosition = TheBackground.transform.localPosition;
    }
    #endregion Unity Methods

    #region public methods
    public void SetWidths(float CurrentUpgradeValue)
    {
        // Both sizes are proportional to the upgrade value divided by 3.45 and are clamped to
        // their start and end range. For example, 1.725 gives 420*1.725/3.45 = 210, which is
        // clamped up to 217; 3.45 or more gives the full 420.
        float finalBack = Mathf.Clamp((EndBackWidth * CurrentUpgradeValue) / 3.45f, StartBackWidth, EndBackWidth);
        float finalbar = Mathf.Clamp((EndBarWidth * CurrentUpgradeValue) / 3.45f, StartBarWidth, EndBarWidth);
        // The offset is measured from the position stored in Awake, so repeated calls do not add
        // up. At the minimum width of 217 the offset is zero.
        TheBackground.transform.localPosition = BackgroundPosition + new Vector3((finalBack - StartBackWidth) * 0.5f, 0f, 0f);
        TheBackground.dimensions = new Vector2(finalBack, TheBackground.dimensions.y);
        TheBar.scale = new Vector3(finalbar, TheBar.scale.y, TheBar.scale.z);
    }
    #endregion public methods
}
