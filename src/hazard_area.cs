/*
 * During play, calls ReduceOxygen with OxygenDrain every frame while the player's adjusted
 * position lies inside a box.
 */
using UnityEngine;

public class hazard_area : MonoBehaviour {
    public Vector3 BoundsSize;
    AABB boundy;
    public float OxygenDrain = 2f;
    void Awake()
    {
        // The box is built once here, so moving the object later does not move it.
        boundy = new AABB(transform.position.x, transform.position.y, BoundsSize.x, BoundsSize.y);
    }


    bool IsPlayerInBounds()
    {
        return boundy.IsPointContained(player_controller.PlayerPositionAdjusted.x, player_controller.PlayerPositionAdjusted.y);
    }

    // Update is called once per frame
    void Update()
    {
        if (StateManager.IsPlaying())
        {
            if (IsPlayerInBounds())
            {
                player_oxygen.Oxy.ReduceOxygen(OxygenDrain);
            }

        }
    }

}
