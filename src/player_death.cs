/*
 * Runs the player's death sequence. A hit from the death event (ignored when Immortal) or an
 * out-of-air event leads to PlayDeathAnimation, which starts a single delay coroutine guarded by
 * the shared player_controller.IsDead flag, spawns staggered particle bursts and sends three
 * analytics events. When the delay ends, PerformDeath requests the death screen and destroys the
 * object. Running out of air is first offered to a one-time air-drop rescue while the air-supply
 * upgrade multiplier is above zero. Two shield displays, found by tag in Awake and used by the
 * event handlers, show whether that rescue is still available.
 */
using System.Collections;
using UnityEngine;

public class player_death : MonoBehaviour
{
    private GameObject _shieldDisplay;
    private GameObject _shieldBackDisplay;
    /// <summary>
    /// Set when the one air-drop rescue is used, so CanHaveAirDrop stays false for the rest of this
    /// object's life.
    /// </summary>
    private bool _hasBeenAirDropRescued;

    public float SuffocationDeathTime = 0.5f;
    public float ExplosionDeathTime = 0.5f;
    public int NumberOfDeathExplosions = 5;
    public bool Immortal;

    private void Awake()
    {
        _shieldDisplay = GameObject.FindGameObjectWithTag("ShieldDisplay");
        _shieldBackDisplay = GameObject.FindGameObjectWithTag("ShieldBackDisplay");
    }

    void OnEnable()
    {
        // Both shields are shown only while a rescue is still possible, for example with an
        // air-supply upgrade and no rescue used yet.
        _shieldBackDisplay.SetActive(CanHaveAirDrop());
	    _shieldDisplay.SetActive(CanHaveAirDrop());

        events.OnPlayerHittingDeath += EventsOnOnPlayerHittingDeath;
        events.OnPlayerRunningOutOfAir += EventsOnOnPlayerRunningOutOfAir;
        events.OnGameStateChanging += EventsOnOnGameStateChanging;
    }

    private void EventsOnOnGameStateChanging(GameStates stateUpdate)
    {
        // Every state change refreshes the back shield. Reaching the win screen removes the player
        // object, and that removal also runs OnDisable.
        _shieldBackDisplay.SetActive(CanHaveAirDrop());
        if (stateUpdate == GameStates.winScreen)
        {
            Destroy(gameObject);
        }
    }

    private void EventsOnOnPlayerRunningOutOfAir()
    {
        PerformChoke();
    }

    private void EventsOnOnPlayerHittingDeath(SourcesOfDeath sourceOfDeath)
    {
        // The achievements below unlock before the Immortal check, so an immortal player still
        // earns them.
        switch(sourceOfDeath)
        {
            case SourcesOfDeath.DeadlyTile:
                MasterUtilities.UnlockAchievement("death_tile");
                break;
            case SourcesOfDeath.LaserTurret:
                MasterUtilities.UnlockAchievement("death_reddeath");
                break;
        }
        if(Immortal) {
            return;
        }
        // The enum's name is passed as the death type. A hit uses the explosion timing, not the
        // suffocation timing.
        PlayDeathAnimation(false, sourceOfDeath.ToString());
    }

    void OnDisable()
    {
        // Both displays are made visible again once this player goes away. The null checks cover
        // tagged objects that were not found or are already gone.
        if(_shieldDisplay != null) _shieldDisplay.SetActive(true);
        if (_shieldBackDisplay != null) _shieldBackDisplay.SetActive(true);

        events.OnPlayerHittingDeath -= EventsOnOnPlayerHittingDeath;
        events.OnPlayerRunningOutOfAir -= EventsOnOnPlayerRunningOutOfAir;
        events.OnGameStateChanging -= EventsOnOnGameStateChanging;
    }

