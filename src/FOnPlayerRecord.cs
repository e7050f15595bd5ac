/*
 * Holds the player's match statistics and stores them in PlayerPrefs as JSON under one key.
 * requestPlayerRecord calls onFinish synchronously with a fixed set of figures, then returns
 * whatever saveRecord last stored. This class never writes the callback's value, so the caller
 * must pass it to saveRecord for later reads to see it.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

[Serializable]
public static class FOnPlayerRecord
{
    [Serializable]
    public class Records
    {
        public int win;
        public int draw;
        public int lose;
        public int mwin;
        public int kills;
        public int headshot;
        public int best_survival_time;
        public int best_countdown_score;
    }

    static string key = "PlayerRecords";

    public static Records requestPlayerRecord(Action<Records> onFinish)
    {
        onFinish.Invoke(new Records()
        {
            win = 100,
            draw = 50,
            lose = 100,
            mwin = 5,
            kills = 1000,
            headshot = 100,
            best_survival_time = 120,
            best_countdown_score = 50
        });

        return getPlayerRecord();
    }

    public static Records getPlayerRecord()
    {
        string json = PlayerPrefs.GetString(key, string.Empty);
        Records playerRecords = JsonUtility.FromJson<Records>(json);
        return playerRecords;
    }

    public static void saveRecord(Records playerRecords)
    {
        string json = JsonUtility.ToJson(playerRecords);
        PlayerPrefs.SetString(key, json);
        PlayerPrefs.Save();
    }
}
