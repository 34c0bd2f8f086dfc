/*
 * Works out red points for the main activity entry from bit flags in the player's event data,
 * covering monthly sign-in, seven-day login and the growth fund. It also stores the reward chosen
 * for a sign-in. CheckRedPointForMainActivity ORs the three checks and stops at the first true
 * one.
 */
using Net.Data;
using UI;
using UnityEngine;

namespace Client.Data
{
    public class UiMainActivityData 
    {
        public string rewardspriteName;
        public string rewardname;
        public int rewardcount;
        public int id;
        private uint one = 1;

        public bool CheckRedPointForMainActivity()
        {
            return CheckRedPointForSign() ||
                   CheckRedPointForSeven() ||
                   CheckRedPointForGrowth();
        }

        public bool CheckRedPointForSeven()
        {
            if (Singleton<UserData>.me.player.Instance.Instances.ContainsKey(10109))//加判断 新号也没有完成第二天就是红点
            {
                // Days 1 to 7 map to bits 1 to 7, and a day is a red point when its bit is clear
                // and LoginDays has reached it. Example: LoginDays 2 and SevenLogin 2 (only bit 1
                // set) leaves day 2's bit clear, so the result is true.
                for (int i = 0; i < 7; i++)
                {
                    if (getDaysForSeven(i + 1) == 0&&Singleton<UserData>.me.player.Other.LoginDays>=i+1)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Returns the masked bit itself, not 0 or 1: day 3 uses mask 8 and returns 8 if that bit
        /// is set, 0 if not.
        /// </summary>
        public int getDaysForSeven(int days)
        {
            int mask = 1 << days;
            return Singleton<UserData>.me.player.Event.SevenLogin & mask;
        }
        public bool CheckRedPointForGrowth()
        {
            bool canget = false;
            int index = (int)Singleton<UserData>.me.player.Event.GrowthFund;
            int level=Singleton<UserData>.me.player.TeamLevel;
            // Position 0 of the GrowthFund value must be set and the level must be at least 10.
            // After that, any clear position among 1 to num gives true.
            bool pay = Utils.getGuideCommonValue(0, index);
            if (pay)
            {
                if (level >= 10)
                {
                    // One check per fund tier the team level has reached (10, 20, 30, 40, 45 ...),
                    // so level 47 gives 5. Each check reads the flag of its own tier, starting at bit 1.
                    int num = Singleton<Table<UiGrowthData>>.me.GetAllDataList().FindAll(d => level >= d.NeedLevel).Count;
                    for (int i = 0; i < num; i++)
                    {
                        bool re = Utils.getGuideCommonValue(i + 1, index);
                        if (re == false)
                        {
                            canget = true;
                        }
                    }
                }
            }
            else
            {
                canget = false;
            }
            return canget;
        }

        /// <summary>
        /// 一月内签到的天数
        /// 
        /// </summary>
        /// <param name="days"></param>
        public uint getDaysForSign(int days)
        {
            // The mask is a uint shift of one. C# uses only the low five bits of the shift count,
            // so days 32 gives mask 1 again.
            uint mask = one << days;
            return Singleton<UserData>.me.player.Event.MonthCheckIn & mask;
        }

        /// <summary>
        /// Only stores the four values in the public fields; no method in this class reads them.
        /// </summary>
        public void UpdataRewardForSign(string spriteName, string name, int count,int id)
        {
            rewardspriteName = spriteName;
            rewardname = name;
            rewardcount = count;
            this.id = id;
        }

        public bool CheckRedPointForSign()
        {
            // Only bit 0 of MonthCheckIn is checked, the same bit that getDaysForSign(0) reads.
            if ((1u & Singleton<UserData>.me.player.Event.MonthCheckIn) == 0)
            {
                return true;
            }
            return false;
        }
    }
}
