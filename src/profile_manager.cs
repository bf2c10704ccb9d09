/*
 * Holds shared shop and profile state in statics: the 38-entry upgrade catalogue, the current
 * player profile and the ad-reward settings copied from inspector fields. Awake must run before
 * any static helper is used, because it fills these statics and the helpers dereference them
 * without checks. The helpers check, price and charge upgrades against the profile's metrics, and
 * each gold change calls events.RefreshCurrentGold so the displays can redraw. While enabled, the
 * manager also listens for the win and death states and adds the finished run's movement, time and
 * dash count to the profile metrics.
 */
using UnityEngine;

public class profile_manager : MonoBehaviour
{
    /// <summary>
    /// Indexed by (int)Upgrades. Each entry's ID equals its index because CreateProperties passes
    /// the same enum value to both.
    /// </summary>
    public static Upgrade[] AvailableUpgrades;

    /// <summary>
    /// ResetProfiles replaces this object rather than clearing it, so any reference taken earlier
    /// still points at the old profile.
    /// </summary>
    public static profile PlayerProfile;

    /// <summary>
    /// Static copies of the inspector fields below, so the static GiveAdvertReward can read them.
    /// They hold valid values only after Awake has run.
    /// </summary>
    public static float AdEarningsPercentage;
    public static int AdEarningsMinimum;
    public static int AdEarningsMaximum;

    /// <summary>
    /// Inspector defaults: the reward is 10% of the gold base described in GiveAdvertReward,
    /// clamped to between 50 and 1000.
    /// </summary>
    public float EarningsPercentage = 0.1f;
    public int EarningsMinimum = 50;
    public int EarningsMaximum = 1000;

    public void Awake()
    {
        // The settings are copied before anything else so that they are in place once Awake
        // finishes.
        AdEarningsPercentage = EarningsPercentage;
        AdEarningsMinimum = EarningsMinimum;
        AdEarningsMaximum = EarningsMaximum;
        // Sized to the 38 members of Upgrades. Adding a member means raising this length and
        // adding an entry in CreateProperties; otherwise lookups go out of range or read null.
        AvailableUpgrades = new Upgrade[38];
        // The catalogue is filled before the profile is created, and nothing else writes to the
        // array.
        CreateProperties();
        PlayerProfile = new profile();
    }

