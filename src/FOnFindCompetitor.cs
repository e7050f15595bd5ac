/*
 * Declares the search request and pairing result for finding an opponent and forwards the search
 * to FOnFindCompetitorSimulation. That call fills in onCancelWaiting through the ref parameter,
 * giving the caller a delegate that stops the search.
 */
using UnityEngine;
using System;

public static class FOnFindCompetitor
{
    public static float findTime = 0.5f;

    [Serializable]
    public class FindCompetitorInformation
    {

        public Type playMode;
        public BetType betType;

        [Serializable]
        public enum Type
        {
            Survival,
            Countdown
        }

        [Serializable]
        public enum BetType
        {
            Single,
            All_in
        }
    }
    public class PairedInformation
    {
        public string opponentName;
        public int betCoin;
    }


    public static void findCompetitor(FOnFindCompetitor.FindCompetitorInformation _findInformation, Action<PairedInformation> onFoundCompetitor, Action onFailToFind, ref Action onCancelWaiting)
    {
        FOnFindCompetitorSimulation.findCompetitor(_findInformation, onFoundCompetitor, onFailToFind, ref onCancelWaiting);
    }
}
