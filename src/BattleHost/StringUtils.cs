/*
 * Formats a battle output message as one line of text for logs. The common fields come first, then
 * extra fields chosen by outType; any other outType gets only the common fields. Each branch casts
 * with as, so outType must match the object's class, or the cast yields null and the next field
 * read throws.
 */
using System.Collections.Generic;
using BattleInterface;


namespace BattleHost
{
    class StringUtils
    {
        public StringUtils()
        { }

        public static string ToString(OutBase outBase)
        {
            // Enum fields print by name, so a fire message starts like "outType:OutFireSkill,
            // roleIndex:2, ...".
            string retStr = "outType:" + outBase.outType + ", roleIndex:" + outBase.roleIndex + ", matchingTime:" + outBase.matchingTime + ", time:" + outBase.time;
            if (outBase.outType == OutType.OutFireSkill)
            {
                OutFireSkill outFireSkill = outBase as OutFireSkill;
                retStr += ", skillIndex:" + outFireSkill.skillIndex;
                retStr += ", targets:(";
                // Each index is followed by a comma, so targets 3 and 5 print as "targets:(3,5,)"
                // and an empty list prints as "targets:()".
                foreach (int targetIndex in outFireSkill.targets)
                {
                    retStr += targetIndex + ",";
                }
                retStr += ")";
            }
            else if (outBase.outType == OutType.OutReleaseSkill)
            {
                OutReleaseSkill outReleaseSkill = outBase as OutReleaseSkill;
                // This branch joins its fields with a bare "," separator, unlike the ", " used by
                // the fire-skill, property and add-role branches.
                retStr += ",attackerIndex:" + outReleaseSkill.attackerIndex;
                retStr += ",definderIndex:" + outReleaseSkill.definderIndex;
                retStr += ",skillIndex:" + outReleaseSkill.skillIndex;
                retStr += ",isHit:" + outReleaseSkill.isHit;
                retStr += ",isCure:" + outReleaseSkill.isCure;
                retStr += ",isHit:" + outReleaseSkill.isHit;
                retStr += ",isDodge:" + outReleaseSkill.isDodge;
                retStr += ",isInvincibleImmune:" + outReleaseSkill.isInvincibleImmune;
                retStr += ",isPhysicImmune:" + outReleaseSkill.isPhysicImmune;
                retStr += ",isMagicImmune:" + outReleaseSkill.isMagicImmune;
                retStr += ",isCritical:" + outReleaseSkill.isCritical;
                retStr += ",isAddDamage:" + outReleaseSkill.isAddDamage;
                retStr += ",isSubDamage:" + outReleaseSkill.isSubDamage;
                retStr += ",flyStatus:" + outReleaseSkill.flyStatus;
                retStr += ",damage:" + outReleaseSkill.damage;
                retStr += ",baseDamage:" + outReleaseSkill.baseDamage;
                retStr += ",damageAdd:" + outReleaseSkill.damageAdd;
                retStr += ",isJinLiao:" + outReleaseSkill.isJinLiao;
                retStr += ",cure:" + outReleaseSkill.cure;
            }
            else if (outBase.outType == OutType.OutBuffChanged)
            {
                OutBuffChanged outBuffChanged = outBase as OutBuffChanged;
                retStr += ",gainlose:" + outBuffChanged.gainlose;
                retStr += ",buffid:" + outBuffChanged.buffid;
            }
            else if (outBase.outType == OutType.OutBattleResult)
            {
                OutBattleResult outBattleResult = outBase as OutBattleResult;
                // result and its roles dictionary must be non-null, or these reads throw.
                retStr += ",winlose:" + outBattleResult.result.winlose;
                retStr += ",star:" + outBattleResult.result.star;
                retStr += ", roles:(";
                foreach (KeyValuePair<int, RoleData> kvp in outBattleResult.result.roles)
                {
                    // Each role prints as its key and Hp, as in "2:150,", in the dictionary's
                    // enumeration order.
                    retStr += kvp.Key + ":" + kvp.Value.Hp + ",";
                }
                retStr += ")";
            }
            else if (outBase.outType == OutType.OutRolePropertityChanged)
            {
                OutRolePropertityChanged propertyChanged = outBase as OutRolePropertityChanged;
                retStr += ", roleProperty:" + propertyChanged.roleProperty;
                retStr += ", origin:" + propertyChanged.origin;
                retStr += ", current:" + propertyChanged.current;
                retStr += ", deita:" + propertyChanged.deita;
            }
            else if (outBase.outType == OutType.OutAddRole)
            {
                OutAddRole addRole = (outBase as OutAddRole);
                // roleData must be set, or reading Id throws.
                retStr += ", roleId:" + addRole.roleData.Id;
                retStr += ", Name:" + addRole.roleData.Name;
            }
            return retStr;
        }
    }
}
