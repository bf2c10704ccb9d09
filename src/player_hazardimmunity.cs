/*
 * Keeps a shared immunity countdown. Each immunity event adds its duration to the static
 * BadPickupImmunity, and Update subtracts the frame time while the value is above zero.
 */
using UnityEngine;

public class player_hazardimmunity : MonoBehaviour
{
    public static float BadPickupImmunity;

    void OnEnable()
    {
        events.OnPlayerHittingHazardImmunity += EventsOnOnPlayerHittingHazardImmunity;
    }

    private void EventsOnOnPlayerHittingHazardImmunity(float duration)
    {
        // Durations stack: two 2 s pickups give 4 s.
        BadPickupImmunity += duration;
    }

    void OnDisable()
    {
        events.OnPlayerHittingHazardImmunity -= EventsOnOnPlayerHittingHazardImmunity;
    }

    // Update is called once per frame
    private void Update()
    {
        if(BadPickupImmunity > 0.0f)
        {
            // The last tick can leave the value slightly below zero. Readers should treat anything
            // at or below zero as no immunity.
            BadPickupImmunity -= Time.deltaTime;
        }
    }
}
