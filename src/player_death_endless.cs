/*
 * Ends an endless run in one of two ways: a death event, or the object moving beyond ±RightMost on
 * x while the game is in ActiveState. A death event starts four particle bursts 0.2 s apart and a
 * 1.5 s delay that unlocks an achievement, sends analytics and sets IsDead before calling Kill.
 * Kill grants depth achievements, clears IsDead, requests CallOnDeath and destroys the object.
 */
using System;
using System.Collections;
using UnityEngine;

public class player_death_endless : MonoBehaviour
{

    public GameStates ActiveState;
    public GameStates CallOnDeath;

    /// <summary>
    /// Half-width of the play area. An x above 8.5 or below -8.5 ends the run at once.
    /// </summary>
    public float RightMost = 8.5f;

    void OnEnable()
    {
        events.OnPlayerHittingDeath += EventsOnOnPlayerHittingDeath;
    }

    private void EventsOnOnPlayerHittingDeath(SourcesOfDeath sourceOfDeath)
    {
        // Every death event starts a fresh pair of coroutines.
        StartCoroutine(DelayDeath());
        StartCoroutine(Explosions(4, OneShotParticles.SingleBoom, 0.2f));
    }

    void OnDisable()
    {

        events.OnPlayerHittingDeath -= EventsOnOnPlayerHittingDeath;
    }

    private void Kill()
    {
        CheckDeathFloorAchievement(transform.position);
        player_controller.IsDead = false;
        events.RequestGameStateChange(CallOnDeath);
        Destroy(gameObject);
    }

    private IEnumerator DelayDeath()
    {
        MasterUtilities.UnlockAchievement("pit_death");

        GoogleAnalytics.Client.CreateHit(GoogleAnalyticsHitType.EVENT);
        GoogleAnalytics.Client.SetEventCategory("gameplay");
        GoogleAnalytics.Client.SetEventAction("died_endless");
        GoogleAnalytics.Client.SetEventLabel("Time");
        GoogleAnalytics.Client.SetEventValue(Mathf.FloorToInt(player_controller.RollDuration));
        GoogleAnalytics.Client.Send();

        GoogleAnalytics.Client.CreateHit(GoogleAnalyticsHitType.EVENT);
        GoogleAnalytics.Client.SetEventCategory("gameplay");
        GoogleAnalytics.Client.SetEventAction("died_endless");
        GoogleAnalytics.Client.SetEventLabel("Score");
        GoogleAnalytics.Client.SetEventValue(screen_gamescore.CurrentScore);
        GoogleAnalytics.Client.Send();

        // IsDead stays true for the whole 1.5 s wait, until Kill resets it.
        player_controller.IsDead = true;
        yield return new WaitForSeconds(1.5f);
        Kill();
    }

    private void CheckDeathFloorAchievement(Vector3 pos)
    {
        // The thresholds are cumulative. Dying on floor 60 unlocks both pit_25 and pit_50; floor
        // 200 unlocks all four.
        int floor = MasterUtilities.PositionToFloor(pos);

        if (floor >= 25)
        {
            MasterUtilities.UnlockAchievement("pit_25");
        }
        if (floor >= 50)
        {
            MasterUtilities.UnlockAchievement("pit_50");
        }
        if (floor >= 100)
        {
            MasterUtilities.UnlockAchievement("pit_100");
        }
        if (floor >= 200)
        {
            MasterUtilities.UnlockAchievement("pit_200");
        }
    }

    private IEnumerator Explosions(int explosions, OneShotParticles type, float delay)
    {
        for (int i = 0; i < explosions; i++)
        {
            Vector3 pos = transform.position;
            pos.x += UnityEngine.Random.Range(-0.3f, 0.3f);
            events.RequestOneShotParticle(type, pos);
            yield return new WaitForSeconds(delay);
        }
    }

    void Update()
    {
        // The unbraced nested if means the bounds are tested only in ActiveState. Leaving the
        // bounds calls Kill directly, with no delay or explosions.
        if(StateManager.CurrentGameState == ActiveState)
        if(transform.position.x > RightMost || transform.position.x < -RightMost)
        {
            Kill();
        }
    }
}
