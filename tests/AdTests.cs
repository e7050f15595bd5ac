/*
 * Drives the ad flow one host frame at a time: AdManager start-up, GlobalFunction.saveMeRequest
 * and GlobalFunction.itemVideoRewardAds. Each callback is recorded by name in calls, and the tests
 * assert the order. The ad's outcome is chosen by setting the static Advertisement.viewerResult
 * before a request. Tests that change that outcome set it back to Finished, so that later tests
 * are not affected. The banner tests read the last line of the inherited logs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Events;
using Xunit;

public class AdTests : GameTest
{
    /// <summary>
    /// Names of the callbacks that ran, in the order they ran, for the whole of one test.
    /// </summary>
    readonly List<string> calls = new List<string>();

    /// <summary>
    /// Builds an event whose one listener appends name to calls. The tests can then tell which of a
    /// request's two events fired.
    /// </summary>
    UnityEvent call(string name)
    {
        var e = new UnityEvent();
        e.AddListener(() => calls.Add(name));
        return e;
    }

    /// <summary>
    /// Runs one frame after adding the manager. Its start-up, and any task continuation it queues
    /// on the main thread, are then done before the test goes on.
    /// </summary>
    void startAds()
    {
        new GameObject("AdManager").AddComponent<AdManager>();
        Host.frame();
    }

    [Fact]
    public void adManagerInitialisesTheAdsOnce()
    {
        startAds();
        // A second manager made after the first is gone by the next frame: a destroyed Object
        // converts to false. The init message is still logged exactly once.
        var copy = new GameObject("AdManager").AddComponent<AdManager>();
        Host.frame();
        Assert.False(copy);
        Assert.True(AdManager.Instance);
        Assert.Single(logs, "Advertisement initialized with game id " + GlobalVariable.unityAdID);
    }

    // A script of the same scene that reads AdManager.Instance in its Awake, before the manager's own.
    class EarlyAdReader : MonoBehaviour
    {
        void Awake() => _ = AdManager.Instance;
    }

    [Fact]
    public void anEarlyReaderKeepsTheOnlyAdManager()
    {
        // The parent stays inactive while both children are added, so neither Awake runs until
        // SetActive(true). Reader is added first, so its Awake reads AdManager.Instance before the
        // manager's own Awake has run.
        var scene = new GameObject("Scene");
        scene.SetActive(false);
        child(scene, "Reader").AddComponent<EarlyAdReader>();
        child(scene, "AdManager").AddComponent<AdManager>();
        scene.SetActive(true);
        Host.frame();
        GlobalFunction.saveMeRequest(call("reward"), call("failed"));
        Host.frame();
        // A single "reward" shows that exactly one manager answered the request, and that no
        // "failed" came with it.
        Assert.Equal(new[] { "reward" }, calls);
    }

    [Fact]
    public void saveMeRewardsAFinishedAdAndFailsTheOthers()
    {
        startAds();
        // Finished gives the reward event; Skipped and Failed both give the failed event, one
        // entry per request.
        foreach (var result in new[] { ShowResult.Finished, ShowResult.Skipped, ShowResult.Failed })
        {
            Advertisement.viewerResult = result;
            GlobalFunction.saveMeRequest(call("reward"), call("failed"));
            Host.frame();
        }
        Advertisement.viewerResult = ShowResult.Finished;
        Assert.Equal(new[] { "reward", "failed", "failed" }, calls);
    }

    [Fact]
    public void itemVideoLoadsThenRewardsAFinishedAdOnly()
    {
        startAds();
        // "load False" shows that the load callback runs before the ad is showing. A finished ad
        // then calls the action with true.
        GlobalFunction.itemVideoRewardAds(() => calls.Add("load " + Advertisement.isShowing), ok => calls.Add("action " + ok));
        Host.frame();
        Assert.Equal(new[] { "load False", "action True" }, calls);
        Advertisement.viewerResult = ShowResult.Skipped;
        GlobalFunction.itemVideoRewardAds(() => calls.Add("load"), ok => calls.Add("action " + ok));
        Host.frame();
        Advertisement.viewerResult = ShowResult.Finished;
        // A skipped item video still runs the load callback, but it calls the action neither with
        // true nor with false.
        Assert.Equal(new[] { "load False", "action True", "load" }, calls);
    }

    [Fact]
    public void aSecondRequestTakesOverTheFirstAdsResult()
    {
        startAds();
        // Both requests are made before any frame runs. Only the second request's action gets the
        // result; neither of the save-me events fires.
        GlobalFunction.saveMeRequest(call("reward"), call("failed"));
        GlobalFunction.itemVideoRewardAds(() => calls.Add("load"), ok => calls.Add("action " + ok));
        Host.frame();
        Assert.Equal(new[] { "action True" }, calls);
    }

    [Fact]
    public void showAdsShowsAndHidesTheBanner()
    {
        // logs[^1] is the most recent log line, written by the showAds call just before it.
        GlobalFunction.showAds(true);
        Assert.Equal("Banner shown: " + GlobalVariable.AD_IMAGE_BACKEND, logs[^1]);
        GlobalFunction.showAds(false);
        Assert.Equal("Banner hidden: " + GlobalVariable.AD_IMAGE_BACKEND, logs[^1]);
    }

    [Fact]
    public void bannerHeightFitsTheScreen() => Assert.Equal(150f, GlobalFunction.GetBannerAdsPixelHeight());
}
