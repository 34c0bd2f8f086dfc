/*
 * Tracks resource versions in two maps keyed by prefixed file name: the versions in the server's
 * current list and the versions already downloaded locally. ProcessCurVerInfo fills the current
 * map from text, and LoadVerFile fills the local map from the lastVer text file.
 * ProcessDownloadFile copies a resource's current version into the local map, and SaveVerFile
 * writes the local map back to that file. IsLocalVerExist reports a resource as up to date only
 * when both maps hold it with equal strings. SetResourceVersionRand appends a random suffix to a
 * current version so it stops matching the local record.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// 资源下载版本控制
/// </summary>
public class ResourceLoadVerControl
{
    //资源类型判断 随机参数
    public const string RAND_SIGN = "_rand_";
    //下载版本文件
    private const string VER_FILENAME = "lastVer";

    //本地最新已下载资源版本
    private Dictionary<string, string> m_mapLocalFiles = new Dictionary<string, string>();
    //当前版本资源版本
    private Dictionary<string, string> m_mapCurVerFiles = new Dictionary<string, string>();

    public ResourceLoadVerControl()
    {
        Init();
    }

    //初始化
    private void Init()
    {
        m_mapLocalFiles.Clear();
        m_mapCurVerFiles.Clear();
    }

    //往文件中增加资源的最新版本
    private void AddLocalFile(string strFileName, string strVer)
    {
        // An existing entry is overwritten, so the version recorded last wins.
        if (m_mapLocalFiles.ContainsKey(strFileName))
        {
            m_mapLocalFiles[strFileName] = strVer;
        }
        else
        {
            m_mapLocalFiles.Add(strFileName, strVer);
        }
    }

    //保存资源版本文件
    //包括：资源名，版本  {strFileName = strVer}
    public void SaveVerFile()
    {
        // An empty map empties an existing version file on disk, so removed records do not
        // reappear on the next load.
        if (m_mapLocalFiles.Count == 0)
        {
            string strEmptyFileName = ResourceLoadConfig.GetLocalResFilePath(ResourceLoadType.Text, VER_FILENAME);
            if (File.Exists(strEmptyFileName))
            {
                File.WriteAllText(strEmptyFileName, string.Empty);
            }
            return;
        }
        //保存完整路径
        string strFullFileName = ResourceLoadConfig.GetLocalResFilePath(ResourceLoadType.Text, VER_FILENAME);
        Debug.Log("SaveVerFile:" + strFullFileName);

        string strDirectoryPath = ResourceLoadConfig.GetLocalResDirPath(ResourceLoadType.Text);
        if (!Directory.Exists(strDirectoryPath))
        {
            Directory.CreateDirectory(strDirectoryPath);
        }

        Debug.Log("SaveVerFile:" + strDirectoryPath);
        StringBuilder ioData = new StringBuilder();
        //写入搜集到的信息
        foreach (KeyValuePair<string, string> item in m_mapLocalFiles)
        {
            // Each entry is written as a "name = version" line, which AnalyzeData splits back on
            // spaces and '=' when the file is loaded.
            string str = item.Key + " = " + item.Value;
            ioData.AppendLine(str);
        }
        File.WriteAllText(strFullFileName, ioData.ToString());
    }

    //加载资源版本文件
    //包括：资源名，版本  {strFileName = strVer}
    public void LoadVerFile()
    {
        Debug.Log("LoadVerFile:");
        // If the file is absent, the local map is left as it was.
        if (ResourceLoadConfig.IsLocalResFileExist(ResourceLoadType.Text, VER_FILENAME))
        {
            string strContent = ResourceLoadConfig.GetResFileString(ResourceLoadType.Text, VER_FILENAME);
            //解析数据
            AnalyzeData(strContent, ref m_mapLocalFiles);
        }
    }

    //判断本地Resource是否是最新文件
    //文件名，文件版本
    private bool IsLastVerResFile(string strFileName, string strVer)
    {
        bool bIsLastVer = false;
        if (m_mapLocalFiles.ContainsKey(strFileName))
        {
            if (m_mapLocalFiles[strFileName] == strVer)
            {
                bIsLastVer = true;
            }
        }
        return bIsLastVer;
    }

    //移除已过期的资源的记录
    //资源名，资源编号
    public void RemoveVerInfo(string strFileName)
    {
        Debug.Log("RemoveVerInfo:strFileName(" + strFileName + ")");
        if (m_mapLocalFiles.ContainsKey(strFileName))
        {
            m_mapLocalFiles.Remove(strFileName);
        }
    }

    //处理当前最新版本的文件列表信息
    public void ProcessCurVerInfo(string strContent)
    {
        AnalyzeData(strContent, ref m_mapCurVerFiles);
    }

    //解析数据
    //"#"开头的为注释 空格或=号隔开键值对
    public bool AnalyzeData(string strData, ref Dictionary<string, string> mapParamMap)
    {
        if (strData != null)
        {
            // The target map is cleared before parsing, so each call replaces its contents instead
            // of merging into them.
            mapParamMap.Clear();

            char[] cSignChar = { '\r', '\n' };
            // Lines are split on CR or LF with empty entries removed, so blank lines and CRLF
            // endings are skipped.
            string[] strWords = strData.Split(cSignChar, System.StringSplitOptions.RemoveEmptyEntries);
            foreach (string word in strWords)
            {
                //注释
                if (word.StartsWith("#"))
                {
                    continue;
                }
                //空格或者= 分开
                char[] cSign = { ' ', '=' };
                // Example: "ui_main = 12" splits into "ui_main" and "12"; a line that splits into
                // any other number of parts, such as "a = b c", is ignored.
                string[] strTemp = word.Split(cSign, System.StringSplitOptions.RemoveEmptyEntries);
                if (strTemp.Length == 2)
                {
                    // Add throws on a key that is already present, so a name repeated in the text
                    // stops the parse with an exception.
                    mapParamMap.Add(strTemp[0], strTemp[1]);
                }
            }
            // Returns true even when no line parsed; it returns false only for null input, and
            // then the map is left untouched.
            return true;
        }
        return false;
    }

    //处理下载的文件  仅前缀
    public void ProcessDownloadFile(string strFilePreFix)
    {
        // A resource missing from the current list is recorded with the literal version "None".
        string strVer = "None";
        if (m_mapCurVerFiles.ContainsKey(strFilePreFix))
        {
            strVer = m_mapCurVerFiles[strFilePreFix];
        }
        AddLocalFile(strFilePreFix, strVer);
    }

    //判断资源是否是最新资源，作为加载使用
    public bool IsLocalVerExist(ResourceLoadType typeRes, string strName)
    {
        string m_strFileName = ResourceLoadConfig.GetFileNameContainPrefix(typeRes, strName);
        if (m_mapLocalFiles.ContainsKey(m_strFileName) && m_mapCurVerFiles.ContainsKey(m_strFileName))
        {
            if (m_mapLocalFiles[m_strFileName] == m_mapCurVerFiles[m_strFileName])
            {
                //最新
                return true;
            }
        }
        return false;
    }
    //设置版本参数
    //随机值标示  "_rand_"
    public void SetResourceVersionRand(string strResourceName)
    {
        // Names not in the current list are left alone.
        if (m_mapCurVerFiles.ContainsKey(strResourceName))
        {
            string strVersion = m_mapCurVerFiles[strResourceName];
            // Any earlier random suffix is cut off first so suffixes don't pile up; for example,
            // "12_rand_0.53" becomes "12" and then "12_rand_0.87", which no longer equals a local
            // "12", so IsLocalVerExist returns false.
            int pos = strVersion.IndexOf(ResourceLoadVerControl.RAND_SIGN);
            if (pos != -1)
            {
                strVersion = strVersion.Substring(0, pos);
            }

            m_mapCurVerFiles[strResourceName] = strVersion + ResourceLoadVerControl.RAND_SIGN + UnityEngine.Random.value.ToString();
        }
    }
}
