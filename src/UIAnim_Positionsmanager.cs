/*
 * Maps a UIAnimMovePositions value to a pixel offset that parks UI off screen. The four straight
 * directions use twice the screen size, so on a 1080-wide screen right gives (2160, 0, 0).
 * Bottomleft goes one width left and one height down, and any other value gives zero.
 */
using UnityEngine;

public class UIAnim_Positionsmanager : MonoBehaviour {



    public static Vector3 GiveMovePositionOffset(UIAnimMovePositions pos)
    {
        switch(pos)
        {
            case UIAnimMovePositions.right:
                return new Vector3(Screen.width * 2,0,0);

            case UIAnimMovePositions.left:
                return new Vector3(-Screen.width * 2, 0, 0);

            case UIAnimMovePositions.up:
                return new Vector3(0, Screen.height * 2, 0);

            case UIAnimMovePositions.down:
                return new Vector3(0, -Screen.height * 2, 0);

            case UIAnimMovePositions.bottomleft:
                return new Vector3(-Screen.width, -Screen.height, 0);

            default:
                return Vector3.zero;
        }
    }


}
