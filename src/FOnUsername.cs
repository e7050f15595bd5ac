/*
 * Reads the player's name from PlayerPrefs, or "Player" when none is stored.
 */
using UnityEngine;

public static class FOnUsername
{
    public static string getUsername()
    {
        return PlayerPrefs.GetString("Username", "Player");
    }
}
