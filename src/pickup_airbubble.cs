/*
 * An air-bubble pickup that takes graphics from level_pickups_keeper's AirBubbles pool on every
 * playerappearing state change. When PickupAction runs, it raises the air-bubble event and an
 * oxygen pickup sound at its position before PickupDestruction.
 */
using UnityEngine;

public class pickup_airbubble : pickup_base {


    /// <summary>
    /// Like pickup_speedup, the graphics come from level_pickups_keeper's AirBubbles pool when the
    /// player appears.
    /// </summary>
    void OnEnable()
    {
        events.OnGameStateChanging += Events_OnGameStateChanging;
    }

    void Events_OnGameStateChanging(GameStates stateUpdate)
    {
        if (stateUpdate == GameStates.playerappearing)
        {
            EnableGraphics();
        }
    }

    void OnDisable()
    {
        events.OnGameStateChanging -= Events_OnGameStateChanging;
    }


    public override void PickupAction(){
		
		// player_oxygen adds the oxygen (+5 by default).
		events.PlayerHitAirbubble();
        events.RequestOneShotSFX(OneShotSFX.OxygenPickup, transform.position);
        PickupDestruction();
	}


    public override void EnableGraphics()
    {
        // Graphics still held from an earlier appearance go back to the pool first, so a repeated
        // playerappearing event does not take a second copy while the first stays out of the pool.
        if (PickupGraphics != null)
        {
            level_pickups_keeper.AirBubbles.StoreObject(PickupGraphics);
        }
        PickupGraphics = level_pickups_keeper.AirBubbles.GiveObject();
        // Parenting at local zero makes the graphics follow the pickup, and StoreObject unparents
        // them again.
        PickupGraphics.transform.parent = transform;
        PickupGraphics.transform.localPosition = Vector3.zero;
    }

    public override void DisableGraphics()
    {
        level_pickups_keeper.AirBubbles.StoreObject(PickupGraphics);
        PickupGraphics = null;
    }


}
