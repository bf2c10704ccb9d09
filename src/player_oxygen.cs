/*
 * Manages the player's oxygen tank. Capacity is StartingOxygen times the tank upgrade multiplier.
 * Update drains oxygen at the current consumption rate per second during play. Events add oxygen
 * (bubbles, air drops), subtract it (penalties, toxic turret) or refill the tank (prepare_game,
 * shield save). After a change, CheckOxygen raises PlayerRanOutOfAir once oxygen falls below zero,
 * and RefreshDisplay eases the tagged progress bar toward the remaining fraction. The static Oxy
 * exposes the most recently enabled instance.
 */
using UnityEngine;

public class player_oxygen : MonoBehaviour
{
    public static player_oxygen Oxy;
    public float StartingOxygen = 30f;
    public float DefaultOxygenPickup = 5f;

    /// <summary>
    /// At a rate of 1 and multipliers of 1, a full tank of 30 lasts 30 s; inside a cloud at 1.5, it
    /// lasts 20 s.
    /// </summary>
    public float AirConsumptionRateDefault = 1f;
    public float AirConsumptionRateInCloud = 1.5f;

    private float _startingOxygen;
    private float _currentOxygen;

    private tk2dUIProgressBar _oxygenslider;
    private UI_oxygenresizer _oxygenresizer;

    private float _currentAirConsumptionRate;
    private bool _choked;
    private float _chokedimmunity;

    void OnEnable()
    {
        Oxy = this;
        events.OnGameStateChanging += EventsOnOnGameStateChanging;
        events.OnShieldSavingPlayer += EventsOnOnShieldSavingPlayer;
        events.OnPlayerHittingAirbubble += EventsOnOnPlayerHittingAirbubble;
        events.OnDroppingAirDrop += EventsOnOnDroppingAirDrop;
        events.OnPlayerHittingOxygenPenalty += EventsOnOnPlayerHittingOxygenPenalty;
        events.OnPlayerGettingHitByToxicturret += EventsOnOnPlayerGettingHitByToxicturret;

        // Capacity is fixed when the component is enabled; the refills below all use it.
        _startingOxygen = StartingOxygen * profile_manager.PlayerProfile.Stats.RequestMultiplier(UpgradeProperties.oxygen_tank_size);

    }

    private void EventsOnOnPlayerGettingHitByToxicturret(float oxygenpercentage)
    {
        // Damage is a fraction of full capacity, not of what remains. A hit of 0.25 on a capacity
        // of 30 removes 7.5.
        float damage = StartingOxygen*profile_manager.PlayerProfile.Stats.RequestMultiplier(UpgradeProperties.oxygen_tank_size)*oxygenpercentage;
        _currentOxygen -= damage;
        // The achievement depends on the remaining oxygen before CheckOxygen runs. Exactly zero
        // counts as a death here, although CheckOxygen only acts below zero.
        if (_currentOxygen > 0)
        {
            MasterUtilities.UnlockAchievement("death_survivegreen");
        }else
        {
            MasterUtilities.UnlockAchievement("death_greendeath"); 
        }
        CheckOxygen();
        RefreshDisplay();
    }

    private void EventsOnOnPlayerHittingOxygenPenalty(float oxygenSubtraction)
    {
        _currentOxygen -= oxygenSubtraction;

        CheckOxygen();
        RefreshDisplay();
    }

    void EventsOnOnDroppingAirDrop()
    {
        DoAirDrop();
    }

    void EventsOnOnPlayerExitingGasCloud()
    {
        ResetConsumption();
    }

    void EventsOnOnPlayerEnteringGasCloud()
    {
        IncreaseConsumption();
    }

    void EventsOnOnPlayerHittingAirbubble()
    {
        AddOxygen();
        // The notification is requested even when the tank is already full and nothing is added.
        events.RequestTopNotification("+OXYGEN");
    }

    void EventsOnOnShieldSavingPlayer()
    {
        ResetOxygen();
        ResetConsumption();
    }

    void EventsOnOnGameStateChanging(GameStates stateUpdate)
    {
        if (stateUpdate == GameStates.prepare_game)
        {
            ResetOxygen();
            ResetConsumption();
        }        
    }

    void OnDisable()
    {
        events.OnGameStateChanging -= EventsOnOnGameStateChanging;
        events.OnShieldSavingPlayer -= EventsOnOnShieldSavingPlayer;
        events.OnPlayerHittingAirbubble -= EventsOnOnPlayerHittingAirbubble;
        events.OnDroppingAirDrop -= EventsOnOnDroppingAirDrop;
        events.OnPlayerHittingOxygenPenalty -= EventsOnOnPlayerHittingOxygenPenalty;
        events.OnPlayerGettingHitByToxicturret -= EventsOnOnPlayerGettingHitByToxicturret;
    }

