/*
 * Defines a shop item that holds an id, display text, a gold price and 14 float effect values. It
 * also holds the enum that names each catalogue entry and the enum that names each effect slot. A
 * new upgrade has every slot at 0, and AddProperty writes one value into the slot chosen by an
 * UpgradeProperties value. Many effect names are aliases of the 14 base names, so writing through
 * either name changes the same element.
 */
using UnityEngine;

public class Upgrade
{
    /// <summary>
    /// Holds the int value of the Upgrades member. Readers cast it back to Upgrades, so it must
    /// match the entry's catalogue index.
    /// </summary>
    public int ID { get; private set; }
    public string Name { get; private set; }
    public string Description { get; private set; }
    /// <summary>
    /// Indexed by the int value of UpgradeProperties. The 14 elements match the 14 distinct values
    /// the enum declares, because every later name in it is an alias.
    /// </summary>
    public float[] Properties { get; private set; } 
    public int GoldCost { get; private set; }

    public Upgrade(int id, string name, string desc, int goldcost)
    {
        ID = id;
        Name = name;
        Description = desc;
        GoldCost = goldcost;
        // A new float array starts at 0, so any slot that AddProperty never writes reads as 0.
        Properties = new float[14];
    }

    public void AddProperty(UpgradeProperties prop, float value)
    {
        // Overwrites rather than adds: a second call for the same slot, or for an alias that
        // shares it, keeps only the last value. An enum value outside 0..13 throws
        // IndexOutOfRangeException.
        Properties[(int)prop] = value;
    }
}

/// <summary>
/// Catalogue order of profile_manager.CreateProperties; indexes AvailableUpgrades and the saved
/// AcquiredUpgrades.
/// </summary>
public enum Upgrades
{
    /// <summary>
    /// The 38 members take values 0 to 37 from their position, not from the number in the name. For
    /// example, so_06_filters_I is 7 because it follows so_06_recycling_I (5) and
    /// so_07_recycling_II (6).
    /// </summary>
    so_01_tanks_I, so_02_tanks_II, so_03_tanks_III, so_04_tanks_IV, so_05_tanks_V,
    so_06_recycling_I, so_07_recycling_II,
    so_06_filters_I, so_07_filters_II, so_07_filters_III,
    so_08_magnet_I, so_09_magnet_II, so_10_magnet_III,
    so_11_sellverb_I, so_12_sellverb_II, so_13_sellverb_III, so_13_sellverb_IV, so_14_sellverb_V,
    so_15_supply_I, so_16_supply_II, so_17_supply_III,
    so_18_weight_I, so_19_weight_II, so_20_weight_III,
    so_21_dash_I, so_22_dash_II, so_23_dash_III,
    so_24_recharge_I, so_25_recharge_II,
    so_26_radar_I, so_27_radar_II, so_28_radar_III, so_29_radar_IV,
    so_30_speed_I, so_31_speed_II,
    so_32_autofix_I, so_33_autofix_II, so_34_autofix_III
}

/// <summary>
/// 14 slots, the names Statistics.SetDefaultStatistics sets. Each shop name shares the slot of the
/// default whose start value is neutral for its reader (1 for multipliers, 0 for things off until
/// bought).
/// </summary>
public enum UpgradeProperties
{
    suffocation_time_max_multiplier, windgust_strength_multiplier, max_speed_multiplier, shield_start_active,
    radar_size_multiplier, dash_cooldown_reduction, radar_detect_hazards, plingplang_duration_multiplier,
    plingplang_strength_multiplier, plingplang_cooldown_multiplier, traction_loss_strafing, ice_jank,
    gold_multiplier, airdrop_save_multiplier,

    /// <summary>
    /// The base names above run from 0 to 13 in order. Each alias takes the number of the name it
    /// is set to: oxygen_tank_size is 0, dash_power is 8 and relic_sales_percentage is 12.
    /// </summary>
    oxygen_tank_size = suffocation_time_max_multiplier,
    speed_multiplier = max_speed_multiplier,
    air_supply_percentage = shield_start_active,
    dash_power = plingplang_strength_multiplier,
    dash_timer_reduction_percentage = plingplang_cooldown_multiplier,
    magnet_range_multiplier = traction_loss_strafing,
    oxygen_consumption_multiplier = airdrop_save_multiplier,
    hazard_consumption_multiplier = plingplang_duration_multiplier,
    // Read by nothing.
    magnet_speed_multiplier = dash_cooldown_reduction,
    relic_sales_percentage = gold_multiplier,
    weight_loss_percentage = windgust_strength_multiplier,
    bad_pickup_time_multiplier = ice_jank
}
