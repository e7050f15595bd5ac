/*
 * Shows Unity Ads videos from one persistent object and passes the result to whichever caller
 * asked last. Awake keeps the first instance, starts the ads service and destroys any duplicate.
 * Each ShowAd overload stores either a pair of UnityEvents or a bool callback in shared fields,
 * and AdCallbackhandler reads those fields when the ad ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Advertisements;

public class AdManager : MonoBehaviour {
    static AdManager _instance = null;

    public static AdManager Instance{
        get{
            // Falls back to a scene search when no Awake has registered an instance yet, so this
            // returns null if no AdManager exists in the loaded scenes.
            if (_instance == null){
                _instance = FindObjectOfType<AdManager>();

            }
            return _instance;
        }
    }

    /// <summary>
    /// These hold the handlers of the latest ShowAd call. Each call overwrites all three, so an
    /// earlier request still waiting on an ad loses its callbacks.
    /// </summary>
    UnityEvent rewardEvent;
    UnityEvent adFailedEvent;
    System.Action<bool> rewardAction = null;

    private void Awake(){
        if (_instance && _instance != this){
            Destroy(gameObject);
        }else{
            _instance = this;
            Advertisement.Initialize(GlobalVariable.unityAdID, false);
            DontDestroyOnLoad(gameObject);
        }
    }

    public void ShowAd(UnityEvent returnEvent,UnityEvent errorEvent, string placementId = ""){
        rewardEvent = returnEvent;
        adFailedEvent = errorEvent;
        rewardAction = null;

        // An empty placement is passed on as null. If no ad is ready, nothing is shown and no
        // handler is ever called.
        if (string.Equals(placementId, string.Empty)){
            placementId = null;
        }
        ShowOptions option = new ShowOptions();
        option.resultCallback = AdCallbackhandler;
        if (Advertisement.IsReady(placementId)){

            Advertisement.Show(placementId, option);
        }
    }

    public void ShowAd(System.Action loadFunction, System.Action<bool> returnvalue, string placementId =""){
        rewardAction = returnvalue;
        rewardEvent = null;
        adFailedEvent = null;
        if (string.Equals(placementId, string.Empty))
        {
            placementId = null;
        }
        ShowOptions option = new ShowOptions();
        option.resultCallback = AdCallbackhandler;
        if (Advertisement.IsReady(placementId))
        {
            // loadFunction runs only when an ad is ready, just before Show.
            loadFunction();
            Advertisement.Show(placementId, option);
        }
    }

    private void AdCallbackhandler(ShowResult result){
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("Unity Ads Finished");
                if (rewardEvent != null)
                {
                    rewardEvent.Invoke();
                }else if(rewardAction != null){
                    rewardAction(true);
                }
                break;
            // Failed and Skipped fire only adFailedEvent. After the Action overload that field is
            // null, so the bool callback hears nothing.
            case ShowResult.Failed:
                if (adFailedEvent != null)
                {
                    adFailedEvent.Invoke();
                }
                break;
            case ShowResult.Skipped:
                if (adFailedEvent != null)
                {
                    adFailedEvent.Invoke();
                }
                break;
        }
    }

    IEnumerator WaitForAd(){
        float currentTimeScale = Time.timeScale;
        Time.timeScale = 0f;

        yield return null;

        while (Advertisement.isShowing){
            yield return null;
        }

        Time.timeScale = currentTimeScale;
    }
}
