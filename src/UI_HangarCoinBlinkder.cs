/*
 * Blinks a renderer while the game is in a chosen state and the player can afford at least one
 * unpurchased upgrade. Affordability is checked only when the state changes, and the renderer
 * stays hidden otherwise.
 */
using UnityEngine;

public class UI_HangarCoinBlinkder : MonoBehaviour
{
	public GameStates ActiveState;
	
	public Renderer randy; 
	
	public float BlinkFrequency; 
	
	private float _blinkTimer;
	
	private bool _canBlink; 
	
	
	void OnEnable()
	{
		if (randy == null)
			randy = GetComponent<Renderer>();
		
		randy.enabled = false;
		
		events.OnGameStateChanging += EventsOnOnGameStateChanging;
		
	}

	void EventsOnOnGameStateChanging(GameStates stateUpdate)
	{
		if (stateUpdate == ActiveState)
		{
			_canBlink = CheckIfCanAfford();
		}
		else
			_canBlink = false;
	}

	void OnDisable()
	{
		events.OnGameStateChanging -= EventsOnOnGameStateChanging; 
	}
	
	// Update is called once per frame
	void Update () 
	{	
		if (_canBlink)
		{	
			if (_blinkTimer > 0)
			{
				_blinkTimer -= Time.deltaTime;
			}
			else
			{
				// Toggles every 1/BlinkFrequency seconds: a frequency of 2 toggles every 0.5 s,
				// one full on-off cycle per second.
				_blinkTimer = (1.0f / BlinkFrequency);
				randy.enabled = !randy.enabled; 
			}
		}
		else
			randy.enabled = false; 
	}
	
	
	
	bool CheckIfCanAfford()
	{
		bool returnBool = false;
		
		// Purchased upgrades are skipped; any one affordable remaining upgrade makes the result
		// true.
		foreach(Upgrade upgradasaurus in profile_manager.AvailableUpgrades)
		{
			if (profile_manager.PlayerProfile.Stats.HasPurchasedUpgrade((Upgrades)upgradasaurus.ID))
				continue; 
			
			// Exactly enough gold counts, as when buying.
			if (profile_manager.PlayerProfile.Metrics.CurrentGold >= upgradasaurus.GoldCost)
			{
				//can afford to buy something
				returnBool = true; 
			}
			
		}
		
		return returnBool; 
	}
	
}
