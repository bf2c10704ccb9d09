/*
 * Drives a warning light and a gas alarm. A frame with Pulsate set swaps the colour from ColourA
 * to ColourB and back every PulseDuration seconds and keeps the alarm playing. Other frames set
 * the colour from the player's floor and stop the alarm. Pulsate is cleared at the end of every
 * LateUpdate, so a caller such as player_oxygen.ReduceOxygen must set it again each frame for the
 * pulsing to continue.
 */
using UnityEngine;

public class player_light_green : MonoBehaviour
{
    public static player_light_green instance;

    public float PulseDuration;
    public bool Pulsate;
    public int ActivateLightOnFloor = 3;

    private float _pulseTimer;
    private float _pulseRate;

    public Color ColourA;
    public Color ColourB;

    private Color _currentTarget;
    private Color _currentStart;

    private Renderer theRenderer;

    public AudioSource gasalarm;
    public float gasalarmstartingvolume;

    // Use this for initialization
    void Awake()
    {
        // The static instance points at the last light to run Awake.
        instance = this;
        theRenderer = GetComponent<Renderer>();

        // A PulseDuration of 1 gives a rate of 1, so one colour swap takes about one second.
        _pulseRate = 1.0f / PulseDuration;

        _pulseTimer = 0.0f;
        _currentStart = ColourA;
        _currentTarget = ColourB;
        gasalarmstartingvolume = gasalarm.volume;
    }

    void LateUpdate()
    {
       
        if (Pulsate)
        {
            


            if (_pulseTimer < 1.0f)
            {
                theRenderer.material.color = Color.Lerp(_currentStart, _currentTarget, _pulseTimer);

                _pulseTimer += Time.deltaTime * _pulseRate;
            }
            else
            {
                _pulseTimer = 0.0f;
                SetCurrentTarget();
            }
            if (!gasalarm.isPlaying)
            {
                // Alarm volume is the starting volume scaled by the saved sfx_slider preference.
                // PlayerPrefs returns 0 when that key is missing.
                gasalarm.volume = gasalarmstartingvolume * PlayerPrefs.GetFloat("sfx_slider");
                gasalarm.Play();
            }
        }
        else
        {
            if (player_controller.CurrentPlayerFloor < ActivateLightOnFloor)
            {
                // With ActivateLightOnFloor at 10 and the player on floor 5, the colour is halfway
                // from black to ColourA. With the default of 3, no floor is both below 3 and above
                // 3, so the light stays black below floor 3.
                if (player_controller.CurrentPlayerFloor > 3)
                {
                    theRenderer.material.color = Color.Lerp(Color.black, ColourA, (float)player_controller.CurrentPlayerFloor / (float)ActivateLightOnFloor);
                }
                else
                {
                    theRenderer.material.color = Color.black;
                }


            }
            else
            {
                theRenderer.material.color = ColourA;
            }

            _pulseRate = 1.0f / PulseDuration;

            // Resetting the timer makes the next pulse start a fresh cycle. The start and target
            // colours keep whatever order they had.
            _pulseTimer = 0.0f;

            if (gasalarm.isPlaying)
            {
                gasalarm.Stop();
            }
        }
        // Cleared every frame, as described above.
        Pulsate = false;
    }

    public void SetPulseState(bool state)
    {
        Pulsate = state;
    }

    private void SetCurrentTarget()
    {
        // Swaps start and target so the next cycle runs back the other way.
        _currentStart = _currentStart == ColourA ? ColourB : ColourA;
        _currentTarget = _currentTarget == ColourA ? ColourB : ColourA;
    }
}
