/*
 * Colour gem. Start picks colour 1, 2 or 3, because integer Random.Range excludes its maximum, and
 * tints the child renderer. Collecting it reports that colour and hides it.
 */
using UnityEngine;
using System.Xml.Serialization;


public class pickup_colour : pickup_base {

	public ScoreColours Colour;

	public override void PickupAction(){
		
		events.CollectedColourGem(Colour);

		PickupDestruction();

	}
	
	void Start()
	{
		Colour = (ScoreColours)Random.Range(1, 4);;
		GetComponentInChildren<Renderer>().material.color = manager_materials.Colours[(int)Colour];
	}
}
