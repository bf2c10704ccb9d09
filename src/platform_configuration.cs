/*
 * Configures one level tile. SetState first re-randomises the background through the back
 * selector, then turns child parts on or off to match a TileStates value. The parts are the back,
 * the floor base, a mid wall, a death hazard, a death wall, three vents and a pooled mine. Each
 * state is tested by its own if, so a value that is not listed changes only the background and
 * CurrentState. Mines are borrowed from level_mine_keeper and given back whenever a state is set
 * or the tile is disabled. SetStartState only stores a state, and UpdateCurrentState applies it.
 */
using UnityEngine;
using System.Collections;

public class platform_configuration : MonoBehaviour
{


	/// <summary>
	/// Stored only by SetStartState; it takes effect when UpdateCurrentState is called.
	/// </summary>
	public TileStates StartState;

	/// <summary>
	/// The last value passed to SetState.
	/// </summary>
	public TileStates CurrentState;

	//Objects that are present on every platform regardless of state
	public GameObject _back;
	public GameObject _base;

	//objects that are present on particular platform states
	public GameObject _midwall;

	public GameObject _deathhazard;
	public GameObject _deathwall;

	public GameObject _ventup;
	public GameObject _ventleft;
	public GameObject _ventright;

	/// <summary>
	/// Looked up from _back on first use and cached.
	/// </summary>
	platform_back_selector backie;
	/// <summary>
	/// The mine currently borrowed from the keeper, or null when none is held.
	/// </summary>
	GameObject _mineObject;

    public bool VentAlwaysOn;
    /// <summary>
    /// Copied into each mine when it is placed, so a later change does not affect a mine already
    /// placed.
    /// </summary>
    public float MineExplosionDelay = 2f;
    public bool MineRemovesFloor = true;
    /// <summary>
    /// Passed to platform_floor.EnableFloor each time the base is enabled.
    /// </summary>
    public int FloorType = 2;

		public void UpdateCurrentState(){
			SetState(StartState);
		}

	public void SetStartState(TileStates newState)
	{
		StartState = newState;
	}

