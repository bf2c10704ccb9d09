/*
 * Tweens this object's local x to the x of the chosen preset over TransitionDuration; the presets'
 * y and z are ignored.
 */
using UnityEngine;

public class ui_difficultyselectionscreen_backelement : MonoBehaviour
{
    public Vector3[] positions;
    public float    TransitionDuration = 0.25f;
    #region public methods
    public void GoToPosition(int pos)
    {
        LeanTween.moveLocalX(this.gameObject,positions[pos].x,TransitionDuration);
    }
    #endregion public methods
}
