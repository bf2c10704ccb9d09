using UnityEngine;

/// <summary>
/// Opening and closing mark a door still moving between open and closed.
/// </summary>
public enum DoorState {open, closed, opening, closing};

public enum ButtonStates
{
    unpressed, pressed, disabled
}

/// <summary>
/// Stored as an int (input_master); with nothing saved the method is 1, halves. Swipe reads the tilt
/// sensor, so it is tilt under another name.
/// </summary>
public enum ControlMethods {tilt, halves, buttons, swipe = tilt}

/// <summary>
/// level_gameplay_gen casts the generator's raw codes to these: 1 normal, 2 hole, 3 deadly, 9 mine.
/// 0 is none of them.
/// </summary>
public enum TileStates
{
    normal = 1, missing, deadly_tile, impassable_wall, deadly_wall, vent_up, vent_up_1, vent_up_1_nooff,
    mine_boom, vent_up_3, vent_up_3_nooff, vent_up_4, vent_right, vent_left, disabled
}

public enum OneShotParticles {BubblesExplosion, GroundLeafExplosion, QuickAirLight, SingleBoom}

public enum OneShotSFX
{
    none, AccentSuccess, CoinPickup, DashBoost, Gravity, LoseJingle, OxygenBoom, OxygenPickup, PlayerImpact,
    PlayerTurnAround, SingleBoom, SpeedUp, WinJingle
}

public enum SourcesOfDeath {Generic, DeadlyTile, KillerWall, LaserTurret}

/// <summary>
/// Cast to and from ints; 1 to 8 pick the coin pools in pickup_points_2.
/// </summary>
public enum PointValues {none, coins, bigcoins, gold, biggold, diamonds, bigdiamonds, platinum, bigplatinum}

/// <summary>
/// Gems roll 1 to 3; each value indexes manager_materials.Colours.
/// </summary>
public enum ScoreColours {none, red, green, blue}

public enum VolumeChanges {music, sfx}

public enum RightORLeft {left, right}

public enum NotificationTypes {player}

public enum WallTypes {killer, break0, unbreakable}
