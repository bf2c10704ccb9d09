using UnityEngine;

public class UIAnim_enums  {

}

/// <summary>
/// Off-screen offsets for UIAnim_move (UIAnim_Positionsmanager).
/// </summary>
public enum UIAnimMovePositions {right, left, up, down, bottomleft}
