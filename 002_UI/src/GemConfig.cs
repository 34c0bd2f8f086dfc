using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A key/value config text (Resources/Csv/...): one "key,value" (or tab-separated) pair a line.
/// A key the text lacks, or a missing text, gives the caller's default.
/// </summary>
public class GemConfig
{
    private readonly Dictionary<string, string> mValues = new Dictionary<string, string>();

    public GemConfig(TextAsset asset)
    {
        if (asset == null)
        {
            return;
        }
        string[] lines = asset.text.Split('\n');
        for (int i = 0; i < lines.Length; i++)
        {
            string[] pair = lines[i].Trim().Split(new char[] { ',', '\t' }, 2);
            if (pair.Length == 2 && pair[0].Trim().Length > 0)
            {
                mValues[pair[0].Trim()] = pair[1].Trim();
            }
        }
    }

    public string GetString(string key, string defaultValue)
    {
        string value;
        return mValues.TryGetValue(key, out value) ? value : defaultValue;
    }

    public int GetInt(string key, int defaultValue)
    {
        int value;
        return int.TryParse(GetString(key, null), out value) ? value : defaultValue;
    }

    /// <summary>
    /// "true" or "1" (any case) is true, "false" or "0" false.
    /// </summary>
    public bool GetBool(string key, bool defaultValue)
    {
        string value = GetString(key, null);
        if (value == null)
        {
            return defaultValue;
        }
        value = value.ToLowerInvariant();
        if (value == "true" || value == "1")
        {
            return true;
        }
        if (value == "false" || value == "0")
        {
            return false;
        }
        return defaultValue;
    }
}
