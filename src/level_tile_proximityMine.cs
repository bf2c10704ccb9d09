using UnityEngine;
using System.Collections;

/// <summary>
/// The mine level_mine_keeper hands to a mine_boom tile. When the player comes onto its floor
/// within Reach it goes off after ExplosionDelay, and with RemovesTheFloor its tile (Dada) becomes
/// a hole.
/// </summary>
public class level_tile_proximityMine : MonoBehaviour {
	public platform_configuration Dada;
	public float ExplosionDelay = 2f;
	public bool RemovesTheFloor = true;
	//F: horizontal distance at which the player sets it off
	public float Reach = 2f;

	private int _floor;
	private bool _triggered;

	/// <summary>
	/// Called once the mine sits on its tile: takes the tile's floor and re-arms it.
	/// </summary>
	public void SetFloor(){
		_floor = MasterUtilities.PositionToFloor(transform.position);
		_triggered = false;
	}

	void Update(){
		if (!StateManager.IsPlaying() || _triggered)
		{
			return;
		}
		if (player_controller.CurrentPlayerFloor == _floor && Mathf.Abs(player_controller.PlayerPosition.x - transform.position.x) < Reach)
		{
			_triggered = true;
			StartCoroutine(GoOff());
		}
	}

	IEnumerator GoOff(){
		yield return new WaitForSeconds(ExplosionDelay);
		events.RequestOneShotParticle(OneShotParticles.SingleBoom, transform.position);
		// The tile's new state hands this mine back to the keeper.
		if (RemovesTheFloor)
		{
			Dada.SetState(TileStates.missing);
		}
	}
}
