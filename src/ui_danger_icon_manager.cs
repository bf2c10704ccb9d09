/*
 * Places two danger markers in UI space. Trigger calls made during Update set a flag and store the
 * latest world position. LateUpdate then shows or hides each marker and moves a shown marker to
 * that position converted to clamped UI coordinates. It then clears both flags, so a marker stays
 * visible only while it is triggered every frame.
 */
using UnityEngine;

public class ui_danger_icon_manager : MonoBehaviour
{
    public  tk2dCamera          cam;
    public  GameObject          IconPrefab;
    public  static ui_danger_icon_manager   instance;

    private GameObject          _leftMarker;
    private GameObject          _rightMarker;
    private bool                _left;
    private bool                _right;
    private Vector3             _leftLast;
    private Vector3             _rightLast;

    #region Unity Methods
    private void Awake()
    {
        instance = this;
        _leftMarker = Instantiate(IconPrefab);
        _rightMarker = Instantiate(IconPrefab);
    }

    private void Start()
    {
        SwitchLeft(false);
        SwitchRight(false);
    }

    /// <summary>
    /// The flags are read before they are cleared, so a trigger counts only if it came earlier in
    /// the same frame; Unity runs LateUpdate after every Update.
    /// </summary>
    private void LateUpdate()
    {
        _leftMarker.SetActive(_left);
        _rightMarker.SetActive(_right);
        if(_left)
        {
            _leftMarker.transform.position = ScreenToUICam(_leftLast, cam);
        }
        if(_right)
        {
            _rightMarker.transform.position = ScreenToUICam(_rightLast, cam);
        }
        SwitchRight(false);
        SwitchLeft(false);
    }
    #endregion Unity Methods

    #region non-unity methods
    /// <summary>
    /// Converts the world point to viewport coordinates (0 to 1) through the main camera, scales
    /// them by the UI camera's extents and clamps them, so a point past the screen edge sticks to
    /// that edge. For example, viewport x 1.3 with width 960 gives 1248, which is clamped to 960.
    /// </summary>
    private Vector3 ScreenToUICam(Vector3 pos, tk2dCamera uicam)
    {
        Vector3 retVector = Camera.main.WorldToViewportPoint(pos);
        retVector.x = Mathf.Clamp(retVector.x * uicam.ScreenExtents.width, 0f, uicam.ScreenExtents.width);
        retVector.y = Mathf.Clamp(retVector.y * uicam.ScreenExtents.height, 0f, uicam.ScreenExtents.height);
        retVector.z = -1f;
        return retVector;
    }
    #endregion non-unity methods

    #region public methods
    /// <summary>
    /// True only between a trigger call and the next LateUpdate.
    /// </summary>
    public bool IsATriggerMarked()
    {
        return _left || _right;
    }

    /// <summary>
    /// Stores into the right marker's slot; TriggerRightMarker likewise fills the left marker's
    /// slot.
    /// </summary>
    public void TriggerLeftMarker(Vector3 pos)
    {
        _rightLast = new Vector3(pos.x, pos.y, pos.z);
        SwitchRight(true);
    }

    public void TriggerRightMarker(Vector3 pos)
    {
        _leftLast = new Vector3(pos.x, pos.y, pos.z);
        SwitchLeft(true);
    }

    private void SwitchRight(bool value)
    {
        _right = value;
    }
    
    private void SwitchLeft(bool value)
    {
        _left = value;
    }
    #endregion public methods
}
