/*
 * Builds one role's skill script groups from the text stored under filename. The text is split on
 * '#', and each section after the first becomes a SkillExpParserGroup, keyed by the int value of
 * the SkillExpGroupUseage parsed from that section. Get returns the group for a key, or null.
 */
using System.Collections.Generic;
using BattleHost;

namespace BattleHost
{
    class ExpGroupSet
    {
        public string scriptName;
        public Dictionary<int, SkillExpParserGroup> groups;
        public ExpGroupSet(Role role, string filename)
        {
            scriptName = filename;
            groups = new Dictionary<int, SkillExpParserGroup>();

            string content = Singleton<BattleHostImpl>.me.initData.GetExpString(filename);

            string[] splitContent = content.Split('#');
            // Starting at 1 skips whatever text comes before the first '#'.
            for (int i = 1; i < splitContent.Length; i++)
            {
                BattleInterface.SkillExpGroupUseage index =  BattleInterface.SkillExpGroupUseage.attack;
                string subString = splitContent[i];

                if (subString.IndexOf('#') != -1)
                {
                    subString = subString.Substring(subString.IndexOf('#'));
                }
                if (subString.IndexOf("//") != -1)
                {
                    subString = subString.Substring(0, subString.IndexOf("//"));
                }
                if (subString.Length == 0)
                {
                    // 如果没有一些东西则跳过
                    continue;
                }
                // Enum.Parse throws when the section text is not a SkillExpGroupUseage name, and
                // groups.Add throws when two sections parse to the same value.
                index = (BattleInterface.SkillExpGroupUseage)System.Enum.Parse(typeof(BattleInterface.SkillExpGroupUseage), subString);
                // The group parses the full section text, not the shortened name text used for the
                // key.
                groups.Add((int)index, new SkillExpParserGroup(role, splitContent[i], (int)index));
            }
        }

        public SkillExpParserGroup Get(int index)
        {
            if (groups.ContainsKey(index))
            {
                return groups[index];
            }
            return null;
        }
    }
}
