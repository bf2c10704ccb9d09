using UnityEngine;

/// <summary>
/// Opening and closing mark a door still moving between open and closed.
/// </summary>
public enum DoorState {open, closed, opening, closing};

public enum ButtonStates
{
    unpressed, pressed, disabled
}

public enum ControlMethods {tilt, buttons, halves}
