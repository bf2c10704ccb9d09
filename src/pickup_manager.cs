/*
 * Keeps a static list of pickups and drives them by calling UpdateMe on each one every frame. When
 * the game state changes to playerappearing, it replaces the list with every pickup_base found in
 * the scene. Awake starts the list empty, so Update can run before the first refill.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

public class pickup_manager : MonoBehaviour {

	public static List<pickup_base> Pickies;


	void Awake(){
		Pickies = new List<pickup_base>();
	}

	void OnEnable(){
		events.OnGameStateChanging += EventsOnOnGameStateChanging;
	}

	void EventsOnOnGameStateChanging(GameStates stateUpdate){
		if (stateUpdate == GameStates.playerappearing)
		{
			// FindObjectsOfType returns only active objects. A pickup that is inactive at this
			// moment stays off the list until the next playerappearing.
			Pickies = FindObjectsOfType<pickup_base>().ToList();
					

		}
	}
	void OnDisable()
	{
		events.OnGameStateChanging -= EventsOnOnGameStateChanging;

	}

	// Update is called once per frame
	void Update ()
	{
		int cnt = Pickies.Count;
		for (int i = 0; i < cnt; i++)
		{
			Pickies[i].UpdateMe();
		}

	}
}
