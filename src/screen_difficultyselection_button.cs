/*
 * Forwards a button press to the linked difficulty selector, stepping right or left according to
 * the Direction set in the inspector.
 */
using UnityEngine;

public class screen_difficultyselection_button : MonoBehaviour
{
    public screen_difficultyselection diff;
    public RightORLeft Direction;

    public void RequestButtonDirection()
    {
        if (Direction == RightORLeft.right)
        {
            diff.MoveRight();
        }
        if (Direction == RightORLeft.left)
        {
            diff.MoveLeft();
        }
    }
}
