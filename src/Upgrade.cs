using UnityEngine;

/// <summary>
/// One shop entry; its effects are indexed by UpgradeProperties value.
/// </summary>
public class Upgrade
{
    public int ID { get; private set; }
    public string Name { get; private set; }
    public string Description { get; private set; }
    public float[] Properties { get; private set; } 
    public int GoldCost { get; private set; }

    public Upgrade(int id, string name, string desc, int goldcost)
    {
        ID = id;
        Name = name;
        Description = desc;
        GoldCost = goldcost;
        // One slot per UpgradeProperties value, so each value must be below 14; effects never set
        // stay 0.
        Properties = new float[14];
    }

    public void AddProperty(UpgradeProperties prop, float value)
    {
        Properties[(int)prop] = value;
    }
}
