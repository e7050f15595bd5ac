/*
 * Runs a countdown match on a MonoBehaviour that lives on its own GameObject, talking to the game
 * only through callbacks. StartGame creates that object, keeps it across scene loads and calls
 * _StartGame. _StartGame fires the start callback at once and returns, through ref parameters, the
 * delegates for adding player score, reporting a sudden exit and ending the countdown. It also
 * schedules competitor score updates as coroutines. Running totals live in locals captured by
 * those delegates, and ending or a sudden exit destroys the object, which also stops any
 * coroutines still waiting.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FOnCountdownSimulation : MonoBehaviour
{
    void Start()
    {

    }

    public void _StartGame(System.Action<FOnCountdown.CountdownStartInformation> _StartGame, ref System.Action<FOnCountdown.PlayerAddScoreInformation> PlayerAddScore, System.Action<FOnCountdown.CompetitorScoreInformation> CompetitorScore, ref System.Action ExitCountdown, System.Action<FOnCountdown.CountdownFinishInformation> CountdownFinish, ref System.Action CheatDetect, System.Action CancelWaitingResult)
    {
        _StartGame.Invoke(new FOnCountdown.CountdownStartInformation()
        {
            prepareTime = 1f
        });

        int playerTotalScore = 0;
        int headShots = 0;
        PlayerAddScore = (FOnCountdown.PlayerAddScoreInformation addInformation) =>
        {
            // Totals live in the closure, so every call to the returned delegate adds to the same
            // counters that ExitCountdown later reports.
            playerTotalScore += addInformation.addtionalScore;
            headShots += addInformation.isHeadShot ? 1 : 0;
            Debug.Log("Push to server: add " + addInformation.addtionalScore + " score point and isHeadshot=" + addInformation.isHeadShot);
        };

        CheatDetect = () =>
        {
            Debug.Log("Push to server: Player has exit suddenly");
            stopAllConnection();
        };

        int comboKillCount = 0;
        // Schedules 36 updates at 0, 5, ..., 175 seconds; each raises comboKillCount by one and
        // reports it as the competitor's score, so 12 seconds in, three have fired and the score
        // is 3.
        for (int i = 0; i < 180; i += 5)
        {
            this.delay(() =>
            {
                comboKillCount++;
                CompetitorScore.Invoke(new FOnCountdown.CompetitorScoreInformation()
                {
                    score = comboKillCount
                });
            }, i);
        }

        ExitCountdown = () =>
        {
            Debug.Log("Push to server: Countdown completed");
            // The competitor total is whatever comboKillCount has reached when this delegate runs,
            // so it only reaches 36 once all scheduled updates have fired.
            CountdownFinish.Invoke(new FOnCountdown.CountdownFinishInformation()
            {
                playerTotalScore = playerTotalScore,
                headshots = headShots,
                competitorTotalScore = comboKillCount,
                rank = 2
            });
            stopAllConnection();
        };
    }

    void stopAllConnection()
    {
        Destroy(gameObject);
    }

    void delay(System.Action onfinsh, float time)
    {
        this.StartCoroutine(delayCoroutine(onfinsh, time));
    }

    IEnumerator delayCoroutine(System.Action onfinsh, float time)
    {
        yield return new WaitForSeconds(time);

        onfinsh.Invoke();
    }

    public static void StartGame(System.Action<FOnCountdown.CountdownStartInformation> _StartGame, ref System.Action<FOnCountdown.PlayerAddScoreInformation> PlayerAddScore, System.Action<FOnCountdown.CompetitorScoreInformation> CompetitorScore, ref System.Action ExitCountdown, System.Action<FOnCountdown.CountdownFinishInformation> CountdownFinish, ref System.Action CheatDetect, System.Action CancelWaitingResult)
    {
        FOnCountdownSimulation countdownSimulation = new GameObject("Countdown Server Simulator").AddComponent<FOnCountdownSimulation>();
        DontDestroyOnLoad(countdownSimulation.gameObject);
        countdownSimulation._StartGame(_StartGame, ref PlayerAddScore, CompetitorScore, ref ExitCountdown, CountdownFinish, ref CheatDetect, CancelWaitingResult);
    }
}
