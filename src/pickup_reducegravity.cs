/*
 * When collected, asks for reduced gravity with ReductionDuration and GravityMultiplier, plays the
 * gravity sound, then hides itself.
 */
using UnityEngine;
using System.Xml.Serialization;

public class pickup_reducegravity : pickup_base {

	public float ReductionDuration = 20;
	public float GravityMultiplier = 0.4f;


	public override void PickupAction(){
		
		events.PlayerHitGravityReduction(ReductionDuration,GravityMultiplier);
        events.RequestOneShotSFX(OneShotSFX.Gravity, transform.position);

        PickupDestruction();
	}




}
