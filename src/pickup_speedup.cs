/*
 * Speed-up pickup whose graphics come from the TurboPickups pool. At each playerappearing it takes
 * a pooled object and centres it on itself. Collecting it raises the speed-up event, plays its
 * sound, and PickupDestruction stores the object back and clears the reference.
 */
using UnityEngine;
using System.Xml.Serialization;
public class pickup_speedup : pickup_base {


    void OnEnable()
    {
        // Paired with the removal in OnDisable, so only enabled pickups react to state changes.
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
		
		events.PlayerHitSpeedUp();
        events.RequestOneShotSFX(OneShotSFX.SpeedUp, transform.position);
        PickupDestruction();
	}



    public override void EnableGraphics()
    {
        // A held object goes back to the pool before a fresh one is taken, so a second
        // playerappearing neither shows two nor drains the pool.
        if (PickupGraphics != null)
        {
            level_pickups_keeper.TurboPickups.StoreObject(PickupGraphics);
        }
        PickupGraphics = level_pickups_keeper.TurboPickups.GiveObject();
        if (PickupGraphics != null)
        {
            // Parenting makes the graphics follow the item when it moves.
            PickupGraphics.transform.parent = transform;
            PickupGraphics.transform.localPosition = Vector3.zero;
        }

    }
    public override void DisableGraphics()
    {
        level_pickups_keeper.TurboPickups.StoreObject(PickupGraphics);
        // Clearing the reference keeps the next EnableGraphics from storing the same object a
        // second time.
        PickupGraphics = null;

    }


}
