/*
 * Relic pickup. The first collection sends a relic built from its name, value and final flag, asks
 * for a top notification, and plays a win jingle unless the relic is final. Later touches only
 * hide the graphics again. relic is a small record whose values are set once in its constructor.
 */
using System.Xml.Serialization;
using UnityEngine;
public class pickup_relic : pickup_base {
	public string RelicName;
    public string RelicDescription;
	public int RelicValue;
	public bool isFinalRelic;

    public int RelicListIndex;

	/// <summary>
	/// Set once and never cleared in this class, so the relic event fires at most once per
	/// instance.
	/// </summary>
	bool hasbeenpickedup;

	public override void PickupAction(){

        if (!hasbeenpickedup)
        {
            events.PlayerHitRelic(new relic(RelicName, RelicValue, isFinalRelic));
            events.RequestTopNotification("Relic acquired!");

            if(!isFinalRelic){
                events.RequestOneShotSFX(OneShotSFX.WinJingle, transform.position);
            }
            hasbeenpickedup = true;
        }
		PickupDestruction();
	}




}


public class relic
{
    public relic( string name, int value, bool final)
    {
        Name = name;
        Value = value;
        isFinalRelic = final;
    }

    public int Value
    {
        get;
        private set;
    }

    public string Name
    {
        get;
        private set;
    }

    public bool isFinalRelic
    {
        get;
        private set;
    }
}
