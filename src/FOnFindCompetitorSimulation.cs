/*
 * Pairs the player with an opponent on a temporary GameObject kept across scene loads.
 * findCompetitor creates the object and calls _findCompetitor, which logs the request and returns
 * a cancel delegate through the ref parameter. After 3 seconds it reports a pairing whose bet
 * comes from getBetcoin, then destroys the object. Cancelling first destroys the object, which
 * stops the waiting coroutine, so no pairing is reported.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class FOnFindCompetitorSimulation : MonoBehaviour
{
    void Start()
    {

    }

    ////////////////////////////////////////////
    /// FUNCTION
    ////////////////////////////////////////////

    public void _findCompetitor(FOnFindCompetitor.FindCompetitorInformation _findInformation, Action<FOnFindCompetitor.PairedInformation> onFoundCompetitor, Action onFailToFind, ref Action onCancelWaiting)
    {
        int coin = GamePref.getCoin();
        Debug.Log("Push to server: Player name:" + FOnUsername.getUsername() + " - Total coin: " + coin + " - Gameplay mode: " + _findInformation.playMode + " - Bet type: " + _findInformation.betType);

        onCancelWaiting = () =>
        {
            Debug.Log("User cancel Find");
            stopAllConnection();
        };

        int competitorCoin = 6572;

        delay(() =>
        {
            onFoundCompetitor.Invoke(new FOnFindCompetitor.PairedInformation()
            {
                opponentName = "Donaln Trump",
                betCoin = getBetcoin(_findInformation.betType, coin, competitorCoin)
            });

            stopAllConnection();
        }, 3f);
    }

    void stopAllConnection()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// The bet never exceeds either side's coins, and a Single bet is also capped at 1000. With
    /// 2500 coins against 6572, Single gives 1000 and All_in gives 2500; with 300 coins both give
    /// 300.
    /// </summary>
    int getBetcoin(FOnFindCompetitor.FindCompetitorInformation.BetType betType, int totalCoin, int competitorCoin)
    {
        int betCoin = Mathf.Min(totalCoin, competitorCoin);
        if (betType == FOnFindCompetitor.FindCompetitorInformation.BetType.Single)
        {
            betCoin = Mathf.Min(betCoin, 1000);
        }
        return betCoin;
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

    public static void findCompetitor(FOnFindCompetitor.FindCompetitorInformation _findInformation, Action<FOnFindCompetitor.PairedInformation> onFoundCompetitor, Action onFailToFind, ref Action onCancelWaiting)
    {
        FOnFindCompetitorSimulation findSimulation = new GameObject("Tim nguoi choi").AddComponent<FOnFindCompetitorSimulation>();
        DontDestroyOnLoad(findSimulation.gameObject);
        findSimulation._findCompetitor(_findInformation, onFoundCompetitor, onFailToFind, ref onCancelWaiting);
    }
}
