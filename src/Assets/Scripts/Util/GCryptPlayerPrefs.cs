/*
 * Stores PlayerPrefs entries with both the key and the value passed through GCryptValue's string
 * encoding, and decodes them on reading. Ints and bools are saved as their text. The stored key is
 * the encoded one, so entries written here are only found through this class.
 */
using UnityEngine;

public static class GCryptPlayerPrefs
{
    public static bool HasKey(string key)
    {
        return PlayerPrefs.HasKey(GCryptValue<string>.Encode(key));
    }

    public static void DeleteKey(string key)
    {
        PlayerPrefs.DeleteKey(GCryptValue<string>.Encode(key));
    }

    public static void SetString(string key, string value)
    {
        PlayerPrefs.SetString(GCryptValue<string>.Encode(key), GCryptValue<string>.Encode(value));
    }

    public static string GetString(string key, string defaultValue = "")
    {
        string str = PlayerPrefs.GetString(GCryptValue<string>.Encode(key), null);
        // A missing or empty stored value returns defaultValue without decoding.
        return string.IsNullOrEmpty(str) ? defaultValue : GCryptValue<string>.Decode(str);
    }

    public static void SetInt(string key, int value)
    {
        SetString(key, value.ToString());
    }

    public static int GetInt(string key, int defaultValue = 0)
    {
        // A stored value that is not a number reads as 0, not defaultValue.
        return HasKey(key) ? GValueParse.IntParse(GetString(key)) : defaultValue;
    }

    public static void SetBool(string key, bool value)
    {
        SetString(key, value.ToString());
    }

    public static bool GetBool(string key, bool defaultValue = false)
    {
        return HasKey(key) ? GValueParse.BoolParse(GetString(key)) : defaultValue;
    }

    public static void Save()
    {
        PlayerPrefs.Save();
    }
}
