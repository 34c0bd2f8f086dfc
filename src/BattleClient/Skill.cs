/*
 * Client view of one role skill. It pairs the skill data with the role's SkillExpParserGroup whose
 * key equals the skill's index. bIsExistExp records whether such a group exists, and
 * GetTotalDuration reports its duration, or 0 when there is none.
 */
using BattleInterface;
using UnityEngine;

namespace BattleClient
{
    public class Skill
    {
        public BattleInterface.SkillData data;
        public ClientRole role;
        public int index;
        public SkillExpParserGroup expParserGroup;
        public bool bIsExistExp = false;
        public Skill(BattleInterface.SkillData data, ClientRole role, int index)
        {
            this.data = data;
            this.role = role;
            this.index = index;
            SwitchSillScript(role.data.SkillScript[0]);
            bIsExistExp = true;
            if (expParserGroup == null)
            {
                bIsExistExp = false;
            }
        }

        public void SwitchSillScript(string skillScript)
        {
            // Looks up the group by index in the role's expGroupSet; the result is null when that
            // section is absent.
            expParserGroup = role.expGroupSet.Get(index);
        }

        public float GetTotalDuration()
        {
            float durTime = 0;
            if (expParserGroup != null)
            {
                durTime = expParserGroup.GetTotalDuation();
            }
            return durTime;
        }
    }
}
