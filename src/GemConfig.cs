using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A key/value config read from a text asset under Resources (Csv/StartupConfig, Csv/StoryRole): one
/// "key = value" a line; blank lines and lines starting with '#' or "//" are skipped. A missing asset
/// or key gives the default the caller passes.
/// </summary>
public class GemConfig
{
    private Dictionary<string, string> m_values = new Dictionary<string, string>();

    public GemConfig(TextAsset asset)
    {
        if (asset == null)
        {
            return;
        }
        foreach (string raw in asset.text.Split('\n'))
        {
            string line = raw.Trim();
            if (line.Length == 0 || line.StartsWith("#") || line.StartsWith("//"))
            {
                continue;
            }
            int index = line.IndexOf('=');
            if (index <= 0)
            {
                continue;
            }
            m_values[line.Substring(0, index).Trim()] = line.Substring(index + 1).Trim();
        }
    }

    public string GetString(string key, string defaultValue)
    {
        string value;
        return m_values.TryGetValue(key, out value) ? value : defaultValue;
    }

    public int GetInt(string key, int defaultValue)
    {
        int value;
        return int.TryParse(GetString(key, null), out value) ? value : defaultValue;
    }

    public bool GetBool(string key, bool defaultValue)
    {
        string value = GetString(key, null);
        if (value == null)
        {
            return defaultValue;
        }
        return value == "1" || string.Equals(value, "true", StringComparison.OrdinalIgnoreCase);
    }
}