    /// <summary>
    /// Fills all 38 slots, one per Upgrades member. Each entry is built with its own enum value as
    /// ID, plus a name, a shop description and a gold price, then given its effect values through
    /// AddProperty. Each tier stores only its own amount; nothing here adds tiers together.
    /// Reductions are stored as negative amounts and increases as positive ones.
    /// </summary>
    public void CreateProperties()
    {
        //O2 TANKS

        AvailableUpgrades[(int)Upgrades.so_01_tanks_I] = new Upgrade((int)Upgrades.so_01_tanks_I, "Air Tanks I", "10% extra tank capacity", 100);
        // oxygen_tank_size resolves to slot 0, so this sets Properties[0] to 0.1. Every other slot
        // of this upgrade stays 0.
        AvailableUpgrades[(int)Upgrades.so_01_tanks_I].AddProperty(UpgradeProperties.oxygen_tank_size, 0.1f);

        AvailableUpgrades[(int)Upgrades.so_02_tanks_II] = new Upgrade((int)Upgrades.so_02_tanks_II, "Air Tanks II", "15%  extra tank capacity", 1000);
        AvailableUpgrades[(int)Upgrades.so_02_tanks_II].AddProperty(UpgradeProperties.oxygen_tank_size, 0.15f);

        AvailableUpgrades[(int)Upgrades.so_03_tanks_III] = new Upgrade((int)Upgrades.so_03_tanks_III, "Air Tanks III", "20%  extra tank capacity", 2000);
        AvailableUpgrades[(int)Upgrades.so_03_tanks_III].AddProperty(UpgradeProperties.oxygen_tank_size, 0.2f);

        AvailableUpgrades[(int)Upgrades.so_04_tanks_IV] = new Upgrade((int)Upgrades.so_04_tanks_IV, "Air Tanks IV", "100%  extra tank capacity", 3000);
        AvailableUpgrades[(int)Upgrades.so_04_tanks_IV].AddProperty(UpgradeProperties.oxygen_tank_size, 1f);

        AvailableUpgrades[(int)Upgrades.so_05_tanks_V] = new Upgrade((int)Upgrades.so_05_tanks_V, "Air Tanks V", "100% extra tank capacity", 5000);
        AvailableUpgrades[(int)Upgrades.so_05_tanks_V].AddProperty(UpgradeProperties.oxygen_tank_size, 1f);

        //O2 RECYCLERS 

        AvailableUpgrades[(int)Upgrades.so_06_recycling_I] = new Upgrade((int)Upgrades.so_06_recycling_I, "Air Recycling I", "Reduce oxygen use by 10%", 500);
        // oxygen_consumption_multiplier is the alias of slot 13, so the recycling tiers put -0.1
        // and -0.15 there.
        AvailableUpgrades[(int) Upgrades.so_06_recycling_I].AddProperty(UpgradeProperties.oxygen_consumption_multiplier, -0.1f);

        AvailableUpgrades[(int)Upgrades.so_07_recycling_II] = new Upgrade((int)Upgrades.so_07_recycling_II, "Air Recycling II", "Reduce oxygen use by 15%", 1500);
        AvailableUpgrades[(int) Upgrades.so_07_recycling_II].AddProperty(UpgradeProperties.oxygen_consumption_multiplier, -0.15f);

        //HAZARD FILTERS

        AvailableUpgrades[(int)Upgrades.so_06_filters_I] = new Upgrade((int)Upgrades.so_06_filters_I, "Air Filters I", "Toxic clouds drain -10%", 200);
        // hazard_consumption_multiplier resolves to slot 7, the plingplang_duration_multiplier
        // slot.
        AvailableUpgrades[(int)Upgrades.so_06_filters_I].AddProperty(UpgradeProperties.hazard_consumption_multiplier, -0.15f);

        AvailableUpgrades[(int)Upgrades.so_07_filters_II] = new Upgrade((int)Upgrades.so_07_filters_II, "Air Filters II", "Toxic clouds drain -15%", 1000);
        AvailableUpgrades[(int)Upgrades.so_07_filters_II].AddProperty(UpgradeProperties.hazard_consumption_multiplier, -0.2f);

        AvailableUpgrades[(int) Upgrades.so_07_filters_III] = new Upgrade((int) Upgrades.so_07_filters_III, "Air Filters III", "Toxic clouds drain -15%", 3000);
        AvailableUpgrades[(int) Upgrades.so_07_filters_III].AddProperty(UpgradeProperties.hazard_consumption_multiplier, -0.15f);

        //MAGNETS

        AvailableUpgrades[(int)Upgrades.so_08_magnet_I] = new Upgrade((int)Upgrades.so_08_magnet_I, "Tractor beam I", "Small salvage beam", 1500);
        // The tractor beam tiers are the only entries with two effects. Range (slot 10) and speed
        // (slot 5) get the same amount: 0.5, 1 and 2 across the three tiers.
        AvailableUpgrades[(int)Upgrades.so_08_magnet_I].AddProperty(UpgradeProperties.magnet_range_multiplier, 0.5f);
        AvailableUpgrades[(int)Upgrades.so_08_magnet_I].AddProperty(UpgradeProperties.magnet_speed_multiplier, 0.5f); 

        AvailableUpgrades[(int)Upgrades.so_09_magnet_II] = new Upgrade((int)Upgrades.so_09_magnet_II, "Tractor beam II", "Medium salvage beam", 3000);
        AvailableUpgrades[(int)Upgrades.so_09_magnet_II].AddProperty(UpgradeProperties.magnet_range_multiplier, 1f);
        AvailableUpgrades[(int)Upgrades.so_09_magnet_II].AddProperty(UpgradeProperties.magnet_speed_multiplier, 1f);

        AvailableUpgrades[(int)Upgrades.so_10_magnet_III] = new Upgrade((int)Upgrades.so_10_magnet_III, "Tractor beam III", "Deluxe salvage beam", 4500);
        AvailableUpgrades[(int)Upgrades.so_10_magnet_III].AddProperty(UpgradeProperties.magnet_range_multiplier, 2f);
        AvailableUpgrades[(int) Upgrades.so_10_magnet_III].AddProperty(UpgradeProperties.magnet_speed_multiplier, 2f);

        //SELL THE VERB

        AvailableUpgrades[(int)Upgrades.so_11_sellverb_I] = new Upgrade((int)Upgrades.so_11_sellverb_I, "Ambulant agent", "Increases relic sales by 10%", 250);
        // The sales tiers write into slot 12, gold_multiplier, through the relic_sales_percentage
        // alias.
        AvailableUpgrades[(int)Upgrades.so_11_sellverb_I].AddProperty(UpgradeProperties.relic_sales_percentage, 0.1f);

        AvailableUpgrades[(int)Upgrades.so_12_sellverb_II] = new Upgrade((int)Upgrades.so_12_sellverb_II, "Mall agent", "Increases relic sales by 25%", 1000);
        AvailableUpgrades[(int)Upgrades.so_12_sellverb_II].AddProperty(UpgradeProperties.relic_sales_percentage, 0.25f);

        AvailableUpgrades[(int)Upgrades.so_13_sellverb_III] = new Upgrade((int)Upgrades.so_13_sellverb_III, "Sleazy agent", "Increases relic sales by 25%", 2000);
        AvailableUpgrades[(int)Upgrades.so_13_sellverb_III].AddProperty(UpgradeProperties.relic_sales_percentage, 0.25f);

        AvailableUpgrades[(int)Upgrades.so_13_sellverb_IV] = new Upgrade((int)Upgrades.so_13_sellverb_IV, "Lawyer agent", "Increases relic sales by 25%", 2750);
        AvailableUpgrades[(int)Upgrades.so_13_sellverb_IV].AddProperty(UpgradeProperties.relic_sales_percentage, 0.25f);

        AvailableUpgrades[(int)Upgrades.so_14_sellverb_V] = new Upgrade((int)Upgrades.so_14_sellverb_V, "Politician agent", "Increases relic sales by 50%", 3500);
        AvailableUpgrades[(int)Upgrades.so_14_sellverb_V].AddProperty(UpgradeProperties.relic_sales_percentage, 0.5f);

        //OXYGEN SUPPLY

        AvailableUpgrades[(int)Upgrades.so_15_supply_I] = new Upgrade((int)Upgrades.so_15_supply_I, "Air Supply I", "On suffocation, drops a small air pod", 1000);
        // air_supply_percentage shares slot 3 with shield_start_active.
        AvailableUpgrades[(int)Upgrades.so_15_supply_I].AddProperty(UpgradeProperties.air_supply_percentage, 0.1f);

        AvailableUpgrades[(int)Upgrades.so_16_supply_II] = new Upgrade((int)Upgrades.so_16_supply_II, "Air Supply II", "On suffocation, drops a medium air pod", 3000);
        AvailableUpgrades[(int)Upgrades.so_16_supply_II].AddProperty(UpgradeProperties.air_supply_percentage, 0.15f);

        AvailableUpgrades[(int)Upgrades.so_17_supply_III] = new Upgrade((int)Upgrades.so_17_supply_III, "Air Supply III", "On suffocation, drops a large air pod", 5000);
        AvailableUpgrades[(int)Upgrades.so_17_supply_III].AddProperty(UpgradeProperties.air_supply_percentage, 0.25f);
        
        //WEIGHT LOSS

        AvailableUpgrades[(int)Upgrades.so_18_weight_I] = new Upgrade((int)Upgrades.so_18_weight_I, "Weight reduction I", "Lighter chassis, flies less", 10000);
        // weight_loss_percentage is slot 1, windgust_strength_multiplier, and the weight tiers
        // store negative amounts there.
        AvailableUpgrades[(int)Upgrades.so_18_weight_I].AddProperty(UpgradeProperties.weight_loss_percentage, -0.1f);

        AvailableUpgrades[(int)Upgrades.so_19_weight_II] = new Upgrade((int)Upgrades.so_19_weight_II, "Weight reduction II", "Lighter chassis, flies less", 20000);
        AvailableUpgrades[(int)Upgrades.so_19_weight_II].AddProperty(UpgradeProperties.weight_loss_percentage, -0.15f);

        AvailableUpgrades[(int)Upgrades.so_20_weight_III] = new Upgrade((int)Upgrades.so_20_weight_III, "Weight reduction III", "Lighter chassis, flies less", 30000);
        AvailableUpgrades[(int)Upgrades.so_20_weight_III].AddProperty(UpgradeProperties.weight_loss_percentage, -0.25f);
        
        //DASH STRENGTH

        AvailableUpgrades[(int)Upgrades.so_21_dash_I] = new Upgrade((int)Upgrades.so_21_dash_I, "Dash Power I", "Makes Dash break level 2 walls", 6000);
        AvailableUpgrades[(int)Upgrades.so_21_dash_I].AddProperty(UpgradeProperties.dash_power, 1);

        AvailableUpgrades[(int)Upgrades.so_22_dash_II] = new Upgrade((int)Upgrades.so_22_dash_II, "Dash Power II", "Makes Dash break level 2 walls", 12000);
        AvailableUpgrades[(int)Upgrades.so_22_dash_II].AddProperty(UpgradeProperties.dash_power, 1);

        AvailableUpgrades[(int)Upgrades.so_23_dash_III] = new Upgrade((int)Upgrades.so_23_dash_III, "Dash Power III", "Makes Dash break level 2 walls", 24000);
        AvailableUpgrades[(int)Upgrades.so_23_dash_III].AddProperty(UpgradeProperties.dash_power, 1);
        
        //DASH COOLDOWN

        AvailableUpgrades[(int)Upgrades.so_24_recharge_I] = new Upgrade((int)Upgrades.so_24_recharge_I, "Dash Recharge I", "Reduces dash cooldown by 15%", 3000);
        // dash_timer_reduction_percentage resolves to slot 9, and the recharge tiers store
        // negative amounts there.
        AvailableUpgrades[(int)Upgrades.so_24_recharge_I].AddProperty(UpgradeProperties.dash_timer_reduction_percentage, -0.15f);

        AvailableUpgrades[(int)Upgrades.so_25_recharge_II] = new Upgrade((int)Upgrades.so_25_recharge_II, "Dash Recharge II", "Reduces dash cooldown by 25%", 15000);
        AvailableUpgrades[(int)Upgrades.so_25_recharge_II].AddProperty(UpgradeProperties.dash_timer_reduction_percentage, -0.25f);

        //RADAR

        AvailableUpgrades[(int)Upgrades.so_26_radar_I] = new Upgrade((int)Upgrades.so_26_radar_I, "Radar I", "Enable Radar to 5 floors", 500);
        AvailableUpgrades[(int)Upgrades.so_26_radar_I].AddProperty(UpgradeProperties.radar_size_multiplier, 0.25f);
        
        AvailableUpgrades[(int)Upgrades.so_27_radar_II] = new Upgrade((int)Upgrades.so_27_radar_II, "Radar II", "Enable Radar to 10 floors", 1000);
        AvailableUpgrades[(int)Upgrades.so_27_radar_II].AddProperty(UpgradeProperties.radar_size_multiplier, 0.25f);

        AvailableUpgrades[(int)Upgrades.so_28_radar_III] = new Upgrade((int)Upgrades.so_28_radar_III, "Radar III", "Enable Hazard detection", 2000);
        // Radar III is the only entry that writes to radar_detect_hazards (slot 6). It stores 1
        // there, not a fractional amount.
        AvailableUpgrades[(int)Upgrades.so_28_radar_III].AddProperty(UpgradeProperties.radar_detect_hazards, 1f);

        AvailableUpgrades[(int)Upgrades.so_29_radar_IV] = new Upgrade((int)Upgrades.so_29_radar_IV, "Radar IV", "Enable Radar to 20 floors", 3000);
        AvailableUpgrades[(int)Upgrades.so_29_radar_IV].AddProperty(UpgradeProperties.radar_size_multiplier, 0.5f);

        
        //HYPERSPEED

        AvailableUpgrades[(int)Upgrades.so_30_speed_I] = new Upgrade((int)Upgrades.so_30_speed_I, "Speed boost I", "What it says on the tin. 15%", 2000);
        AvailableUpgrades[(int)Upgrades.so_30_speed_I].AddProperty(UpgradeProperties.speed_multiplier, 0.1f);

        AvailableUpgrades[(int)Upgrades.so_31_speed_II] = new Upgrade((int)Upgrades.so_31_speed_II, "Speed boost II", "What it says on the tin. 15%", 4000);
        AvailableUpgrades[(int)Upgrades.so_31_speed_II].AddProperty(UpgradeProperties.speed_multiplier, 0.1f);

        //AUTO FIX
        AvailableUpgrades[(int)Upgrades.so_32_autofix_I] = new Upgrade((int)Upgrades.so_32_autofix_I, "Auto Repair I", "What it says on the tin. 10%", 5000);
        // bad_pickup_time_multiplier is slot 11, shared with ice_jank.
        AvailableUpgrades[(int)Upgrades.so_32_autofix_I].AddProperty(UpgradeProperties.bad_pickup_time_multiplier, 0.1f);
        
        AvailableUpgrades[(int)Upgrades.so_33_autofix_II] = new Upgrade((int)Upgrades.so_33_autofix_II, "Auto Repair II", "What it says on the tin. 10%", 15000);
        AvailableUpgrades[(int)Upgrades.so_33_autofix_II].AddProperty(UpgradeProperties.bad_pickup_time_multiplier, 0.1f);
        
        AvailableUpgrades[(int)Upgrades.so_34_autofix_III] = new Upgrade((int)Upgrades.so_34_autofix_III, "Auto Repair III", "What it says on the tin. 10%", 30000);
        AvailableUpgrades[(int)Upgrades.so_34_autofix_III].AddProperty(UpgradeProperties.bad_pickup_time_multiplier, 0.1f);
    }

