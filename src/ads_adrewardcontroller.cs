/*
 * Shows the ad-offer objects on win and death screens only when ads are supported and a 60-second
 * cooldown has passed. Every other state, and any ad request, hides them.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class ads_adrewardcontroller : MonoBehaviour {



    public GameObject[] TheComponents;
    private float _nextAdTime=0;


	void OnEnable () {
        Debug.Log("ad state: " + Advertisement.isSupported);
		events.OnGameStateChanging +=EventsOnOnGameStateChanging;
        events.OnRequestingAdPlay +=EventsOnOnRequestingAdPlay;
		

	}

void EventsOnOnRequestingAdPlay()
{
SetComponentsState(false);
}



	void EventsOnOnGameStateChanging (GameStates stateUpdate)
	{
if ((stateUpdate==GameStates.winScreen)||(stateUpdate==GameStates.deathscreen) || (stateUpdate==GameStates.randomgame_deathscreen))
{
Debug.Log("ad state: " + Advertisement.isSupported+ " time is "+Time.time +" nextime is "+_nextAdTime);
// _nextAdTime starts at 0, so the first qualifying screen passes once any time has gone by.
if (Time.time>_nextAdTime)
{
   SetComponentsState(Advertisement.isSupported);

}
else
{
    SetComponentsState(false);
}

}
else
{
SetComponentsState(false);
}


	}

	void OnDisable () {
		events.OnGameStateChanging -=EventsOnOnGameStateChanging;
        events.OnRequestingAdPlay -= EventsOnOnRequestingAdPlay;
        

	}


void SetComponentsState(bool enabling)
{

    for (int i = 0; i < TheComponents.Length; i++)
    {

        TheComponents[i].SetActive(enabling);

    }

if (enabling)
{
    // The cooldown starts when the offer is shown, not when an ad plays. If it is shown at 100 s,
    // an offer screen at 150 s stays hidden and one at 161 s shows.
    _nextAdTime = Time.time + 60;
}




}


}
