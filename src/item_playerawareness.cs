/*
 * Sets PlayerInRange each frame during play by testing the player's adjusted position against an
 * AABB_center box built from the four extents and this object's position; outside play the flag
 * keeps its last value.
 */
using UnityEngine;

public class item_playerawareness : MonoBehaviour {
	public  bool PlayerInRange;

	public float RightWidth ;
	public float LeftWifth  ;
	public float UpHeight   ;
	public float Downheight ;

	private AABB_center boxy;

	public bool Debugging;

	private void OnEnable()
	{
		boxy = new AABB_center(RightWidth, LeftWifth, UpHeight, Downheight, transform.position.x, transform.position.y);
	}

	private void Update()
	{
		if(!StateManager.IsPlayingIncludingRandom()) return;
		// Values are refreshed every frame, so a moving object or edited extents take effect at
		// once.
		boxy.UpdateValues(RightWidth, LeftWifth, UpHeight, Downheight, transform.position.x, transform.position.y);
		if (boxy.IsPointContained(player_controller.PlayerPositionAdjusted.x, player_controller.PlayerPositionAdjusted.y, Debugging))
		{
			PlayerInRange = true;
		}
		else
		{
			PlayerInRange =  false;
		}
	}
}
