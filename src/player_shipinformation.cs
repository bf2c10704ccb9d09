/*
 * Holds a ship's display name and description as inspector data.
 */
using UnityEngine;

public class player_shipinformation : MonoBehaviour {

    public string ShipName;
    public string ShipDescription;
	
}
