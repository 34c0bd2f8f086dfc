/*
 * Serves configuration strings looked up by MetaConfigIndex. On the first lookup it copies them
 * from the MetaConfigTableData table into a local dictionary, then converts them to single values
 * or '|'-separated arrays.
 */
using System;
using System.Collections.Generic;

public class MetaConfigManager : Singleton<MetaConfigManager>{
    bool m_bIsInit = false;

    Dictionary<int, string> datas = new Dictionary<int, string>();

    public string GetById(MetaConfigIndex eIndex)
    {
        if (!m_bIsInit)
        {
            Init();
        }
        // Throws KeyNotFoundException when the table had no row whose Id equals this index's
        // integer value.
        return datas[(int)eIndex];
    }

    public void Init()
    {
        foreach (var l_value in Singleton<Table<MetaConfigTableData>>.me.datas)
        {
            // Add throws on a repeated Id, so table Ids must be distinct.
            datas.Add(l_value.Id, l_value.Value);
        }
        m_bIsInit = true;
    }

    public T GetItemById<T>(MetaConfigIndex eIndex)
    {
        string val = GetById(eIndex);
        return (T)Convert.ChangeType(val, typeof(T));
    }

    public T[] GetItemArrayById<T>(MetaConfigIndex eIndex)
    {
        string val = GetById(eIndex);
        // For example, "1|2|3" read as int gives {1, 2, 3}, and a value without '|' gives a
        // one-element array.
        string[] strArr = val.Split('|');
        T[] tArr = new T[strArr.Length];
        for (int nLoop = 0; nLoop < strArr.Length; nLoop++)
        {
            tArr[nLoop] = (T)Convert.ChangeType(strArr[nLoop], typeof(T));
        }
        return tArr;
    }
}
