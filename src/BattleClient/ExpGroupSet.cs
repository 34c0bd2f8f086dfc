/*
 * Builds, for one role, a SkillExpParserGroup for each expression section of a skill script file,
 * keyed by the section's SkillExpGroupUseage value as an int. Section text comes from
 * ExpGroupSetMgr's cache, so a file is read once while each role gets its own parser groups.
 */
using System.Collections.Generic;
using BattleClient;
using BattleInterface;

namespace BattleClient
{
    public class ExpGroupSet
    {
        public Dictionary<int, SkillExpParserGroup> groups;

        public string m_strScriptName;
        ClientRole role = null;

        public ExpGroupSet(ClientRole roleInput, string filename)
        {
            role = roleInput;
            groups = new Dictionary<int, SkillExpParserGroup>();
            Dictionary<SkillExpGroupUseage, string> mapSkillContent = ExpGroupSetMgr.me.GetSkillGroupContentList(filename);
            foreach (KeyValuePair<SkillExpGroupUseage, string> pair in mapSkillContent)
            {
                groups.Add((int)pair.Key, new SkillExpParserGroup(role, pair.Value, (int)pair.Key));
            }
            m_strScriptName = filename;
        }

        /// <summary>
        /// Returns null when the file has no section for index.
        /// </summary>
        public SkillExpParserGroup Get(int index)
        {
            if (groups.ContainsKey(index))
            {
                return groups[index];
            }
            return  null;        
        }
    }
}
