/*
 * Supplies the leaderboard shown by the top-player screen and caches it in PlayerPrefs as JSON
 * under one key. requestTopPlayerInformation calls onFinish synchronously with a fixed list of 15
 * entries, then returns the list saved by the last setPlayerList call, not the new one. The caller
 * can therefore draw the cached board at once and animate the change when the new list arrives.
 * OnlineTopPlayerController does this, saving the new list itself in a coroutine.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

[Serializable]
public static class FOnTopPlayer
{
    [Serializable]
    public class PlayerList
    {
        /// <summary>
        /// Index in playersInformation of the local player's row, not a rank; the arranger clones
        /// the player template for that row and centres the scroll view on it.
        /// </summary>
        public int playerIndex;
        public PlayerInformation[] playersInformation;
    }

    [Serializable]
    public class PlayerInformation
    {
        public int rank;
        public string name;
        public int coin;
    }

    static string key = "TopPlayer";

    public static PlayerList requestTopPlayerInformation(Action<PlayerList> onFinish)
    {
        onFinish.Invoke(new PlayerList()
        {
            playerIndex = 2,
            playersInformation = new PlayerInformation[]
            {
                new PlayerInformation()
                {
                    // Entries are in ascending rank order and ranks skip numbers after 8, so array
                    // index and rank drift apart further down. AnimateArrange sorts by rank and
                    // uses those sorted positions as row slots, so this order matters.
                    rank = 1,
                    name = "ABC",
                    coin = 1201,
                },
                new PlayerInformation()
                {
                    rank = 2,
                    name = "ABCD",
                    coin = 1000,
                },
                new PlayerInformation()
                {
                    rank = 3,
                    name = "ABCE",
                    coin = 900,
                },
                new PlayerInformation()
                {
                    rank = 4,
                    name = "ABCF",
                    coin = 800,
                },
                new PlayerInformation()
                {
                    rank = 5,
                    name = "ABCG",
                    coin = 700,
                },
                new PlayerInformation()
                {
                    rank = 6,
                    name = "ABCH",
                    coin = 600,
                },
                new PlayerInformation()
                {
                    rank = 7,
                    name = "ABCI",
                    coin = 500,
                },
                new PlayerInformation()
                {
                    rank = 8,
                    name = "ABCH",
                    coin = 600,
                },
                new PlayerInformation()
                {
                    rank = 10,
                    name = "ABCI",
                    coin = 500,
                },
                new PlayerInformation()
                {
                    rank = 12,
                    name = "ABCI",
                    coin = 500,
                },
                new PlayerInformation()
                {
                    rank = 15,
                    name = "ABCI",
                    coin = 500,
                },
                new PlayerInformation()
                {
                    rank = 18,
                    name = "ABCI",
                    coin = 500,
                },
                new PlayerInformation()
                {
                    rank = 20,
                    name = "ABCI",
                    coin = 500,
                },
                new PlayerInformation()
                {
                    rank = 22,
                    name = "ABCI",
                    coin = 500,
                },
                new PlayerInformation()
                {
                    rank = 24,
                    name = "ABCI",
                    coin = 500,
                }
            }
        });

        return getPlayerList();
    }

    public static PlayerList getPlayerList()
    {
        // Reads back the list that setPlayerList last saved under the same key.
        string json = PlayerPrefs.GetString(key, string.Empty);
        PlayerList playerList = JsonUtility.FromJson<PlayerList>(json);
        return playerList;
    }

    public static void setPlayerList(PlayerList playerList)
    {
        // PlayerPrefs.Save writes to disk immediately rather than waiting for the application to
        // quit.
        string json = JsonUtility.ToJson(playerList);
        PlayerPrefs.SetString(key, json);
        PlayerPrefs.Save();
    }
}
