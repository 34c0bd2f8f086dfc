/*
 * Loads skill expression script files, splits them into sections keyed by SkillExpGroupUseage and
 * caches the result per file name. Files come from Resources under csv/skillexp/, or from a full
 * file path when a forced reload is requested; a forced reload falls back to the resource when
 * that file gives no sections. Both loaders pass the text through ParseSkillGroupContent, and
 * GetFileContent rejoins the cached sections into one string. Callers receive the cached
 * dictionary itself, so RemoveAll also empties dictionaries they still hold.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using BattleInterface;

namespace BattleClient
{
    /// <summary>
    /// 管理技能表达式脚本
    /// </summary>
    public class ExpGroupSetMgr : Singleton<ExpGroupSetMgr>
    {
        #region 表达式脚本相关
        /// <summary>
        /// Maps each file name to its section map; entries are filled lazily by
        /// GetSkillGroupContentList.
        /// </summary>
        public Dictionary<string, Dictionary<SkillExpGroupUseage, string>> m_mapSkillTextGroupContents = new Dictionary<string, Dictionary<SkillExpGroupUseage, string>>();
        /// <summary>
        /// 初始所有的技能组脚本层
        /// </summary>
        public void Init()
        {
            m_mapSkillTextGroupContents.Clear();
        }
        /// <summary>
        /// 清空所有的技能组
        /// </summary>
        public void RemoveAll()
        {
            foreach (Dictionary<SkillExpGroupUseage, string> mapSkillContent in m_mapSkillTextGroupContents.Values)
            {
                mapSkillContent.Clear();
            }
            m_mapSkillTextGroupContents.Clear();
        }

        /// <summary>
        /// 获取一个技能组的信息
        /// </summary>
        /// <param name="strFileName">组的脚本文件名</param>
        public Dictionary<SkillExpGroupUseage, string> GetSkillGroupContentList(string strFileName)
        {
            Dictionary<SkillExpGroupUseage, string> mapSkillContent;
            // The first request for a file loads and caches it; later requests return the same
            // instance.
            if (!m_mapSkillTextGroupContents.TryGetValue(strFileName, out mapSkillContent))
            {
                mapSkillContent = GetSkillGroupContentFromTextFile(strFileName);
                m_mapSkillTextGroupContents.Add(strFileName, mapSkillContent);
            }
            return mapSkillContent;
        }

        /// <summary>
        /// 获取一个技能组的信息
        /// </summary>
        /// <param name="path">外部完整脚本文件</param>
        /// <param name="strFileName">默认脚本文件</param>
        /// <param name="force">是否强制更新</param>
        /// <returns></returns>
        public Dictionary<SkillExpGroupUseage, string> GetSkillGroupContentList(string path, string strFileName, bool force = false)
        {
            Dictionary<SkillExpGroupUseage, string> mapSkillContent;
            // A forced reload reads the external file and replaces the cached entry with the
            // indexer, so an existing key does not throw as Add would. A missing file, or one with
            // no sections, falls back to the resource copy.
            if (force)
            {
                mapSkillContent = GetSkillGroupContentFromFilePath(path);
                if (mapSkillContent.Count <= 0)
                {
                    mapSkillContent = GetSkillGroupContentFromTextFile(strFileName);                
                }
                m_mapSkillTextGroupContents[strFileName] = mapSkillContent;
                return mapSkillContent;
            }
            else
            {
                if (!m_mapSkillTextGroupContents.TryGetValue(strFileName, out mapSkillContent))
                {
                    mapSkillContent = GetSkillGroupContentFromTextFile(strFileName);
                    m_mapSkillTextGroupContents.Add(strFileName, mapSkillContent);
                }
                return mapSkillContent;
            }
        }

        /// <summary>
        /// 从本地读取脚本
        /// </summary>
        /// <param name="path">完整脚本路径</param>
        /// <returns></returns>
        Dictionary<SkillExpGroupUseage, string> GetSkillGroupContentFromFilePath(string path)
        {
            // A missing file yields an empty map, which the forced path treats as the cue to use
            // the resource.
            if (!File.Exists(path))
            {
                return new Dictionary<SkillExpGroupUseage, string>();
            }
            string txtContent = File.ReadAllText(path);
            return ParseSkillGroupContent(txtContent);      
        }

        /// <summary>
        /// 从文本资源获取列表
        /// </summary>
        /// <param name="strFileName"></param>
        /// <returns></returns>
        Dictionary<SkillExpGroupUseage, string> GetSkillGroupContentFromTextFile(string strFileName)
        {
            TextAsset txtAsset = Resources.Load<TextAsset>("csv/skillexp/"+ strFileName);
            string strAllContent = txtAsset.text;
            return ParseSkillGroupContent(strAllContent);
        }

        /// <summary>
        /// 解析
        /// </summary>
        /// <param name="strAllContent"></param>
        /// <returns></returns>
        Dictionary<SkillExpGroupUseage, string> ParseSkillGroupContent(string strAllContent)
        {
            Dictionary<SkillExpGroupUseage, string> mapSkillContent = new Dictionary<SkillExpGroupUseage, string>();
            // Sections start at '#', and text before the first '#' is skipped because the loop
            // starts at 1. Example: "#A// note#B" gives the sections "A// note" and "B".
            string []expContents = strAllContent.Split('#');
            for(int i = 1; i < expContents.Length; i++)
            {
                string val = expContents[i];
                if (val.IndexOf('#') != -1)
                {
                    val = val.Substring(val.IndexOf('#'));
                }
                // The key is the text up to the first "//", but the stored value is the whole
                // section with the comment included, so "A// note" is stored under A as "A//
                // note".
                if (val.IndexOf("//") != -1)
                {
                    val = val.Substring(0, val.IndexOf("//"));
                }
                // Empty sections, such as those produced by "##", are skipped.
                if (val.Length == 0)
                    continue;
                // Enum.Parse throws when the name is not a SkillExpGroupUseage member, and Add
                // throws when a name repeats within one file.
                SkillExpGroupUseage eUseage = (SkillExpGroupUseage)Enum.Parse(typeof(SkillExpGroupUseage), val);
                mapSkillContent.Add(eUseage, expContents[i]);
            }
            return mapSkillContent;
        }


        public void ShowSkillGroupContent(string strFileName)
        {
            Dictionary<SkillExpGroupUseage, string> mapSkillContent = GetSkillGroupContentList(strFileName);
            Debug.Log("ShowSkillGroupContent:strFileName(" + strFileName + "),mapSkillContent(" + mapSkillContent.Count + ")");
            foreach (KeyValuePair<SkillExpGroupUseage, string> pair in mapSkillContent)
            {
                Debug.Log("Key(" + pair.Key + "),value(" + pair.Value + ")");
            }
        }

        public string GetFileContent(string strFileName)
        {
            string retText = string.Empty;
            if (string.IsNullOrEmpty(strFileName))
            {
                Debuger.LogError("Error ExpGroupSetMgr:strFileName(" + strFileName + ")");
            }
            else
            {
                Dictionary<SkillExpGroupUseage, string> mapSkillContent = GetSkillGroupContentList(strFileName);
                foreach (KeyValuePair<SkillExpGroupUseage, string> pair in mapSkillContent)
                {
                    // Prefixing each stored section with '#' rebuilds text that
                    // ParseSkillGroupContent reads back into the same map. Section order follows
                    // dictionary enumeration, and any text before the first '#' is not restored.
                    retText = retText + "#" + pair.Value; 
                }
            }
            return retText;
        }

        public string GetFileContent(string path, string strFileName)
        {
            string retText = string.Empty;
            if (string.IsNullOrEmpty(strFileName))
            {
                Debuger.LogError("Error ExpGroupSetMgr:strFileName(" + strFileName + ")");
            }
            else
            {
                // Always forces a reload from path, which refreshes the cache entry for
                // strFileName.
                Dictionary<SkillExpGroupUseage, string> mapSkillContent = GetSkillGroupContentList(path, strFileName, true);
                foreach (KeyValuePair<SkillExpGroupUseage, string> pair in mapSkillContent)
                {
                    retText = retText + "#" + pair.Value;
                }
            }
            return retText;
        }
        #endregion //表达式脚本相关
    }
}
