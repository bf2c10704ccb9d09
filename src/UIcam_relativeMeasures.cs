/*
 * Stores in static fields the ratio between the tk2d camera's native resolution and the real
 * screen size, and uses that ratio to convert screen-pixel positions into UI coordinates.
 */
using UnityEngine;

public class UIcam_relativeMeasures : MonoBehaviour {

    public tk2dCamera   cam;
    public static float   XFactor;
    public static float   YFactor;
    #region Unity Methods
    private void Start()
    {
        XFactor = (float)cam.nativeResolutionWidth / (float)Screen.width;
        YFactor = (float)cam.nativeResolutionHeight / (float)Screen.height;
    }
    #endregion Unity Methods

    #region public methods
    /// <summary>
    /// Only x and y are scaled; z passes through unchanged. Both factors are zero until Start has
    /// run.
    /// </summary>
    public static Vector3 Vector3RelativetoUISpace(Vector3 original)
    {
        original.x = original.x * XFactor;
        original.y = original.y * YFactor;
        return original;
    }
    #endregion public methods
}
