using UnityEngine;

/// <summary>
/// Marks a wall for the player's wall rays. A breakable wall has a level of its own, and a dash
/// smashes walls up to its power: the base dash (power 1) breaks level-1 walls, Dash Power I
/// level-2 walls.
/// </summary>
public class wall_base : MonoBehaviour {
	public WallTypes WallType;
	public int WallLevel = 1;

	public bool CanSmashWall(int dashPower){
		return dashPower >= WallLevel;
	}
}