    /// <summary>
    /// Works out ceil((lifetime gold − current gold) × AdEarningsPercentage × multiplier), clamped
    /// to between AdEarningsMinimum and AdEarningsMaximum. With the defaults 0.1, 50 and 1000:
    /// lifetime 12000 and current 2000 give 1000 at multiplier 1 and 500 at multiplier 0.5. If
    /// lifetime equals current, the result is 0, which is raised to the minimum of 50.
    /// </summary>
    public static void GiveAdvertReward(float multiplier)
    {
        int reward = Mathf.Clamp(Mathf.CeilToInt((PlayerProfile.Metrics.CumulativeLifetimeGold - PlayerProfile.Metrics.CurrentGold) *
                                                 AdEarningsPercentage * multiplier), AdEarningsMinimum, AdEarningsMaximum);

        // Exact float comparison: only a multiplier of exactly 1.0 gets the completed-ad message.
        // Any other value, including one above 1, gets the incomplete message.
        if (multiplier == 1.0f) // 100% reward received, comleted ad
        {
            events.RequestLargeNotification("Congratulations, you earned " + reward + " extra gold");
        }
        else
        {
            events.RequestLargeNotification("An incomplete ad view earned " + reward + " extra gold");
        }

        htcdebugcode.DebugLine = " reward for multiplier " + multiplier + " was " + reward;

        // Gold is added after the notification is requested. RefreshCurrentGold then lets
        // listeners show the new balance.
        PlayerProfile.Metrics.AddCurrentGold(reward);
        events.RefreshCurrentGold();
    }

