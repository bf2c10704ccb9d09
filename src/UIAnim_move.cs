/*
 * Slides a UI element between an off-screen start, its rest position and an off-screen end with
 * LeanTween. Awake records the rest localPosition, adds the offsets from UIAnim_Positionsmanager
 * using the screen size at that moment, then parks the element at the start. MoveIn snaps back to
 * the start before each tween, so it can replay after MoveOut.
 */
using UnityEngine;

public class UIAnim_move : MonoBehaviour {


	public float MoveTime;
	private Vector3 _inPos;
	private Vector3 _moveToPos;
    private Vector3 _moveFromPos;

    public UIAnimMovePositions MoveFrom;
    public float MoveFromDelay;
    public UIAnimMovePositions MoveTo;
    public float MoveToDelay;
    public bool SideBarFixFuckYou;
    public LeanTweenType TweenTypeFrom = LeanTweenType.easeOutCubic;
    public LeanTweenType TweenTypeTo = LeanTweenType.easeInCubic;

    void Awake()
	{
		_inPos=transform.localPosition;
        _moveFromPos = _inPos + UIAnim_Positionsmanager.GiveMovePositionOffset(MoveFrom);
        _moveToPos = _inPos + UIAnim_Positionsmanager.GiveMovePositionOffset(MoveTo);
		transform.localPosition=_moveFromPos;

	}


	public void MoveIn()
	{

        if (SideBarFixFuckYou)
        {
           
            // When this flag is set, the rest position is overwritten with the fixed point (0,
            // -568), and that stays for every later MoveIn on this instance.
            _inPos.x = 0;
            _inPos.y = -568;
            transform.localPosition = _moveFromPos;
            LeanTween.moveLocal(gameObject, _inPos, MoveTime).setEase(TweenTypeFrom).setDelay(MoveFromDelay);
        }
        else
        {
            transform.localPosition = _moveFromPos;
            LeanTween.moveLocal(gameObject, _inPos, MoveTime).setEase(TweenTypeFrom).setDelay(MoveFromDelay);
        }

	}



	/// <summary>
	/// There is no snap here, so the tween starts from wherever the element is and begins after
	/// MoveToDelay seconds.
	/// </summary>
	public void MoveOut()
	{		LeanTween.moveLocal(gameObject,_moveToPos,MoveTime).setEase(TweenTypeTo).setDelay(MoveToDelay);
    }








}
