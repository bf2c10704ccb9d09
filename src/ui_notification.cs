/*
 * Shows a text notification. For player-type notifications, it also moves the text from the
 * player's screen position by LerpVector over LerpTime seconds; other types only update the text.
 * Setup runs in Awake and is virtual, so a subclass can change how the text mesh is found.
 */
using System.Collections;
using UnityEngine;

public class ui_notification : MonoBehaviour
{
    public NotificationTypes    NotificationType;
    public Vector3              startingVector;
    public Vector3              LerpVector;
    public float                LerpTime;

    public tk2dTextMesh NotificationMessage;

    #region Unity Methods
    private void Awake()
    {
        Setup();
    }
    #endregion Unity Methods

    #region public methods
    virtual public void Setup()
    {
        NotificationMessage = GetComponent<tk2dTextMesh>();
    }

    virtual public void SetMessage(string msg)
    {
        NotificationMessage.text = msg;
        if(NotificationType == NotificationTypes.player)
        {
            StartCoroutine(MoveNotification(player_controller.PlayerPosition));
        } 
    }
    #endregion public methods

    /// <summary>
    /// The start point is the player's position when the message was set, not the player's live
    /// position. Each frame the point's screen position is recomputed, converted to UI space,
    /// shifted by the linear offset, and given a z of zero.
    /// </summary>
    private IEnumerator MoveNotification(Vector3 starting)
    {
        float rate = 1f / LerpTime;
        float _timer = 0;
        while(_timer < 1)
        {
            // _timer runs from 0 to 1. For example, a LerpTime of 0.5 adds 2 per second, so the
            // move finishes in half a second.
            _timer += Time.deltaTime * rate;
            transform.position = Camera.main.WorldToScreenPoint(starting); ;
            transform.position = UIcam_relativeMeasures.Vector3RelativetoUISpace(transform.position);
            transform.position += Vector3.Lerp(Vector3.zero, LerpVector, _timer);
            transform.position = new Vector3(transform.position.x, transform.position.y, 0);
            yield return null;
        }
    }
}