    /// <summary>
    /// Looks up the price in the catalogue, so it needs Awake to have filled AvailableUpgrades.
    /// </summary>
    public static bool CanAfford(Upgrades upgrade)
    {
        return PlayerProfile.Metrics.CanAfford(AvailableUpgrades[(int)upgrade].GoldCost);
    }

    public static bool CanAffordModel()
    {
        // A fixed price of 7500 that does not go through the catalogue.
        return PlayerProfile.Metrics.CanAfford(7500);
    }

    public static bool HasPurchased(Upgrades upgrade)
    {
        // Ownership comes from the profile's Stats, while prices and balances come from its
        // Metrics.
        return PlayerProfile.Stats.HasPurchasedUpgrade(upgrade);
    }

    public static void RemoveGold(Upgrades upgrade)
    {
        // Subtracts the catalogue price by adding its negative. This method does no affordability
        // check of its own.
        PlayerProfile.Metrics.AddCurrentGold(-AvailableUpgrades[(int)upgrade].GoldCost);
        events.RefreshCurrentGold();
    }

    public static void RemoveGold(int amount)
    {
        // Same as the overload above but for any amount. A negative amount adds gold instead of
        // removing it.
        PlayerProfile.Metrics.AddCurrentGold(-amount);
        events.RefreshCurrentGold();
    }

