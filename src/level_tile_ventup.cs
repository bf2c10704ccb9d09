using UnityEngine;

/// <summary>
/// A tile's up-vent. While it blows, a player coming over it gets an updraft of JumpHeight. With an
/// OffDuration above 0 it blows for OnDuration and rests for OffDuration in turn.
/// </summary>
public class level_tile_ventup : MonoBehaviour {
	public float JumpHeight = 2;
	public float OnDuration = 2f;
	public float OffDuration = 2f;
	//F: the area above the vent that catches the player
	public float AreaWidth = 1f;
	public float AreaHeight = 1f;

	private float _timer;
	private bool _playerOver;

	void OnEnable(){
		_timer = 0;
		_playerOver = false;
	}

	void Update(){
		if (!StateManager.IsPlayingIncludingRandom())
		{
			return;
		}
		_timer += Time.deltaTime;
		bool blowing = OffDuration <= 0 || (_timer % (OnDuration + OffDuration)) < OnDuration;

		// The box sits on the vent and reaches AreaHeight above it.
		AABB_center area = new AABB_center(transform.position.x, transform.position.y + AreaHeight*0.5f, AreaWidth, AreaHeight);
		bool over = area.IsPointContained(player_controller.PlayerPositionAdjusted.x, player_controller.PlayerPositionAdjusted.y);
		// Raised once per entry, or when the vent starts blowing under a player already over it.
		if (over && blowing && !_playerOver)
		{
			events.PlayerEnteredUpdraft(JumpHeight);
		}
		_playerOver = over && blowing;
	}
}
