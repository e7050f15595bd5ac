// Stand-in for the Unity Ads service: there is no ad network. After Initialize an ad is ready; an ad that is
// shown ends on the next frame with the viewer's result, finished unless viewerResult says otherwise.
using System;
using System.Collections;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        static AdPlayer player;
        // How the viewer ends the ads that are shown: watches to the end, skips, or the ad fails.
        public static ShowResult viewerResult = ShowResult.Finished;
        public static bool isShowing { get; private set; }

        public static void Initialize(string gameId, bool testMode)
        {
            Debug.Log("Advertisement initialized with game id " + gameId);
            isShowing = false;
            player = new GameObject("Advertisement").AddComponent<AdPlayer>();
            Object.DontDestroyOnLoad(player.gameObject);
        }

        public static bool IsReady(string placementId) => player && !isShowing;

        public static void Show(string placementId, ShowOptions options)
        {
            isShowing = true;
            player.StartCoroutine(play(options));
        }

        static IEnumerator play(ShowOptions options)
        {
            yield return null;
            isShowing = false;
            options.resultCallback?.Invoke(viewerResult);
        }

        class AdPlayer : MonoBehaviour { }
    }
}
