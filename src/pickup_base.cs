/*
 * Base behaviour for collectible items. On enable it records its position and floor, decides
 * whether the magnet pull applies, and builds a collision box centred on itself. Something outside
 * this class must call UpdateMe each frame. During play, if the player's adjusted position is
 * inside the box while the graphics are active, it runs the overridable PickupAction, and every
 * subclass here ends that with PickupDestruction. With the magnet active, the item slides sideways
 * toward the player and the box is moved with it.
 */
using UnityEngine;

public class pickup_base : MonoBehaviour
{
    //Collision distance - defines collision box
    public float CollisionDistance;
    public GameObject PickupGraphics;

    public bool isHarmful;

    public int PlacedOnFloor;
    /// <summary>
    /// Follows the transform after each magnet step and each MovePickup call. UpdateMe rebuilds the
    /// box from this value.
    /// </summary>
    internal Vector3 _pickupPosition;
    internal float _startY;
    bool _canRun;

    public bool Debuggable;

    public bool RespondsToMagnet = true;

    /// <summary>
    /// True when the profile's magnet range multiplier is above zero. Only SetMagnet changes it.
    /// </summary>
    public bool _magnetActive;
    /// <summary>
    /// Built from the x and y at that moment, with CollisionDistance for both sides.
    /// IsPlayerInRange creates it if it is still null.
    /// </summary>
    AABB_center boxy;

    void OnEnable()
    {
        EnableSetup();
    }

    public void EnableSetup()
    {
        _pickupPosition = transform.position;
        _startY = transform.position.y;
        // The floor comes from the position at enable time. It is not recomputed when the magnet
        // moves the item.
        PlacedOnFloor = MasterUtilities.PositionToFloor(transform.position);
        SetMagnet();
        UpdateBoxColliderPosition();
    }

    public void SetMagnet()
    {
        if (RespondsToMagnet)
        {
            // When RespondsToMagnet is false, _magnetActive keeps whatever value it had before.
            _magnetActive = profile_manager.PlayerProfile.Stats.RequestMultiplier(UpgradeProperties.magnet_range_multiplier) > 0;
        }
    }

    public void UpdateBoxColliderPosition()
    {
        boxy = new AABB_center(transform.position.x, transform.position.y, CollisionDistance, CollisionDistance);
    }

    void OnDisable()
    {

    }

    public void UpdateMe()
    {

        //should only run if the game is running
        if (StateManager.CurrentGameState != GameStates.play_game && StateManager.CurrentGameState != GameStates.play_randomgame || StateManager.CurrentlyPaused)
        {
            // Because && binds tighter than ||, this returns whenever the game is paused, and also
            // when the state is neither play_game nor play_randomgame.
            return;
        }
        
        // Checking the graphics keeps a collected item from firing again, since its graphics are
        // then hidden or released.
        if (IsPlayerInRange() && PickupGraphics != null && PickupGraphics.activeSelf)
        {
            PickupAction();
        }

        //wouldn't be able to set this value if this was disabled
        if (RespondsToMagnet && _magnetActive)
        {
            // The magnet pulls only when the item is within 0.5 units of the player vertically.
            if (Mathf.Abs(player_controller.PlayerTransform.position.y - transform.position.y) > 0.5f)
            {
                return;
            }

            // MaxX and MinX are world x limits from player_magnet. An item past the limit on its
            // side of the player is left in place.
            if (transform.position.x > player_controller.PlayerTransform.position.x)
            {
                if (transform.position.x > player_magnet.MaxX)
                {
                    return;
                }
            }
            if (transform.position.x < player_controller.PlayerTransform.position.x)
            {
                if (transform.position.x < player_magnet.MinX)
                {
                    return;
                }
            }
            // The direction compares PlayerPosition with _pickupPosition. For example, player x 10
            // and item x 12 give -1, so at deltaTime 0.02 and Speed 5 the item moves -0.1.
            float move = (player_controller.PlayerPosition.x > _pickupPosition.x) ? 1 : -1;

            if (Debuggable)Debug.Log("move "+move+" speed "+player_magnet.Speed+" actual move: "+(move * Time.deltaTime * player_magnet.Speed));
            // Translate with no space argument moves along the object's own x axis.
            transform.Translate(move * Time.deltaTime * player_magnet.Speed, 0, 0);


            _pickupPosition = transform.position;
            // Moves the box to the new spot; without it, the range test would still check the old
            // position.
            boxy.SetValues(_pickupPosition.x, _pickupPosition.y, CollisionDistance, CollisionDistance);
        }
    

    }

    //example
    public virtual void PickupAction()
    {
    }


    /// <summary>
    /// The base only hides the graphics. Overrides of DisableGraphics decide what hiding means, for
    /// example returning the object to a pool.
    /// </summary>
    public virtual void PickupDestruction()
    {
        DisableGraphics();
    }

    public virtual void DisableGraphics(){
        PickupGraphics.SetActive(false);
    }

    public virtual void EnableGraphics()
    {
        PickupGraphics.SetActive(true);
    }
    public void SetPickupFloor(int floor)
    {
        PlacedOnFloor = floor;
    }
    public void MovePickup(float HowMuch){
        if (Debuggable)Debug.Log(_pickupPosition+" passed "+HowMuch+" speed "+player_magnet.Speed);
        // Shifts the item left by five times HowMuch; a HowMuch of 0.2 moves it 1 unit.
        transform.Translate(-HowMuch * 5f,0,0);
        _pickupPosition = transform.position;

    }
    public bool IsPlayerInRange(){
        // Builds the box on demand when this is called before EnableSetup has run.
        if(boxy == null){
            boxy = new AABB_center(transform.position.x,transform.position.y,CollisionDistance,CollisionDistance);
        }

        return boxy.IsPointContained(player_controller.PlayerPositionAdjusted.x,player_controller.PlayerPositionAdjusted.y);
    }

}