	public void SetState(TileStates newState)
	{


        if (backie == null)
        {
            // _back must be assigned and carry a platform_back_selector, because neither this
            // lookup nor the call below checks for null.
            backie = _back.GetComponent<platform_back_selector>();
        }
        // The background is re-randomised on every call, even when the state does not change.
        backie.SetBackground();
		
		CurrentState = newState;
		
		// Every branch sets every part explicitly, so nothing from the previous state is left
		// behind. Going from vent_up to normal, for example, hides the up vent.
		if (newState == TileStates.missing)
		{
			EnableBack();
			DisableMidWall();
			DisableBase();
			DisableDeath();
			DisableDeathWall();
			SetVentUp(false);
			SetVentLeft(false);
			SetVentRight(false);
			// Hands any held mine back to the keeper.
			SetMineObject(false);
		}
		if(newState == TileStates.impassable_wall){
			EnableBack();
			EnableBase();
			EnableMidWall();
			DisableDeath();
			DisableDeathWall();
			SetVentUp(false);
			SetVentLeft(false);
			SetVentRight(false);
			SetMineObject(false);
		}
		if (newState == TileStates.normal)
		{
			EnableBack();	
			EnableBase();
			DisableMidWall();
			DisableDeath();
			DisableDeathWall();
			SetVentUp(false);
			SetVentLeft(false);
			SetVentRight(false);
			SetMineObject(false);
		}
		
		
		
		if (newState == TileStates.deadly_tile)
		{
			EnableBack();	
			EnableBase();
			EnableDeath();
			DisableMidWall();
			DisableDeathWall();
			SetVentUp(false);
			SetVentLeft(false);
			SetVentRight(false);
			SetMineObject(false);}
		
		
		if (newState == TileStates.deadly_wall)
		{
			EnableBack();	
			EnableBase();
			DisableMidWall();
			DisableDeath();
			EnableDeathWall();
			SetVentUp(false);
			SetVentLeft(false);
			SetVentRight(false);
			SetMineObject(false);
		}
		
		if (newState == TileStates.vent_up)
		{
			EnableBack();	
			EnableBase();
			DisableMidWall();
			DisableDeath();
			DisableDeathWall();
			SetVentUp(true);
			SetVentLeft(false);
			SetVentRight(false);
			SetMineObject(false);
			// _ventup must be assigned and carry level_tile_ventup. SetVentUp tolerates a null
			// _ventup, but these lines do not.
			_ventup.GetComponent<level_tile_ventup>().JumpHeight = 2;
			_ventup.GetComponent<level_tile_ventup>().OffDuration = 2;
		}
        // The vent variants write JumpHeight onto the shared vent component, and plain vent_up
        // writes the normal height 2. Only the _nooff variants set OffDuration to 0; the others
        // set the normal 2 back.
        if (newState == TileStates.vent_up_1)
        {
            EnableBack();
            EnableBase();
            DisableMidWall();
            DisableDeath();
            DisableDeathWall();
            SetVentUp(true);
            SetVentLeft(false);
            SetVentRight(false);
            SetMineObject(false);
            _ventup.GetComponent<level_tile_ventup>().JumpHeight = 1;
            _ventup.GetComponent<level_tile_ventup>().OffDuration = 2;
        }
        if (newState == TileStates.vent_up_1_nooff)
        {
            EnableBack();
            EnableBase();
            DisableMidWall();
            DisableDeath();
            DisableDeathWall();
            SetVentUp(true);
            SetVentLeft(false);
            SetVentRight(false);
            SetMineObject(false);
            _ventup.GetComponent<level_tile_ventup>().JumpHeight = 1;
            _ventup.GetComponent<level_tile_ventup>().OffDuration = 0;
        }
        if (newState == TileStates.vent_up_4)
        {
            EnableBack();
            EnableBase();
            DisableMidWall();
            DisableDeath();
            DisableDeathWall();
            SetVentUp(true);
            SetVentLeft(false);
            SetVentRight(false);
            SetMineObject(false);
            _ventup.GetComponent<level_tile_ventup>().JumpHeight = 4;
            _ventup.GetComponent<level_tile_ventup>().OffDuration = 2;
        }
        if (newState == TileStates.vent_up_3)
        {
            EnableBack();
            EnableBase();
            DisableMidWall();
            DisableDeath();
            DisableDeathWall();
            SetVentUp(true);
            SetVentLeft(false);
            SetVentRight(false);
            SetMineObject(false);
            _ventup.GetComponent<level_tile_ventup>().JumpHeight = 3;
            _ventup.GetComponent<level_tile_ventup>().OffDuration = 2;
        }

        if (newState == TileStates.vent_up_3_nooff)
        {
            EnableBack();
            EnableBase();
            DisableMidWall();
            DisableDeath();
            DisableDeathWall();
            SetVentUp(true);
            SetVentLeft(false);
            SetVentRight(false);
            SetMineObject(false);
            _ventup.GetComponent<level_tile_ventup>().JumpHeight = 3;
            _ventup.GetComponent<level_tile_ventup>().OffDuration = 0;
        }

		// The side vents only switch objects and leave the up vent's JumpHeight and OffDuration as
		// they were.
		if (newState == TileStates.vent_right)
		{
			EnableBack();	
			EnableBase();
			DisableMidWall();
			DisableDeath();
			DisableDeathWall();
			SetVentUp(false);
			SetVentLeft(false);
			SetVentRight(true);
			SetMineObject(false);
		}
		if (newState == TileStates.vent_left)
		{
			EnableBack();	
			EnableBase();
			DisableMidWall();
			DisableDeath();
			DisableDeathWall();
			SetVentUp(false);
			SetVentLeft(true);
			SetVentRight(false);
			SetMineObject(false);

		}
		if (newState == TileStates.mine_boom){
			EnableBack();	
			EnableBase();
			DisableMidWall();
			DisableDeath();
			DisableDeathWall();
			SetVentUp(false);
			SetVentLeft(false);
			SetVentRight(false);
		
			// Gives back any mine already held, then borrows a fresh one.
			SetMineObject(true);
		}
		if (newState == TileStates.disabled)
		{
			EnableBack();	
			EnableBase();
			DisableMidWall();
			DisableDeath();
			DisableDeathWall();
			SetVentUp(false);
			SetVentLeft(false);
			SetVentRight(false);
			// Disabled produces the same layout as normal.
			SetMineObject(false);}
			
		}

