// Stands in for PlayerPrefsX, the array extension of Unity's PlayerPrefs that the game ships as a
// plug-in: int and string arrays kept under one PlayerPrefs key each.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class PlayerPrefsX
{
    /// <summary>Keeps the numbers, separated by ','.</summary>
    public static bool SetIntArray(string key, int[] intArray)
    {
        if (intArray == null)
        {
            return false;
        }
        PlayerPrefs.SetString(key, string.Join(",", intArray));
        return true;
    }

    /// <summary>The numbers kept under key, or defaultSize times defaultValue when there are none.</summary>
    public static int[] GetIntArray(string key, int defaultValue, int defaultSize)
    {
        if (!PlayerPrefs.HasKey(key))
        {
            int[] defaults = new int[defaultSize];
            for (int i = 0; i < defaultSize; i++)
            {
                defaults[i] = defaultValue;
            }
            return defaults;
        }
        string value = PlayerPrefs.GetString(key);
        if (value.Length == 0)
        {
            return new int[0];
        }
        string[] parts = value.Split(',');
        int[] result = new int[parts.Length];
        for (int i = 0; i < parts.Length; i++)
        {
            result[i] = int.Parse(parts[i]);
        }
        return result;
    }

    public static int[] GetIntArray(string key)
    {
        return GetIntArray(key, 0, 0);
    }

    /// <summary>Keeps the strings, each as its length, ':' and its text.</summary>
    public static bool SetStringArray(string key, string[] stringArray)
    {
        if (stringArray == null)
        {
            return false;
        }
        StringBuilder sb = new StringBuilder();
        foreach (string s in stringArray)
        {
            string item = s ?? string.Empty;
            sb.Append(item.Length).Append(':').Append(item);
        }
        PlayerPrefs.SetString(key, sb.ToString());
        return true;
    }

    /// <summary>The strings kept under key; none when there are none.</summary>
    public static string[] GetStringArray(string key)
    {
        List<string> result = new List<string>();
        if (!PlayerPrefs.HasKey(key))
        {
            return result.ToArray();
        }
        string value = PlayerPrefs.GetString(key);
        int pos = 0;
        while (pos < value.Length)
        {
            int colon = value.IndexOf(':', pos);
            if (colon < 0)
            {
                break;
            }
            int length = int.Parse(value.Substring(pos, colon - pos));
            result.Add(value.Substring(colon + 1, length));
            pos = colon + 1 + length;
        }
        return result.ToArray();
    }
}