    private void PlayDeathAnimation(bool playerChoked, string DeathType)
    {
        float AnimationDuration = ExplosionDeathTime;
        // With the defaults, both paths wait 0.5 s. Changing SuffocationDeathTime affects only the
        // choke path.
        if(playerChoked)AnimationDuration = SuffocationDeathTime;
        // Only the first call while the player is alive starts the delayed death. Later calls
        // during the delay still set IsDead and send the analytics again.
        if (player_controller.IsDead == false) {
            StartCoroutine(PerformDelay(AnimationDuration, playerChoked));
        }
        player_controller.IsDead = true;

        GoogleAnalytics.Client.CreateHit(GoogleAnalyticsHitType.EVENT);
        GoogleAnalytics.Client.SetEventCategory("gameplay");
        GoogleAnalytics.Client.SetEventAction("died");
        GoogleAnalytics.Client.SetEventLabel("Level");
        GoogleAnalytics.Client.SetEventValue(level_generator_controller.CurrentLevelDifficulty);
        GoogleAnalytics.Client.Send();

        GoogleAnalytics.Client.CreateHit(GoogleAnalyticsHitType.EVENT);
        GoogleAnalytics.Client.SetEventCategory("gameplay");
        GoogleAnalytics.Client.SetEventAction("died");
        GoogleAnalytics.Client.SetEventLabel("Score");
        GoogleAnalytics.Client.SetEventValue(screen_gamescore.CurrentScore);
        GoogleAnalytics.Client.Send();

        GoogleAnalytics.Client.CreateHit(GoogleAnalyticsHitType.EVENT);
        GoogleAnalytics.Client.SetEventCategory("gameplay");
        GoogleAnalytics.Client.SetEventAction("died");
        GoogleAnalytics.Client.SetEventLabel("Time");
        // Roll time is floored to whole seconds because the event value is an integer, so 12.9 s
        // is sent as 12.
        GoogleAnalytics.Client.SetEventValue(Mathf.FloorToInt(player_controller.RollDuration));
        GoogleAnalytics.Client.Send();
    }

    private IEnumerator PerformDelay(float time, bool PlayerChoked)
    {

        if(PlayerChoked)
        {
            StartCoroutine(ExplosionParticles(NumberOfDeathExplosions, OneShotParticles.BubblesExplosion));

        }else
        {
            StartCoroutine(ExplosionParticles(NumberOfDeathExplosions, OneShotParticles.SingleBoom));
        }

        // The particle coroutine runs alongside this wait, so the bursts and the countdown
        // overlap.
        yield return new WaitForSeconds(time);

        PerformDeath();
    }

    private IEnumerator ExplosionParticles(int explosions, OneShotParticles type)
    {
        // Bursts are spaced so that they span about one second. With 5 explosions they come 0.2 s
        // apart. With 0, the loop never runs.
        float delay = 1.0f/explosions;
        for (int i = 0; i < explosions; i++)
        {
            Vector3 pos = transform.position;
            pos.x += Random.Range(-0.3f, 0.3f);
            // Each burst is placed at z = +1 or z = -1 at random, in front of or behind the
            // player, and jittered up to 0.3 along x.
            pos.z = Random.value < 0.5 ? 1 : -1;
            events.RequestOneShotParticle(type, pos);
            yield return new WaitForSeconds(delay);
        }
    }

    private void PerformDeath()
    {
        // IsDead is cleared before the death screen is requested, so the next player starts out
        // alive.
        player_controller.IsDead = false;
        events.RequestGameStateChange(GameStates.deathscreen);
        events.PlayerDied();
        Destroy(gameObject);
    }

    private void PerformChoke()
    {
        if (CanHaveAirDrop())
        {
            _hasBeenAirDropRescued = true;
            // The rescue is taken before any death animation. Only the front shield is hidden
            // here; the back one updates on the next state change.
            events.DropAirDrop();
	        _shieldDisplay.SetActive(CanHaveAirDrop());
        }

        else
        {
            profile_manager.PlayerProfile.Metrics.AddSuffocations(1);

            PlayDeathAnimation(true, "Suffocation");
        }
    }

    private bool CanHaveAirDrop()
    {
        // True only while the air-supply multiplier is above zero and the single rescue has not
        // been used.
        return profile_manager.PlayerProfile.Stats.RequestMultiplier(UpgradeProperties.air_supply_percentage) > 0f && !_hasBeenAirDropRescued;
    }
}
