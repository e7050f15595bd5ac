/*
 * Declares the payloads for a survival match and forwards StartGame to FOnSurvivalSimulation. The
 * three delegates are passed by ref, so whatever FOnSurvivalSimulation assigns to them reaches the
 * caller, who invokes them later during the match to add score, leave the match or report
 * cheating.
 */
using UnityEngine;
using System;

public static class FOnSurvival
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

    public class SurvivalStartInformation
    {
        public float prepareTime;
    }

    public class SurvivalFinishInformation
    {
        public bool win;
        public int playerScore;
        public int playerComboKills;
        public int competitorScore;
        public int rank;
    }

    public static void StartGame(Action<SurvivalStartInformation> _StartGame, ref Action<PlayerAddScoreInformation> PlayerAddScore, Action<CompetitorScoreInformation> CompetitorScore, ref Action ExitSurvival, Action<SurvivalFinishInformation> SurvivalFinish, ref Action CheatDetect, Action CancelWaitingResult)
    {
        FOnSurvivalSimulation.StartGame(_StartGame, ref PlayerAddScore, CompetitorScore, ref ExitSurvival, SurvivalFinish, ref CheatDetect, CancelWaitingResult);
    }

}
