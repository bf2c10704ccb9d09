/*
 * Each frame during play, casts rays up to 100 units left and right from the player's adjusted
 * position. It publishes the x position of any object hit as static MaxX and MinX, or ±100 when
 * nothing is hit, and copies both into the public max and min. Start sets the static Radius and
 * Speed from the inspector values scaled by the magnet upgrade multiplier.
 */
using UnityEngine;

public class player_magnet : MonoBehaviour {

    public float MagnetRadius = 1.0f;
    public float PullSpeed = 0.5f;

    public static float Radius;
    public static float Speed;
    public static float MaxX;
    public static float MinX;

    private int _lastFloor;
    // Use this for initialization
	void Start ()
    {
        Radius = MagnetRadius * profile_manager.PlayerProfile.Stats.RequestMultiplier(UpgradeProperties.magnet_range_multiplier);
        Speed = PullSpeed * profile_manager.PlayerProfile.Stats.RequestMultiplier(UpgradeProperties.magnet_range_multiplier);
        // Wide defaults apply until the first playing frame's raycasts replace them.
        MinX = -100.0f;
        MaxX = 100.0f;
	}

    // Update is called once per frame
    void Update()
    {
        if (!StateManager.IsPlayingIncludingRandom())
        {
            return;
        }

        FindWalls();
        max = MaxX;
        min = MinX;
    }

    private void FindWalls()
    {
        
        Vector3 playerpos = player_controller.PlayerPositionAdjusted;
        MaxX = ReturnWallDistance(playerpos, Vector3.right, 100f);
        MinX = ReturnWallDistance(playerpos, -Vector3.right, -100f);
    }

    /// <summary>
    /// A positive distance is used as the fallback to the right and a negative one to the left,
    /// while the ray length uses its absolute value. On a hit, the hit object's transform x is
    /// returned, not the hit point.
    /// </summary>
    private float ReturnWallDistance(Vector3 start, Vector3 direction, float distance)
    {
        RaycastHit hit;
        if (Physics.Raycast(start, direction, out hit, Mathf.Abs(distance)))
        {
            Debug.DrawLine(start, hit.point);
            return hit.transform.position.x;
        }

        return distance;
    }
    public float max;
    public float min;
}
