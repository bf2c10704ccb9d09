/*
 * Touching this item raises a generic player death event, then hides it.
 */
using UnityEngine;
using System.Xml.Serialization;

public class pickup_killer : pickup_base {


	public override void PickupAction(){
		
		events.PlayerHitDeath(SourcesOfDeath.Generic);

		PickupDestruction();
	}




}