    void Start()
    {
        _oxygenslider = GameObject.FindGameObjectWithTag("OxygenDisplay").GetComponent<tk2dUIProgressBar>();
        _oxygenresizer = GameObject.FindGameObjectWithTag("OxygenDisplay").GetComponent<UI_oxygenresizer>();

        ResetOxygen();
        ResetConsumption();
    }

	// Update is called once per frame
    void Update()
    {
        if (StateManager.IsPlaying())
        {
            // Draining stops at the first frame that reaches zero or below, so oxygen stays near
            // zero rather than sinking further.
            if (_currentOxygen > 0)
            {
                UpdateOxygen(-_currentAirConsumptionRate);
            }
        }

        if (player_controller.IsDead)
        {
            // While the player is dying, oxygen is held at zero and the bar keeps easing toward
            // empty.
            _currentOxygen = 0;
            RefreshDisplay();
        }
    }

    public void ReduceOxygen(float quantity)
    {
        UpdateOxygen(-quantity);
        // Pulsing lasts only for frames in which this method runs, because the light clears its
        // flag each frame.
        player_light_green.instance.SetPulseState(true);
    }

    public void UpdateOxygen(float change)
    {
        // The change is a per-second rate. A rate of 1.5 at 60 fps removes 0.025 per frame.
        _currentOxygen += Time.deltaTime * change;
        
        // The achievement unlock is requested on every update that leaves oxygen below zero.
        if(_currentOxygen < 0)MasterUtilities.UnlockAchievement("death_oxygen");

        CheckOxygen();
        RefreshDisplay();
    }

    private void ResetConsumption()
    {
        _currentAirConsumptionRate = AirConsumptionRateDefault*profile_manager.PlayerProfile.Stats.RequestMultiplier(UpgradeProperties.oxygen_consumption_multiplier);
    }

    private void IncreaseConsumption()
    {
        _currentAirConsumptionRate = AirConsumptionRateInCloud * profile_manager.PlayerProfile.Stats.RequestMultiplier(UpgradeProperties.hazard_consumption_multiplier);
    }

    private void CheckOxygen()
    {
        // PlayerRanOutOfAir fires while oxygen is below zero and the player is not already dying, so a cloud still
        // draining the tank during the death animation does not raise it again.
        if(_currentOxygen< 0f && !player_controller.IsDead)
        {
            events.PlayerRanOutOfAir();
            SetChoke(true);
        }
    }

    void RefreshDisplay()
    {
        // Each call closes 5 × frame time of the gap. At 60 fps that is about 8%, so the bar lags
        // behind sudden changes.
        _oxygenslider.Value = Mathf.Lerp(_oxygenslider.Value, _currentOxygen/_startingOxygen, Time.deltaTime*5);
    }

    private void SetOxygenDisplaySize()
    {
        _oxygenresizer.SetWidths(profile_manager.PlayerProfile.Stats.RequestMultiplier(UpgradeProperties.oxygen_tank_size));
    }

    private void AddOxygen()
    {
        // The lower bound is the current value, so a pickup never lowers oxygen. With a capacity
        // of 30, 28 plus 5 becomes 30.
        _currentOxygen = Mathf.Clamp(_currentOxygen + DefaultOxygenPickup, _currentOxygen, _startingOxygen);
        RefreshDisplay();
    }

    private void DoAirDrop()
    {
        events.ShieldSavedPlayer();
        events.RequestTopNotification("Air Drop Resupply!");
        // The air drop refills to capacity times the air-supply multiplier, never below the
        // current amount and never above capacity. With a multiplier of 0.5 and a capacity of 30,
        // oxygen at 4 becomes 15.
        _currentOxygen = Mathf.Clamp(_startingOxygen*profile_manager.PlayerProfile.Stats.RequestMultiplier(UpgradeProperties.air_supply_percentage), _currentOxygen, _startingOxygen);
        _chokedimmunity = 0.2f;
        SetChoke(false);
        RefreshDisplay();
    }

    void ResetOxygen()
    {
        SetChoke(false);
        // Resets refill to the upgraded capacity, not to the raw StartingOxygen.
        _currentOxygen = _startingOxygen;
        // The bar's width follows the tank multiplier, so a bigger tank also shows a longer bar.
        SetOxygenDisplaySize();
        RefreshDisplay();
    }

    public float OxygenSliderValue()
    {
        return _oxygenslider.Value;
    }

    private void SetChoke(bool newValue)
    {
        _choked = newValue;
        Debug.Log("Changed choke value to " + _choked + " at " + Time.time);
    }
}
