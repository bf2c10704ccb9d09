/*
 * Drives a tk2d sprite overlay whose alpha pulses between two levels while a pulse is requested,
 * and hides it otherwise. Awake builds three colours from the sprite's own colour (minimum alpha,
 * maximum alpha and fully transparent) and hides the renderer. The pulse advances only in
 * LateUpdate, which clears Pulsate at the end of every frame. The overlay therefore keeps pulsing
 * only while SetPulseState or the gas-cloud entry handler sets Pulsate again each frame. Player
 * death and the win and death states turn it off and hide it at once.
 */
using UnityEngine;

public class screen_bloodoverlay : MonoBehaviour
{
    public static screen_bloodoverlay instance;

    public float MinAlphaValue;
    public float MaxAlphaValue;
    public float PulseDuration;

    private float _pulseTimer = 0f;
    private float _pulseRate;
    private Color ColourA;
    private Color ColourB;
    private Color ColourT;
    private Color _currentTarget;
    private Color _currentStart;
    public bool Pulsate;
    
    private tk2dSprite theSprite;
    private Renderer theRenderer;

    // Use this for initialization  
    private void OnEnable()
    {
        instance = this;
        // Uses theSprite, which Awake caches; Unity runs Awake before the first OnEnable.
        theSprite.color = ColourT;
        // Lerp progress per second. A PulseDuration of 0.5 gives 2, so one swing between the two
        // alphas takes 0.5 s.
        _pulseRate = 1 / PulseDuration;
        _pulseTimer = 0f;
        events.OnPlayerDying += EventsOnOnPlayerDying;
        events.OnGameStateChanging += EventsOnOnGameStateChanging;
    }

    private void EventsOnOnGameStateChanging(GameStates stateUpdate) 
    {
        if (stateUpdate == GameStates.winScreen || stateUpdate == GameStates.deathscreen)
        {
            Pulsate = false;
            SetSpriteEnabledState(false);
        }
    }

    private void EventsOnOnPlayerDying()
    {
        Pulsate = false;
        SetSpriteEnabledState(false);
    }

    private void EventsOnOnPlayerExitingGasCloud()
    {
        Pulsate = false;
    }

    public void EventsOnOnPlayerEnteringGasCloud()
    {
        Pulsate = true;
        SetSpriteEnabledState(true);
        theSprite.color = ColourT;
        _pulseRate = 1 / PulseDuration;
        _pulseTimer = 0f;
        SetCurrentTarget();
    }

    private void OnDisable()
    {
        events.OnPlayerDying -= EventsOnOnPlayerDying;
        events.OnGameStateChanging -= EventsOnOnGameStateChanging;
    }

    private void Awake()
    {
        theSprite = GetComponent<tk2dSprite>();
        theRenderer = GetComponent<Renderer>();
        ColourA = theSprite.color;
        ColourB = theSprite.color;
        ColourT = theSprite.color;
        ColourA.a = MinAlphaValue;
        ColourB.a = MaxAlphaValue;
        ColourT.a = 0;
        SetSpriteEnabledState(false);
    }
    

    // Update is called once per frame
    private void LateUpdate()
    {
        if (Pulsate)
        {
            if (!CheckSpriteEnabledstate())
            {
                SetSpriteEnabledState(true);
            }

            // _pulseTimer runs from 0 to 1 for each swing. When it reaches 1 it restarts, and
            // SetCurrentTarget switches to the other alpha, so the alpha swings minimum, maximum,
            // minimum and so on.
            if (_pulseTimer < 1f)
            {
                theSprite.color = Color.Lerp(_currentStart, _currentTarget, _pulseTimer);
                _pulseTimer += (Time.deltaTime * _pulseRate);
            }
            else
            {
                _pulseTimer = 0f;
                SetCurrentTarget();
            }
        }
        else
        {
            // Runs only on the first frame with no request while the renderer is still on. It
            // hides the sprite and rewinds it to transparent, so the next pulse fades in from
            // alpha 0.
            if (CheckSpriteEnabledstate())
            {
                SetSpriteEnabledState(false);
                theSprite.color = ColourT;
                _pulseRate = 1 / PulseDuration;
                _pulseTimer = 0f;
                SetCurrentTarget();
            }
        }

        // reset 
        Pulsate = false;
    }

    public void SetPulseState(bool state)
    {
        Pulsate = state;
    }

    private void SetCurrentTarget()
    {
        _currentStart = theSprite.color;
        // Switches the target between the minimum-alpha and maximum-alpha colours. The start is
        // the colour the sprite shows now, so each swing begins from where the last one stopped.
        _currentTarget = (_currentTarget == ColourA) ? ColourB : ColourA;
    }

    private void SetSpriteEnabledState(bool state)
    {
        theRenderer.enabled = state;    
    }

    private bool CheckSpriteEnabledstate()
    {
        return theRenderer.enabled;
    }
}
