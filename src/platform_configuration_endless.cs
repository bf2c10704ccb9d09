/*
 * Endless-mode tile setup with four parts: a floor base, a death hazard, a death wall and an up
 * vent. SetState switches them for the states missing, normal, deadly_tile, vent_up, vent_up_1 and
 * disabled. Any other value only updates CurrentState. This class has no background, mine or vent
 * off time. SetStartState only stores a state, and UpdateCurrentState applies it.
 */
using UnityEngine;
using System.Collections;

public class platform_configuration_endless : MonoBehaviour {

	
	public TileStates StartState;

	public TileStates CurrentState;

	//Objects that are present on every platform regardless of state
	public GameObject _base;

	//objects that are present on particular platform states
	public GameObject _deathhazard;
	public GameObject _deathwall;
	
	public GameObject _ventup;
    public int FloorType = 2;

		/// <summary>
		/// Applies the state stored by SetStartState.
		/// </summary>
		public void UpdateCurrentState(){
			SetState(StartState);
		}

	public void SetStartState(TileStates newState)
	{
		StartState = newState;
	}

	public void SetState(TileStates newState)
	{
		CurrentState = newState;
		
		// Each branch sets all four parts, so nothing from the previous state is left behind.
		if (newState == TileStates.missing)
		{
			DisableBase();
			DisableDeath();
			DisableDeathWall();
			SetVentUp(false);
		}
		if (newState == TileStates.normal)
		{
			EnableBase();
			DisableDeath();
			DisableDeathWall();
			SetVentUp(false);
		}
		
		
		
		if (newState == TileStates.deadly_tile)
		{
			EnableBase();
			EnableDeath();
			DisableDeathWall();
			SetVentUp(false);
		}
	
		
		if (newState == TileStates.vent_up)
		{
			EnableBase();
			DisableDeath();
			DisableDeathWall();
			SetVentUp(true);
			// _ventup must be assigned and carry level_tile_ventup, although SetVentUp itself
			// tolerates null.
			_ventup.GetComponent<level_tile_ventup>().JumpHeight = 2;
		}
	
		if (newState == TileStates.vent_up_1)
		{
			EnableBase();
			DisableDeath();
			DisableDeathWall();
			SetVentUp(true);
			// A later vent_up on this tile sets JumpHeight back to 2.
			_ventup.GetComponent<level_tile_ventup>().JumpHeight = 1;
		}
		

		// Disabled produces the same layout as normal.
		if (newState == TileStates.disabled)
		{
			EnableBase();
			DisableDeath();
			DisableDeathWall();
			SetVentUp(false);
			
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
	/// A tile without an up vent can take any state here without error.
	/// </summary>
	void SetVentUp(bool enabling){
		if (_ventup != null)
		{
			
			_ventup.SetActive(enabling);
			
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
}
