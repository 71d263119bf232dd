using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The save store that the game reads and writes by key, kept in PlayerPrefs as text. An unset
/// key reads as "", 0, false, zero or DateTime.MinValue.
/// </summary>
public static class Saver
{
    public static string Get(string Key)
    {
        return PlayerPrefs.GetString(Key, string.Empty);
    }

    public static int GetInt(string Key)
    {
        int value;
        int.TryParse(Get(Key), NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
        return value;
    }

    public static bool GetBoolean(string Key)
    {
        return Get(Key) == bool.TrueString;
    }

    public static Super GetSuper(string Key)
    {
        return Super.Parse(Get(Key));
    }

    /// <summary>
    /// Reads a date written with DateTime.ToString(), as the game stores them.
    /// </summary>
    public static DateTime GetDate(string Key)
    {
        DateTime value;
        if (!DateTime.TryParse(Get(Key), out value))
            return DateTime.MinValue;
        return value;
    }

    public static void Set(string Key, string Value)
    {
        PlayerPrefs.SetString(Key, Value);
    }

    public static void Set(string Key, int Value)
    {
        Set(Key, Value.ToString(CultureInfo.InvariantCulture));
    }

    public static void Set(string Key, bool Value)
    {
        Set(Key, Value.ToString());
    }

    public static void Set(string Key, Super Value)
    {
        Set(Key, Value.ToSave());
    }

    public static void SetInt(string Key, int Value)
    {
        Set(Key, Value);
    }

    public static void SetInt(string Key, float Value)
    {
        Set(Key, (int)Value);
    }

    public static void Add(string Key, Super Amount)
    {
        Set(Key, GetSuper(Key) + Amount);
    }

    public static void Save()
    {
        PlayerPrefs.Save();
    }
}
