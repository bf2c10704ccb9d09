using UnityEngine;

/// <summary>
/// A tile's side vent. A player entering its area gets PlayerSpeedChange (its sign is the vent's
/// direction); leaving it, or the vent switching off, sets it back to 0.
/// </summary>
public class level_tile_ventleft : MonoBehaviour {
	public float PlayerSpeedChange = -1;
	public float AreaWidth = 1f;
	public float AreaHeight = 1f;

	private bool _playerInside;

	void Update(){
		if (!StateManager.IsPlayingIncludingRandom())
		{
			return;
		}
		AABB_center area = new AABB_center(transform.position.x, transform.position.y, AreaWidth, AreaHeight);
		bool inside = area.IsPointContained(player_controller.PlayerPositionAdjusted.x, player_controller.PlayerPositionAdjusted.y);
		if (inside != _playerInside)
		{
			events.EnteredHorizontalVent(inside ? PlayerSpeedChange : 0);
			_playerInside = inside;
		}
	}

	void OnDisable(){
		if (_playerInside)
		{
			events.EnteredHorizontalVent(0);
			_playerInside = false;
		}
	}
}
