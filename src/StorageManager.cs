using UnityEngine;

/// <summary>
/// Typed load and save over PlayerPrefs. A missing key gives the default passed in, and every save
/// is written at once.
/// </summary>
public static class StorageManager
{
    public static bool LoadBool(string key, bool defaultValue)
    {
        // Booleans are kept as 1 or 0.
        return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
    }

    public static int LoadInt(string key, int defaultValue)
    {
        return PlayerPrefs.GetInt(key, defaultValue);
    }

    public static string LoadString(string key, string defaultValue)
    {
        return PlayerPrefs.GetString(key, defaultValue);
    }

    public static void Save(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
        PlayerPrefs.Save();
    }

    public static void Save(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
    }

    public static void Save(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
        PlayerPrefs.Save();
    }
}
