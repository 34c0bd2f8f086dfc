/*
 * Loads tab-separated text tables into arrays of row objects of type T, using reflection to fill
 * each public property from the column that has the same name. A table can be built from a
 * Resources text file with LoadDirectly, or from a binary blob that SerializeNow wrote earlier and
 * DeSerializeNow reads back. Deserialization runs on a thread-pool worker and replaces the shared
 * singleton instance. After a load, rows with an Id property are sorted by Id and indexed for
 * lookup by GetById. TableLoad pairs a loading coroutine with a table name so that loads can be
 * queued and started later.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Diagnostics;
using System.Reflection;
using System.Collections.Generic;
using System.IO;

using System.Runtime.Serialization.Formatters.Binary;
using System.Linq;
using Object = UnityEngine.Object;
using Random=System.Random;

using System.Security.Cryptography;
using Debug = UnityEngine.Debug;

using System.Reflection.Emit;
using System.Threading;
using ThreadState = System.Threading.ThreadState;
using Type = System.Type;

/// <summary>
/// One table per row type T, shared through Singleton&lt;Table&lt;T&gt;&gt;.me. The whole object is
/// written and read with BinaryFormatter, so only the fields not marked NonSerialized are kept
/// between SerializeNow and DeSerializeNow.
/// </summary>
[System.Serializable]
public class Table<T> : Singleton<Table<T>> where T : class, new()
{
    /// <summary>
    /// Holds the row objects. When T has an Id property, LoadDirectly leaves them sorted by Id with
    /// no null slots; otherwise unused null slots stay at the end.
    /// </summary>
    public T[] datas;
    /// <summary>
    /// Number of rows actually parsed by LoadDirectly, which can be smaller than datas.Length.
    /// </summary>
    public int count;

    /// <summary>
    /// 资源加载相应的信息（ios)。
    /// </summary>
    [NonSerialized]
    TableResourceCtrl m_ResourceCtrl = new TableResourceCtrl();

    /// <summary>
    /// Maps an Id value to its row position in datas. It is not serialized, so it must be rebuilt
    /// by InitIndex after every load or deserialization.
    /// </summary>
    [NonSerialized]
    private Dictionary<int, int> m_mapIndex;

    /// <summary>
    /// Set only by LoadDirectly in this class; a deserialized table carries the value it had when
    /// it was serialized.
    /// </summary>
    public bool hasLoaded = false;

    [NonSerialized]
    private const string PROPERTY_ID = "Id";

    public Table()
    {
    }

    /// <summary>
    /// Creates the dictionary when it is null, which is the case after BinaryFormatter
    /// deserialization, because constructors and field initializers do not run there.
    /// </summary>
    public void InitIndex()
    {

        if (m_mapIndex == null)
        {
            m_mapIndex = new Dictionary<int, int>();
        }

        m_mapIndex.Clear();

        PropertyInfo p = (typeof(T)).GetProperty(PROPERTY_ID);
        // Without an Id property the index stays empty, so GetById returns null for every id.
        if (p == null)
        {
            Debuger.LogWarning("Error InitIndex.Init:PropertyInfo isnot ID! table("+GetType()+")");
            return;
        }

        // Reads every slot through reflection, so datas must have no null slots here; Sort takes
        // them out beforehand whenever Id exists.
        for (int i = 0; i < datas.Length; ++i)
        {
            int id = Convert.ToInt32(p.GetValue(datas[i], null));
            // With duplicate ids the first row wins. For example, rows with Ids 4, 4, 9 map 4→0
            // and 9→2.
            if (m_mapIndex.ContainsKey(id))
            {
                Debuger.LogWarning("Error InitIndex:ContainsKey ID(" + id + "),type(" + typeof(T).Name + ")");
                continue;
            }
            m_mapIndex[id] = i;
        }
    }

    /// <summary>
    /// Returns the array length, not count, so trailing null slots left when T has no Id are
    /// included.
    /// </summary>
    public int GetRecordCount()
    {
        return datas.Length;
    }

    /// <summary>
    /// Out-of-range rows log an error and return null instead of throwing.
    /// </summary>
    public T GetDataByRow(int iRow)
    {
        if (iRow >= 0 && iRow < GetRecordCount())
            return datas[iRow];
        Debug.LogError("Error GetDataByRow iRow(" + iRow + "),type(" + typeof(T).Name + ")");
        return null;
    }

    /// <summary>
    /// Expects InitIndex to have run so that m_mapIndex exists; an unknown id returns null.
    /// </summary>
    public T GetById(int id)
    {
        int iRow = 0;
        if (m_mapIndex.TryGetValue(id,out iRow))
        {
            return GetDataByRow(iRow);
        }
        return null;
    }

    /// <summary>
    /// Binary search on the property named by the string, looking for the int value id. It assumes
    /// datas is sorted ascending by that property, which LoadDirectly guarantees only for the Id
    /// property. If the property does not exist, it returns null.
    /// </summary>
    public T GetByStrId(int id,string Id)
    {
        PropertyInfo p = (typeof(T)).GetProperty(Id);
        if (p == null)
        {
            return null;
        }

        int left = 0;
        int right = datas.Length-1;
        // Moves right down past trailing null slots so that the search never reads a null row.
        while(right > 0)
        {
            if(datas[right]==null)
            {
                right--;
            }
            else
            {
                break;
            }
        }
        int mid = (left + right) / 2;

        while (left != right)
        {
            mid = (left + right) / 2;

            // When the range has shrunk to two neighbours, mid can no longer move, so both ends
            // are checked directly. With Ids [1,3,5,7] and id 7: mid 1 sets left=1, mid 2 sets
            // left=2, then mid equals left and the right end (7) is returned.
            if (mid == left || mid == right)
            {
                T dataLeft= datas[left];
                T dataRight = datas[right];

                int idLeft = Convert.ToInt32(p.GetValue(dataLeft, null));
                int idRight = Convert.ToInt32(p.GetValue(dataRight, null));

                if (idLeft == id)
                {
                    return dataLeft;
                }

                if (idRight == id)
                {
                    return dataRight;
                }

                return null;
            }

            T data = datas[mid];

            int nowId = Convert.ToInt32(p.GetValue(data, null));

            if (id < nowId)
            {
                right = mid;
            }
            else if (id > nowId)
            {
                left = mid;
            }
            else
            {
                return data;
            }
        }

        return datas[mid];
    }

    /// <summary>
    /// 序列化文件 for file
    /// </summary>
    /// <param name="path"></param>
    public void SerializeNow(string path)
    {
        // Keeps everything after the first '/', so "Tables/Item" becomes the output name "Item".
        string name = path.Substring(path.IndexOf('/') + 1);
        // Loads into the shared instance, not into this object, and that instance is what gets
        // serialized below.
        Table<T>.me.LoadDirectly(path, true);
        string filename;
        // With bundles enabled, the bytes go to an export folder inside the project data path;
        // otherwise they go to StreamingAssets, where DeSerializeNow reads them back.
        if(ResourceLoadConfig.IsUseBundle())
        {
            filename = Application.dataPath + "/Export/CsvDataBytes/";
        }
        else
        {
            filename = Application.streamingAssetsPath + "/CsvDataBytes/";
        }
        ParameterDef.CreateDirectory(filename);
        filename +=  name + ".bytes";

        MemoryStream ms = new MemoryStream();
        BinaryFormatter bf = new BinaryFormatter();
        bf.Serialize(ms, Table<T>.me);
        ParameterDef.CreateEncryptFile(ms, filename);
    }

    /// <summary>
    /// 反序列化文件 for sreamingAsset
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public IEnumerator DeSerializeNow(string name)
    {
        // A coroutine that fetches the serialized bytes and hands them to ProcessTableDataFile.
        // The table is rebuilt on a worker thread, so the coroutine can end before
        // Singleton<Table<T>>.me has been replaced; GameData.Ins.numThreads counts the rebuilds
        // still pending.
        bool bIsUseBundle = ResourceLoadConfig.IsUseBundle();
        if (bIsUseBundle == false)
        {
            string filename = Application.streamingAssetsPath + "/CsvDataBytes/" + name + ".bytes";

            if (Application.platform == RuntimePlatform.WindowsEditor
                || Application.platform == RuntimePlatform.LinuxEditor
                || Application.platform == RuntimePlatform.OSXEditor
                || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                filename = "file://" + filename;
            }
            Debuger.Log("DeSerializeNow:" + filename);

            WWW www = new WWW(filename);
            yield return www;

            ProcessTableDataFile(www.bytes);
        }
        else
        {
            m_ResourceCtrl.StartUp(name);

            // Polls the resource controller every tenth of a second until it reports that it is
            // done.
            while (!m_ResourceCtrl.IsEnd())
            {
                yield return new WaitForSeconds(0.1f);
            }

            TableResource resTable = m_ResourceCtrl.GetTableResource();

            TextAsset txtRes = resTable.mainData as TextAsset;

            ProcessTableDataFile(txtRes.bytes);

            // Stores the downloaded text locally through ResourceLoadConfig after the bytes have
            // been queued for processing.
            ResourceLoadConfig.SaveDownloadToLocal(ResourceLoadType.Table, name, resTable.TextContent);
        }
    }

    private void ProcessTableDataFile(byte[] bytesData)
    {
        // The counter is raised before queuing, so a caller checking it never sees zero while this
        // work item is still waiting to run.
        Interlocked.Increment(ref GameData.Ins.numThreads);
        ThreadPool.QueueUserWorkItem(t => 
        {
            MemoryStream ms;

            if (ParameterDef.s_bCsvIsEncryptData)
            {
                // t is the same bytesData array, passed in as the work-item state.
                byte[] data = (byte[])t;
                byte[] unzipData = ParameterDef.DecryptionDataBytes(data);

                ms = new MemoryStream(unzipData);
            }
            else
            {

                ms = new MemoryStream(bytesData);
            }

            if (ms != null)
            {
                try
                {
                    BinaryFormatter bf = new BinaryFormatter();
                    // Replaces the shared instance with a new object; references that callers took
                    // to the old instance keep the old data.
                    Singleton<Table<T>>.me = bf.Deserialize(ms) as Table<T>;
                    ms.Close();
                    // Rebuilds the non-serialized Id index on the new instance.
                    Singleton<Table<T>>.me.InitIndex();
                }
                catch (Exception e)
                {
                    // Deserialization failures are only logged, and the previous shared instance
                    // stays in place.
                    UnityEngine.Debug.LogWarning("Ex:" + e);
                }
            }

            Interlocked.Decrement(ref GameData.Ins.numThreads);
        }, bytesData);
    }

    /// <summary>
    /// Linear scan for the first row whose property keyname equals keyvalue. Only string keys can
    /// match; for other R types the loop finds nothing and returns null. A null row, a missing or
    /// mistyped property, or a null value in any row visited before a match returns null at once.
    /// </summary>
    public T GetByKey<R>(string keyname, R keyvalue)
    {
        for (int i = 0; i < datas.Length; ++i)
        {
            T data = datas[i];
            if (data == null)
            {
                return null;
            }
            PropertyInfo keyProperty = (typeof(T)).GetProperty(keyname);
            if (keyProperty == null)
            {
                return null;
            }


            if (keyProperty.PropertyType != typeof(R))
            {
                return null;
            }


            object keyObject = keyProperty.GetValue(data, null);
            if (keyObject == null)
            {
                return null;
            }

            if (typeof(R) == typeof(string))
            {
                string keyText = keyObject as string;
                if (keyText == keyvalue as string)
                {
                    return data;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Uses the same matching rules as GetByKey, but any failed check returns false instead of
    /// null.
    /// </summary>
    public bool ContainsKey<R>(string keyname, R keyvalue)
    {
        for (int i = 0; i < datas.Length; ++i)
        {
            T data = datas[i];
            PropertyInfo keyProperty = (typeof(T)).GetProperty(keyname);
            if (keyProperty == null)
            {
                return false;
            }

            if (keyProperty.PropertyType != typeof(R))
            {
                return false;
            }

            object keyObject = keyProperty.GetValue(data, null);
            if (keyObject == null)
            {
                return false;
            }
            if (typeof(R) == typeof(string))
            {
                string keyText = keyObject as string;
                if (keyText == keyvalue as string)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Returns a new list on every call, without the null slots.
    /// </summary>
    public ArrayList GetAllData()
    {
        ArrayList alldata = new ArrayList();
        for (int i = 0; i < datas.Length; ++i)
        {
            if (datas[i] != null)
                alldata.Add(datas[i]);
        }
        return alldata;
    }

    public List<T> GetAllDataList()
    {
        List<T> alldata = new List<T>();
        for (int i = 0; i < datas.Length; ++i)
        {
            if (datas[i] != null)
                alldata.Add(datas[i]);
        }
        return alldata;
    }

    /// <summary>
    /// Parses a tab-separated text asset: the first line names the columns and each later non-empty
    /// line is one row. Only the Resources path is handled; when bIsResource is false or the asset
    /// is missing, it logs an error and leaves the table unchanged.
    /// </summary>
    public void LoadDirectly(string path,bool bIsResource=false)
    {
        TextAsset resdata = null;
        if (bIsResource == true)
        {
            resdata = Resources.Load<TextAsset>(path);
        }

        if (null == resdata)
        {
            UnityEngine.Debug.LogError("Table<" + typeof(T).Name + "> Load Failed.");
            return;
        }

        string data = resdata.text;

        char[] trimStr = {'\r', '\n','\t',' '};
        char[] trimEnterStr = { '\r', '\n' };
        string[] lines = data.Split('\n');
        string[] names = lines[0].Split('\t');
        // Allocates one slot per line, including the header and any blank lines, so some slots
        // stay null. For example, "Id\tName\n1\ta\n2\tb\n" splits into 4 lines and gives 4 slots
        // and count 2.
        datas = new T[lines.Length];
        for (int i = 0; i < names.Length; ++i)
        {
            names[i] = names[i].TrimEnd(trimStr);
            names[i] = names[i].TrimStart(trimStr);
        }

        int iValueRow = 0;
        for (int i = 1; i < lines.Length; ++i)
        {
            string line = lines[i];
            line = line.TrimEnd(trimEnterStr);
            if (line.Length == 0)
                continue;

            string[] values = line.Split('\t');

            // A row with a different number of cells is still used; columns beyond the cells it
            // has resolve to null and keep their default values.
            if (values.Length != names.Length)
            {
                UnityEngine.Debug.LogWarning("names(" + names.Length + "),values(" + values.Length + ")_" + line);
            }

            for (int j = 0; j < values.Length; ++j)
            {
                values[j] = values[j].TrimEnd(trimStr);
                values[j] = values[j].TrimStart(trimStr);
            }

            datas[iValueRow++] = GetItemFromNames(names, values);
        }

        count = iValueRow;


        // Sorting removes the null slots and orders rows by Id, which InitIndex and GetByStrId
        // rely on.
        PropertyInfo p = (typeof(T)).GetProperty(PROPERTY_ID);
        if (p != null)
        {
            Sort();
        }

        InitIndex();

        Debuger.Log(typeof(T).Name + " has loaded!");
        hasLoaded = true;
    }

    /// <summary>
    /// Orders rows by ascending Id using the difference of the two values. T must have an Id
    /// property; Sort calls this only after checking that it does.
    /// </summary>
    public static int CompareT(T x,T y)
    {
        PropertyInfo p = (typeof(T)).GetProperty(PROPERTY_ID);
        int idx = Convert.ToInt32(p.GetValue(x, null));
        int idy = Convert.ToInt32(p.GetValue(y, null));
        return idx - idy;
    }

    /// <summary>
    /// Drops the null slots and shrinks datas to the rows that remain, so afterwards datas.Length
    /// equals count.
    /// </summary>
    private void Sort()
    {
        List<T> datalist = new List<T>();

        for (int i = 0; i < datas.Length; ++i)
        {
            T data = datas[i];

            if (data != null)
            {
                datalist.Add(data);
            }
        }

        datalist.Sort(CompareT);
        datas = datalist.ToArray();
    }

    /// <summary>
    /// In-place partition quicksort by Id over a[low..high] inclusive. The first element is the
    /// pivot, and a null item is compared as Id 0.
    /// </summary>
    private void Qsort(ref T[] a,int low,int high)
    {
        PropertyInfo p = (typeof(T)).GetProperty(PROPERTY_ID);
        if (p == null)
        {
            return;
        }

        if (low >= high)
        {
            return;
        }

        int first = low;
        int last = high;

        T key = a[first];

        int firstId = 0;
        if (key != null)
        {
            firstId = Convert.ToInt32(p.GetValue(key, null));
        }

        while (first < last)
        {
            T lastItem = a[last];
            int lastId = 0;
            if (lastItem != null)
            {
                lastId = Convert.ToInt32(p.GetValue(lastItem, null));
            }

            while (first < last && lastId >= firstId)
            {
                last--;
                lastItem = a[last];
                if (lastItem != null)
                {
                    lastId = Convert.ToInt32(p.GetValue(lastItem, null));
                }
            }
            a[first] = a[last];


            T firstItem = a[first];
            int firstId1 = 0;
            if (firstItem != null)
            {
                firstId1 = Convert.ToInt32(p.GetValue(firstItem, null));
            }

            while (first < last && firstId1 <= firstId)
            {
                first++;
                firstItem = a[first];
                if (firstItem != null)
                {
                    firstId1 = Convert.ToInt32(p.GetValue(firstItem, null));
                }
            }
            a[last] = a[first];
        }
        a[first] = key;

        Qsort(ref a, low, first - 1);
        Qsort(ref a, first + 1, high);
    }

    /// <summary>
    /// Finds the column whose header exactly matches propName, using an ordinal-style CompareTo. It
    /// returns null when there is no such column or when the row has fewer cells than that column
    /// index.
    /// </summary>
    private string GetStringByPropertyName(string propName, string[] names, string[] values)
    {
        for (int i = 0; i < names.Length; ++i)
        {
            if ((names[i]).CompareTo(propName) == 0)
            {
                if (i >= values.Length)
                {
                    Debug.LogWarning("propName("+propName+"),name("+names[i]+"),i("+i+")");
                    return null;
                }

                return values[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Fills each public property of a new T from its column. Missing or empty cells leave the
    /// property at its default value. Parse errors are not caught and stop the whole load.
    /// </summary>
    private T GetItemFromNames(string[] names, string[] values)
    {
        T item = new T();

        PropertyInfo[] pis = typeof(T).GetProperties();

        foreach (PropertyInfo pi in pis)
        {
            string cellText = GetStringByPropertyName(pi.Name, names, values);
            if (!string.IsNullOrEmpty(cellText))
            {
                if (pi.PropertyType == typeof(string))
                {
                    // Turns the two characters backslash and n in a cell into a real line break.
                    pi.SetValue(item, cellText.Replace(@"\n", "\n"), null);
                }
                else if (pi.PropertyType == typeof(float))
                {
                    pi.SetValue(item, float.Parse(cellText), null);
                }
                else if (pi.PropertyType == typeof(Byte) || pi.PropertyType == typeof(byte))
                {
                    pi.SetValue(item, Byte.Parse(cellText), null);
                }
                else if (pi.PropertyType == typeof(Int32) || pi.PropertyType == typeof(int))
                {
                    pi.SetValue(item, Int32.Parse(cellText), null);
                }
                else if (pi.PropertyType == typeof(string[]))
                {
                    // Array properties are written as values separated by '|', so "1|2|3" becomes
                    // the int array {1,2,3}.
                    string[] parts = cellText.Split('|');
                    pi.SetValue(item, parts, null);
                }
                else if (pi.PropertyType == typeof(float[]))
                {
                    string[] parts = cellText.Split('|');
                    float[] floats = new float[parts.Length];
                    for (int i = 0; i < parts.Length; ++i)
                    {
                        floats[i] = float.Parse(parts[i]);
                    }
                    pi.SetValue(item, floats, null);
                }
                else if (pi.PropertyType == typeof(Int32[]))
                {
                    string[] parts = cellText.Split('|');
                    Int32[] ints = new Int32[parts.Length];
                    for (int i = 0; i < parts.Length; ++i)
                    {
                        ints[i] = Int32.Parse(parts[i]);
                    }
                    pi.SetValue(item, ints, null);
                }
                else if (pi.PropertyType == typeof(Byte[]))
                {
                    string[] parts = cellText.Split('|');
                    Byte[] bytes = new Byte[parts.Length];
                    for (int i = 0; i < parts.Length; ++i)
                    {
                        bytes[i] = Byte.Parse(parts[i]);
                    }
                    pi.SetValue(item, bytes, null);
                }
                else
                {
                    // Any other property type is treated as an enum and parsed by member name or
                    // number; a type that is not an enum throws here.
                    pi.SetValue(item, Enum.Parse(pi.PropertyType, cellText), null);
                }
            }
        }
        return item;
    }

}

/// <summary>
/// Holds a loading coroutine and the table name to pass to it, so loads can be listed and started
/// later. InitLoad matches the signature of DeSerializeNow.
/// </summary>
public class TableLoad
{
    public delegate IEnumerator InitLoad(string strName);
    public InitLoad m_action;

    public string m_strName = "";

    public TableLoad(InitLoad action, string strName)
    {
        this.m_action = action;
        this.m_strName = strName;
    }

    /// <summary>
    /// Starts nothing by itself; it only creates the enumerator, which the caller must run, for
    /// example as a Unity coroutine.
    /// </summary>
    public IEnumerator Loading()
    {
        return m_action(m_strName);
    }
}
