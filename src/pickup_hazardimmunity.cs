/*
 * When collected, raises the hazard immunity event with Immunityduration, then hides itself.
 */
using System.Xml.Serialization;
using UnityEngine;
public class pickup_hazardimmunity : pickup_base {

	public float Immunityduration = 20;


	public override void PickupAction(){
		
		events.PlayerHitHazardImmunity(Immunityduration);
		PickupDestruction();
	}




}
