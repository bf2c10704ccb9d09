/*
 * Adds its fixed Value as points when collected, then hides its graphics. EnableGraphics only
 * calls the base version.
 */
using System.Xml.Serialization;
using UnityEngine;
public class pickup_points : pickup_base {

	public int Value;

	public override void PickupAction(){
		
		events.AddPoints(Value);
		PickupDestruction();
	}


	public override void EnableGraphics()
	{
		base.EnableGraphics();
	}


}