    public static void ResetProfiles()
    {
        // Only the profile is replaced; the catalogue and the ad settings stay as they are.
        PlayerProfile = new profile();
    }

    private void OnEnable()
    {
        // Paired with the removal in OnDisable, so a disabled or destroyed manager stops receiving
        // state changes.
        events.OnGameStateChanging += this.EventsOnOnGameStateChanging;
    }

    private void EventsOnOnGameStateChanging(GameStates stateUpdate)
    {
        // Only the winScreen and deathscreen transitions add to the totals. randomgame_deathscreen
        // is not among them, so this handler adds nothing for it.
        if (stateUpdate == GameStates.winScreen || stateUpdate == GameStates.deathscreen)
        {
            // The run's y movement goes to the fall total and its x movement to the roll total.
            PlayerProfile.Metrics.AddCumulativeFall(player_controller.PlayerCumulativeMovement.y);
            PlayerProfile.Metrics.AddCumulativeRoll(player_controller.PlayerCumulativeMovement.x);
            PlayerProfile.Metrics.AddTimePlayed(player_controller.RollDuration);
            PlayerProfile.Metrics.AddDashes(player_controller.NumberOfDashes);
        }
    }


    private void OnDisable()
    {
        events.OnGameStateChanging -= this.EventsOnOnGameStateChanging;
    }
}
