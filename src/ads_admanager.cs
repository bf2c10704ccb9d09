/*
 * Plays the "video" ad placement when an ad is requested and pays a reward based on the result. A
 * finished view pays 1, a skip pays 0.5 and a failure pays nothing. CompletedAdPlay is raised for
 * all three results, but when no ad is ready nothing happens at all.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;

public class ads_admanager : MonoBehaviour {





    void OnEnable()
    {
        events.OnRequestingAdPlay += EventsOnOnRequestingAdPlay;

    }

    void EventsOnOnRequestingAdPlay()
    {
        if (Advertisement.IsReady("video"))
        {
            // The flag is set only when an ad is actually about to be shown.
            StateManager.ShowingAds = true;
            var options = new ShowOptions {resultCallback = HandleShowResult};
            Advertisement.Show("video", options);

        }

    }




    void HandleShowResult (ShowResult result)
    {
        switch (result)
        {
        case ShowResult.Finished:
            Debug.Log ("The ad was successfully shown.");
                // Waits two frames' worth of seconds, using deltaTime at callback time (about
                // 0.033 s at 60 fps), before unlocking the achievement.
                StartCoroutine(DelayAd(Time.deltaTime * 2));
                profile_manager.GiveAdvertReward(1);
        
            break;
        case ShowResult.Skipped:
           profile_manager.GiveAdvertReward(.5f);
            Debug.Log ("The ad was skipped before reaching the end.");
            break;
        case ShowResult.Failed:
            Debug.LogError ("The ad failed to be shown.");
            break;
        }
        events.CompletedAdPlay();




    }


    IEnumerator DelayAd(float delay)
    {

        yield return new WaitForSeconds(delay);

            MasterUtilities.UnlockAchievement("ad_complete") ;

    }










    void OnDisable () {

        events.OnRequestingAdPlay -= EventsOnOnRequestingAdPlay;

    }



}