	/// <summary>
	/// Gives back the held mine first, then borrows one if asked, so the tile never holds more than
	/// one mine.
	/// </summary>
	void SetMineObject(bool enabling)
	{
        
		if (_mineObject != null)
		{
			_mineObject.SetActive(false);

            Debug.Log("disabling mine "+Time.time);
			if (level_mine_keeper.instance == null)
			{
				// Before the keeper has an instance, this needs an object tagged Level_Generator
				// with a level_mine_keeper, and initialises it before use.
				GameObject.FindGameObjectWithTag("Level_Generator").GetComponent<level_mine_keeper>().Initialize();
				GameObject.FindGameObjectWithTag("Level_Generator").GetComponent<level_mine_keeper>().TakeMine(_mineObject);
			}
			else
			{
				level_mine_keeper.instance.TakeMine(_mineObject);
			}

			// A null value marks that no mine is held, so the next call skips the return step.
			_mineObject = null;
		}


		if (enabling)
		{
			Debug.Log("enabling mine "+Time.time);

			if (level_mine_keeper.instance == null)
			{
				GameObject.FindGameObjectWithTag("Level_Generator").GetComponent<level_mine_keeper>().Initialize();
				_mineObject = GameObject.FindGameObjectWithTag("Level_Generator").GetComponent<level_mine_keeper>().GiveMine();
			}
			else
			{
				_mineObject = level_mine_keeper.instance.GiveMine();
			}			
			
			_mineObject.SetActive(true);

            // The mine is attached to the tile and centred on it.
            _mineObject.transform.parent = transform;
            _mineObject.transform.localPosition = Vector3.zero;

            level_tile_proximityMine boom = _mineObject.GetComponent<level_tile_proximityMine>();
            boom.SetFloor();
			// Dada receives this configuration.
			boom.Dada = this;
            boom.ExplosionDelay = MineExplosionDelay;
            // Delay and floor removal are copied from this tile for each mine placement.
            boom.RemovesTheFloor = MineRemovesFloor;

        }
	}

	/// <summary>
	/// A coroutine that waits until the end of the frame and then destroys the given object at
	/// once.
	/// </summary>
	IEnumerator DestroyNextFrame(GameObject go){
		//wait until after the collisions calculations
		yield return new WaitForEndOfFrame();
		
		DestroyImmediate(go);

	}
	/// <summary>
	/// Tiles without this vent can take any state here without error.
	/// </summary>
	void SetVentUp(bool enabling){
		if (_ventup != null)
		{
			
			_ventup.SetActive(enabling);
			
		}
	}
	void SetVentRight(bool enabling){
		if (_ventright != null)
		{
			_ventright.SetActive(enabling);
		}
	}
	void SetVentLeft(bool enabling){
		if (_ventleft != null)
		{
			_ventleft.SetActive(enabling);
		}
	}

	void EnableDeathWall()
	{
		if (_deathwall != null)
		{
			_deathwall.SetActive(true);
		}
	}

	
	void DisableDeathWall()
	{
		if (_deathwall != null)
		{
			_deathwall.SetActive(false);
		}
	}

	
	void EnableDeath()
	{
		if (_deathhazard != null)
		{
			_deathhazard.SetActive(true);
		}	
	}
	void DisableDeath()
	{
		if (_deathhazard != null)
		{
			_deathhazard.SetActive(false);
		}	
	}


	void EnableBase()
	{
        if (_base != null)
        {
            _base.gameObject.SetActive(true);
            // The floor is switched on with FloorType after its object is activated.
            _base.GetComponent<platform_floor>().EnableFloor(FloorType, true);
        }
	}
	void DisableBase()
	{
		if (_base != null)
		{
			_base.gameObject.SetActive(false);

			// GetComponent still finds the component on the object that was just deactivated.
			_base.GetComponent<platform_floor>().DisableFloor();
		}
	}
	public void EnableBack()
	{
		if (_back != null){
			_back.SetActive(true);
		}
	}	
	public void DisableBack()
	{
		
		if (_back != null){
			
			_back.SetActive(false);
		}
	}

	void EnableMidWall()
	{
        if (_midwall != null)
        {
            _midwall.SetActive(true);
        }
	}
	void DisableMidWall()
	{
		if (_midwall != null)
		{
			_midwall.SetActive(false);
		}	
	}

    /// <summary>
    /// Gives back any held mine, so a disabled tile does not keep one out of the pool.
    /// </summary>
    void OnDisable()
    {
        SetMineObject(false);
    }
}
