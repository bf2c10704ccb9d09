/*
 * Point pickup with pooled graphics. At each playerappearing, SetItUp takes a display object for
 * the PointValue tier from level_pickups_keeper and fills the points table. It then picks this
 * tier's points and refreshes the magnet flag. Collecting the item adds those points, asks for a
 * particle and a sound, and PickupDestruction stores the object back in the tier's pool.
 * PointValue must not change between EnableGraphics and DisableGraphics, or the object goes to a
 * different pool than the one it came from.
 */
using System.Xml.Serialization;
using UnityEngine;
public class pickup_points_2 : pickup_base {
	
	/// <summary>
	/// One tier index serves both as the pool selector and as the index into Values.
	/// </summary>
	public PointValues PointValue;

	/// <summary>
	/// Null until SetupValues runs, which is why SetItUp calls SetupValues before SetValues.
	/// </summary>
	int [] Values;
	/// <summary>
	/// The points this item awards when collected.
	/// </summary>
	int _actualValue;

	Material actualMat;

    /// <summary>
    /// The subscription is paired with the removal in OnDisable, so a disabled pickup gets no state
    /// changes.
    /// </summary>
    void OnEnable()
    {
        events.OnGameStateChanging += Events_OnGameStateChanging;
    }

    void Events_OnGameStateChanging(GameStates stateUpdate)
    {
        // Setup runs again at every playerappearing, so the graphics and values are refreshed on
        // each appearance.
        if (stateUpdate == GameStates.playerappearing)
        {
            SetItUp();
        }
    }

    void OnDisable()
    {
        events.OnGameStateChanging -= Events_OnGameStateChanging;

    }

    public void SetItUp(){

		// EnableGraphics chooses its pool from the current PointValue, and the next two steps use
		// that same PointValue for the points.
		EnableGraphics();
		SetupValues();
		// For example, PointValue 8 reads Values[8] and gives 100 points.
		SetValues((int)PointValue);
		SetMagnet();
	}

	public override void PickupAction(){
		events.AddPoints(_actualValue);

		// The particle and sound use the current position, which the magnet may have changed since
		// setup.
		events.RequestOneShotParticle(OneShotParticles.QuickAirLight, transform.position);
		events.RequestOneShotSFX(OneShotSFX.CoinPickup, transform.position);

		PickupDestruction();
	}
	/// <summary>
	/// This changes neither the graphics nor _actualValue until SetItUp runs again.
	/// </summary>
	public void SetPointValue(int val)
	{
		PointValue = (PointValues)val;
	}
	public void SetValues(int val){
		// val must be 0 to 8, an index of Values. For example, 3 gives 10 points.
		_actualValue = Values[val];
	}
	
	/// <summary>
	/// Maps tiers 0 to 8 to their points. It is rebuilt on every SetItUp.
	/// </summary>
	public void SetupValues(){
		Values = new int [9];
		Values[0] = 1;
		Values[1] = 3;
		Values[2] = 5;
		Values[3] = 10;
		Values[4] = 15;
		Values[5] = 20;
		Values[6] = 35;
		Values[7] = 50;
		Values[8] = 100;
	}

    public override void EnableGraphics()
    {
        SetMagnet();

        if (PickupGraphics != null)
        {
            // Expects no graphics to be held. One still held is logged as an error and returned
            // to its pool before it is replaced.
            Debug.LogError("Non-empty pickup. Failure");
            DisableGraphics();
        }
		// Values 0 and 1, and any value not listed, fall to the default Coins pool.
		switch ((int)PointValue)
        {
            default:
                PickupGraphics = level_pickups_keeper.Coins.GiveObject();
                break;
            case 2:
                PickupGraphics = level_pickups_keeper.BigCoins.GiveObject();
                break;
            case 3:
                PickupGraphics = level_pickups_keeper.Gold.GiveObject();
                break;
            case 4:
                PickupGraphics = level_pickups_keeper.BigGold.GiveObject();
                break;
            case 5:
                PickupGraphics = level_pickups_keeper.Diamonds.GiveObject();
                break;
            case 6:
                PickupGraphics = level_pickups_keeper.BigDiamonds.GiveObject();
                break;
            case 7:
                PickupGraphics = level_pickups_keeper.Platinum.GiveObject();
                break;
            case 8:
                PickupGraphics = level_pickups_keeper.BigPlatinum.GiveObject();
                break;
        }
        // If the pool returns no object, PickupGraphics stays null and UpdateMe never triggers
        // this item.
        if (PickupGraphics != null)
        {
            // Parenting makes magnet moves carry the graphics, and the zero local position centres
            // them on the item.
            PickupGraphics.transform.parent = transform;
            PickupGraphics.transform.localPosition = Vector3.zero;
        }

	}
    public override void DisableGraphics()
    {
        // The object is deactivated before it is stored.
        PickupGraphics.SetActive(false);
        switch ((int)PointValue)
        {
            case 1:
                level_pickups_keeper.Coins.StoreObject(PickupGraphics);
                break;
            case 2:
                level_pickups_keeper.BigCoins.StoreObject(PickupGraphics);
                break;
            case 3:
                level_pickups_keeper.Gold.StoreObject(PickupGraphics);
                break;
            case 4:
                level_pickups_keeper.BigGold.StoreObject(PickupGraphics);
                break;
            case 5:
                level_pickups_keeper.Diamonds.StoreObject(PickupGraphics);
                break;
            case 6:
                level_pickups_keeper.BigDiamonds.StoreObject(PickupGraphics);
                break;
            case 7:
                level_pickups_keeper.Platinum.StoreObject(PickupGraphics);
                break;
            case 8:
                level_pickups_keeper.BigPlatinum.StoreObject(PickupGraphics);
                break;

        }
        // Clearing the reference stops UpdateMe from firing again. It also keeps the next
        // EnableGraphics from taking its error path.
        PickupGraphics = null;
    }

    /// <summary>
    /// Draws a translucent yellow marker in the editor at the item's position.
    /// </summary>
    void OnDrawGizmos()
    {
        Gizmos.color = new Color(1, 1, 0, 0.35f);
        Gizmos.DrawSphere(transform.position, 0.2f);
    }

}
