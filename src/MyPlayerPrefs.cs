using UnityEngine;
using System;

/// <summary>
/// Saves int arrays in PlayerPrefs as comma separated strings.
/// </summary>
public class MyPlayerPrefs
{
    //A missing key gives the default.
    public static int[] GetIntArray(string key, int[] defaultValue)
    {
        string saved = PlayerPrefs.GetString(key, "");
        if (saved == "")
        {
            return defaultValue;
        }
        return Array.ConvertAll(saved.Split(','), int.Parse);
    }

    public static void SaveIntArray(string key, int[] array)
    {
        PlayerPrefs.SetString(key, string.Join(",", array));
    }
}
