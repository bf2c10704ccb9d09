using UnityEngine;

public class pickup_bob : MonoBehaviour
{
	
	// Update is called once per frame

    private Vector3 startPosition;
    private int _floor;
	void Start(){
		startPosition = transform.position;
		_floor = MasterUtilities.PositionToFloor(startPosition);

	}
	/// <summary>
	/// Bobs only from the player's floor up to five floors above. Outside that window the pickup
	/// keeps its last height, and the shared MasterBob keeps all bobbing pickups in step.
	/// </summary>
	void Update ()
	{
        //the range of this conditinal will decide when it can start and stop bobbing
        if (_floor < player_controller.CurrentPlayerFloor)
        {
			return;
		}
        //the range of this conditinal will decide when it can start and stop bobbing
		if (_floor > player_controller.CurrentPlayerFloor+5)
		{
			return;
		}

		Vector3 pos = transform.position;
		pos.y = startPosition.y+ level_pickup_masterbob.MasterBob;
		transform.position = pos;
	}
}
