/*
 * Fades this renderer's material from fully transparent to opaque over fadeTime seconds and then
 * requests the given game state. The fade starts when the state changes to moveCameraToPlayer or
 * when a shield saves the player.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class player_fader : MonoBehaviour {

    public float fadeTime;

    private Renderer rendy;
	void Awake()
	{
	    rendy = GetComponent<Renderer>();
	}

    void OnEnable()
    {
        events.OnShieldSavingPlayer += EventsOnOnShieldSavingPlayer;
        events.OnGameStateChanging += EventsOnOnGameStateChanging;
    }

    private void EventsOnOnGameStateChanging(GameStates stateUpdate)
    {
        if (stateUpdate == GameStates.moveCameraToPlayer)
        {
            StartCoroutine(FadeMaterialIn(rendy, GameStates.play_game));
        }   
    }

    /// <summary>
    /// Requesting moveCameraToPlayer also triggers the state handler above, so two fades may run at
    /// once; each ends opaque, and the second play_game request is ignored as the state already
    /// holds it.
    /// </summary>
    private void EventsOnOnShieldSavingPlayer()
    {
        events.RequestGameStateChange(GameStates.moveCameraToPlayer);

        StartCoroutine(FadeMaterialIn(rendy, GameStates.play_game));
    }

    void OnDisable()
    {
        events.OnShieldSavingPlayer -= EventsOnOnShieldSavingPlayer;
        events.OnGameStateChanging -= EventsOnOnGameStateChanging;
    }

    private IEnumerator FadeMaterialIn(Renderer r, GameStates request)
    {
        // The ticker climbs by rate × frame time. With a fadeTime of 0.5 the rate is 2, so the
        // fade takes about 0.5 s.
        float rate = 1.0f/fadeTime;
        float ticker = 0.0f;
        Color start = r.material.color;
        // The RGB values are kept and only alpha animates, from 0 to 1.
        Color end = new Color(start.r, start.g, start.b, 1.0f);
        start = new Color(start.r, start.g, start.b, 0.0f);
        r.material.color = start;
        while (ticker < 1.0f)
        {
            r.material.color = Color.Lerp(start, end, ticker);
            ticker += Time.deltaTime*rate;
            yield return null;
        }
        // The loop stops with the ticker at 1 or above, before its last lerp reaches 1, so full
        // opacity is set explicitly before the state request.
        r.material.color = end;
        events.RequestGameStateChange(request);
    }
}
