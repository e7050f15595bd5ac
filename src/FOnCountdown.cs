/*
 * Defines the payloads for a countdown match and one entry point that starts it, handing every
 * callback on to FOnCountdownSimulation. The three ref parameters are assigned by that call, so
 * the caller gets back the delegates it later invokes to add its own score, to end the countdown
 * and to report a sudden exit.
 */
using UnityEngine;

public static class FOnCountdown
{
    public class PlayerAddScoreInformation
    {
        public int addtionalScore;
        public bool isHeadShot;
    }

    public class CompetitorScoreInformation
    {
        public int score;
        public int comboPoint;
    }

    public class CountdownStartInformation
    {
        public float prepareTime;
    }

    public class CountdownFinishInformation
    {
        public int playerTotalScore;
        public int headshots;
        public int competitorTotalScore;
        public int rank;
    }

    public static void StartGame(System.Action<CountdownStartInformation> _StartGame, ref System.Action<PlayerAddScoreInformation> PlayerAddScore, System.Action<CompetitorScoreInformation> CompetitorScore, ref System.Action ExitCountdown, System.Action<CountdownFinishInformation> CountdownFinish, ref System.Action CheatDetect, System.Action CancelWaitingResult)
    {
        FOnCountdownSimulation.StartGame(_StartGame, ref PlayerAddScore, CompetitorScore, ref ExitCountdown, CountdownFinish, ref CheatDetect, CancelWaitingResult);
    }
}
