/*
 * Wraps PlayerPrefs, saving to disk after every write.
 */
using UnityEngine;

public class Preferences
{
	public static string BACKGROUND_MUSIC = "backgroundMusic";
	public static string SOUND = "sound";

    /// <summary>
    /// When the key is missing, the default is stored and returned, so the first read fixes the
    /// value for later runs.
    /// </summary>
    public static float GetFloat(string key, float defaultValue)
    {
        if (Preferences.HasKey(key))
        {
            return PlayerPrefs.GetFloat(key);
        }
        SetFloat(key, defaultValue);
        return defaultValue;
    }

    public static void SetFloat(string key, float value)
    {
        PlayerPrefs.SetFloat(key, value);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Without a default, a missing key reads as PlayerPrefs' own 0.
    /// </summary>
    public static int GetInt(string key)
    {
        return PlayerPrefs.GetInt(key);
    }

    public static int GetInt(string key, int defaultValue)
    {
        if (Preferences.HasKey(key))
        {
            return GetInt(key);
        }
        SetInt(key, defaultValue);
        return defaultValue;
    }

	public static void SetString(string key, string value)
	{
		PlayerPrefs.SetString(key, value);
		PlayerPrefs.Save();
		
	}
	
	public static string GetString(string key, string defaultValue)
	{
		if (HasKey(key))
		{
			return PlayerPrefs.GetString(key);
		}
		SetString(key, defaultValue);
		return defaultValue;
	}
	
    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
    }

    public static bool HasKey(string key)
    {
        return PlayerPrefs.HasKey(key);
    }

    /// <summary>
    /// Booleans are stored as the ints 1 and 0, and any nonzero int reads back as true.
    /// </summary>
    public static void SetBool(string key, bool value) {
        if (value) {
            SetInt(key, 1);
        } else {
            SetInt(key, 0);
        }
    }

    public static bool GetBool(string key) {
        return GetInt(key) != 0; 
    }

    public static bool GetBool(string key, bool defaultValue)
    {
        if (Preferences.HasKey(key))
        {
            return GetInt(key) != 0;
        }
        SetBool(key, defaultValue);
        return defaultValue;
    }
}
