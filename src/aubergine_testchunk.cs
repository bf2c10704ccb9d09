/*
 * Keeps chunk hidden until prepare_game, then shows it and spawns a copy of Instantiator at (0,
 * 0.5, 0). Death and win screens hide chunk again.
 */
using UnityEngine;

public class aubergine_testchunk : MonoBehaviour
{

    public GameObject chunk;
    public GameObject Instantiator;

    private GameStates _lastGameState;


    void OnEnable ()
    {

                    chunk.SetActive(false);

        events.OnGameStateChanging +=EventsOnOnGameStateChanging;
    }





void EventsOnOnGameStateChanging(GameStates stateUpdate)
{
    // Repeats of the same state are ignored, so one prepare_game spawns only once. The field
    // starts at the enum's default, so a first event with that value is skipped too.
    if (_lastGameState == stateUpdate)
    {
        return;
    }

    if (stateUpdate == GameStates.prepare_game)
    {
        chunk.SetActive(true);
        Instantiate(Instantiator, new Vector3(0,.5f,0), Quaternion.identity);

    }
    if ((stateUpdate == GameStates.deathscreen)||(stateUpdate == GameStates.winScreen))
    {
        chunk.SetActive(false);

    }

    _lastGameState = stateUpdate;
}





    void OnDisable ()
    {
        events.OnGameStateChanging -=EventsOnOnGameStateChanging;
    }
}
