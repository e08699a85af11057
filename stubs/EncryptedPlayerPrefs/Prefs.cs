// Stand-in for the EncryptedPlayerPrefs plug-in: values kept in PlayerPrefs with an HMAC check value
// beside them, so a value changed outside Prefs reads back as tampered.
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace EncryptedPlayerPrefs
{
public static class Prefs
{
    private const string CheckSuffix = "_check";

    private static readonly byte[] checkKey = Encoding.UTF8.GetBytes("EncryptedPlayerPrefs stand-in check key");

    /// <summary>
    /// Nothing to set up: the check key is fixed in the stand-in. May be called more than once.
    /// </summary>
    public static void Init()
    {
    }

    public static void SetString(string key, string value)
    {
        Store(key, value);
    }

    public static void SetInt(string key, int value)
    {
        Store(key, value.ToString(CultureInfo.InvariantCulture));
    }

    public static void SetFloat(string key, float value)
    {
        Store(key, value.ToString(CultureInfo.InvariantCulture));
    }

    public static void Save()
    {
        PlayerPrefs.Save();
    }

    /// <summary>
    /// False when the key is missing or its value was changed outside Prefs.
    /// </summary>
    public static bool GetString(string key, out string value)
    {
        return Load(key, out value);
    }

    public static bool GetInt(string key, out int value)
    {
        value = 0;
        string text;
        return Load(key, out text) && int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
    }

    public static bool GetFloat(string key, out float value)
    {
        value = 0f;
        string text;
        return Load(key, out text) && float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    }

    private static void Store(string key, string text)
    {
        PlayerPrefs.SetString(key, text);
        PlayerPrefs.SetString(key + CheckSuffix, Check(key, text));
    }

    private static bool Load(string key, out string text)
    {
        text = null;
        if (!PlayerPrefs.HasKey(key) || !PlayerPrefs.HasKey(key + CheckSuffix))
        {
            return false;
        }

        string stored = PlayerPrefs.GetString(key);
        byte[] expected = Encoding.ASCII.GetBytes(Check(key, stored));
        byte[] found = Encoding.ASCII.GetBytes(PlayerPrefs.GetString(key + CheckSuffix));
        if (!CryptographicOperations.FixedTimeEquals(expected, found))
        {
            return false;
        }
        text = stored;
        return true;
    }

    private static string Check(string key, string text)
    {
        byte[] data = Encoding.UTF8.GetBytes(key + "\n" + text);
        return Convert.ToHexString(HMACSHA256.HashData(checkKey, data)).ToLowerInvariant();
    }
}
}
