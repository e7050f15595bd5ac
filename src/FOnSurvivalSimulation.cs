/*
 * Simulates a survival match server locally. StartGame creates a persistent object and calls
 * _StartGame, which reports a one-second prepare time and fills the caller's ref delegates with
 * closures over shared local counters. It also schedules timed coroutines: the competitor score
 * rises on a five-second tick, and the match ends by death (loss) or by a 60-second timer (win).
 * Ending or exiting destroys the object, which also stops its pending coroutines.
 */
using static FOnSurvival;
using System;
using System.Collections;
using UnityEngine;

public class FOnSurvivalSimulation : MonoBehaviour
{
    void Start()
    {

    }
    /// <summary>
    /// The ref parameters receive the closures, so the caller must call this before invoking
    /// pushPlayerScore, playerDead or eventExit. The local counters below outlive this call because
    /// those closures capture them.
    /// </summary>
    public void _StartGame(Action<SurvivalStartInformation> startCallback, ref Action<PlayerAddScoreInformation> pushPlayerScore, Action<CompetitorScoreInformation> fetchCompetitorScore, ref Action playerDead, Action<SurvivalFinishInformation> playerFinish, ref Action eventExit, Action eventLogout)
    {
        int playerScore = 0;
        int headShots = 0;
        int ownCompetitorScore = 0;
        int ownRankScore = 0;
        startCallback(new SurvivalStartInformation() { prepareTime = 1 });

        //register the events
        pushPlayerScore = (addInformation) =>
        {
            playerScore += addInformation.addtionalScore;
            headShots += (addInformation.isHeadShot) ? 1 : 0;
            Debug.Log("Push to server: add " + addInformation.addtionalScore + " score point" +" and isHeadshot="+ addInformation.isHeadShot);
        };

        //main logic
        for (int i = 0; i < 180; i += 5) {
            delay(() =>
            {
                ownCompetitorScore += 1;
                fetchCompetitorScore(new CompetitorScoreInformation() { score = ownCompetitorScore, comboPoint = ownRankScore });
            },i);
        }


        playerDead = () => {

            Debug.Log("Player dead");
            playerFinish(new SurvivalFinishInformation() { win = false, playerScore = playerScore, playerComboKills = headShots, competitorScore = ownCompetitorScore,rank = ownRankScore });
            stopAllConnection();
        };
        // Win path: after 60 seconds the finish report carries the counters as they stand, e.g.
        // ticks at 0 through 55 give a competitor score of 12. Destroying the object then cancels
        // the remaining ticks.
        delay(() => { playerFinish(new SurvivalFinishInformation() { win = true, playerScore = playerScore, playerComboKills = headShots, competitorScore = ownCompetitorScore,rank=ownRankScore }); stopAllConnection(); }
        , 60);
        eventExit = () =>
        {
            Debug.Log("Push to server: Player has exit suddenly");
            stopAllConnection();
        };

    }
    void stopAllConnection() {
        Destroy(this.gameObject);
    }

    void delay(Action act, float t)
    {
        StartCoroutine(delayCoroutine(act, t));
    }
    IEnumerator delayCoroutine(Action act, float t)
    {
        yield return new WaitForSeconds(t);
        act();
    }

    public static void StartGame(Action<SurvivalStartInformation> startCallback, ref Action<PlayerAddScoreInformation> pushPlayerScore, Action<CompetitorScoreInformation> fetchCompetitorScore, ref Action playerDead, Action<SurvivalFinishInformation> playerFinish, ref Action eventExit, Action eventLogout)
    {
        var survivalSimulator = new GameObject("Survival Server Simulator").AddComponent<FOnSurvivalSimulation>();
        DontDestroyOnLoad(survivalSimulator.gameObject);
        survivalSimulator._StartGame(startCallback, ref pushPlayerScore, fetchCompetitorScore, ref playerDead, playerFinish, ref eventExit, eventLogout);
    }
}
