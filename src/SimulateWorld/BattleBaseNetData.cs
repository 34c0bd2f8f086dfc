/*
 * Plain data classes for a simulated battle's network payload. BattleInfo carries the match header
 * and two BattleCamp sides, each holding lists of role, buff and rule entries. BattleReport
 * carries seed, random and client version fields. Both implement ServerHead, whose getter and
 * setter only read and overwrite one header flag. Inside namespace SimulateWorld these classes
 * hide the global BattleInfo, BattleReport, BattleReleaseSkills and BattleReleaseSkill of the same
 * names, which need global:: from here.
 */
using AnimationOrTween;
using System.Collections.Generic;
using UnityEngine;
using System;
using Client.Data;
using BattleInterface;

namespace SimulateWorld
{
    /// <summary>
    /// Lets code read or replace the header flag without knowing which payload class it holds.
    /// </summary>
    public interface ServerHead
    {
        int GetBattleHeadFlag();
        void SetBattleHeadFlag(int flag);
    }
    //战斗Info数据
    public class BattleInfo : ServerHead
    {
        /// <summary>
        /// Defaults to int.MaxValue - 1 = 2147483646, one above BattleReport's 2147483645, so the
        /// two classes start with different flags. SetBattleHeadFlag can overwrite either.
        /// </summary>
        public int battleHeadFlag = int.MaxValue - 1;
        public long startGameMS;
        public int servertype;
        public int battleuid;
        /// <summary>
        /// seed is an int here, whereas the global BattleInfo keeps seed as a string.
        /// </summary>
        public int seed;
        public int randate;
        public long ownerid;
        public int mapid;
        public int musicid;
        public int battleType;
        public MessageChannel channel;
        public BattleCamp battle1;
        public BattleCamp battle2;

        public int GetBattleHeadFlag()
        {
            return battleHeadFlag;
        }

        public void SetBattleHeadFlag(int flag)
        {
            this.battleHeadFlag = flag;
        }
    }
    public class BattleReport : ServerHead
    {
        public int battleHeadFlag = int.MaxValue - 2;
        public int seed;
        public int randomTimes;
        //ClientVersion
        public int ClientVersion;
        public long random_time;

        public int GetBattleHeadFlag()
        {
            return battleHeadFlag;
        }

        public void SetBattleHeadFlag(int flag)
        {
            this.battleHeadFlag = flag;
        }
    }
    public class BattleCamp
    {
        //阵营
        public int camp;
        //标记
        public int mask;
        //用户名字
        public string userName;
        //用户等级
        public int level;
        //联盟？？
        public int partnerUid;
        //四维
        public int ap;
        public int dp;
        public int cp;
        public int hp;
        public int dcp;
        public int rolesCount;
        //以下为数组数据
        public List<BattleRoleInfo> roleInfos = new List<BattleRoleInfo>();
        /// <summary>
        /// These lists, like roleInfos above, start empty rather than null on a new instance.
        /// Callers can Add or count without a null check unless a field is reassigned.
        /// </summary>
        public List<BattleBuffInfo> buffInfos = new List<BattleBuffInfo>();
        public List<BattleViceViewInfo> viceviewInfos = new List<BattleViceViewInfo>();
    }
    //角色数据
    public class BattleRoleInfo
    {
        //以下为数组数据
        public List<int> skillIds = new List<int>();
        /// <summary>
        /// skillLvs is independent of skillIds: this class does not keep their lengths equal or
        /// their entries paired.
        /// </summary>
        public List<int> skillLvs = new List<int>();

        //战斗(Values)
        public int employeeID;
        //站位(站位信息，定义在全局宏中，无站位标记的，通常为召唤兽等无站位信息的单位)
        public int standPos;
        //动画执行速度
        public int speed;
        //角色ID，
        public int roleid;
        //角色名称
        public string roleName;
        //角色等级
        public int level;
        //角色职业
        public int employee;
        //角色性别
        public int gender;

        public int cp;
        public int dcp;
        public int ap;
        public int dpp;
        public int dmp;
        public int hp;
        public int mp;
        public int sp;
        public int dtp;
        public int tp;

        public int starLevel;
        public int equipLevel;
        public int skillLevel;
        public int godSkillLevel;

        public int character_id;
        public int index;
        public int heartID;
    }
    /// <summary>
    /// 角色初始附加属性数据
    /// </summary>
    public class BattleRoleExtraInfo
    {
        public int Index;
        public int HeartID;
    }
    //Buff数据
    public class BattleBuffInfo
    {
        //以下为数组数据

        //站位信息
        public int standPos;
        //Buff等级
        public int buffLv;
        //BuffID
        public int buffid;
        //BuffID
        public int buffUid;
    }

    //规则数据
    public class BattleViceViewInfo
    {
        public int type;
        public int ruleid;
        public int preID;
        public int value;
    }
    #region 这部分是参考战斗事件的定义


    //buff事件
    public class BuffEventData
    {
        public int casterStandPos;
        public int roleStandPos;
        public int skillId;
        public int targetStandPos;
        public int triggerType;
        public int buffUId;
        public int buffureId;
    }
    //技能顺序
    public class BattleReleaseSkills
    {
        /// <summary>
        /// releaseSkillCount is separate from releaseSkillDatas, which starts null. Nothing here
        /// ties the count to the list length.
        /// </summary>
        public int releaseSkillCount;
        public List<BattleReleaseSkill> releaseSkillDatas;
    }
    //技能数据
    public class BattleReleaseSkill
    {
        public int StandPos;
        public int SkillId;
        public int SkillLv;
        public int SkillType;
    }

    #endregion

}
