/*
 * Turns a server-configured activity into a client event record and decides whether that activity
 * is open at the current server time. SetData must run first, because it creates mData, which
 * CheckActivityOpen and SetEndTime both read. SetData looks up the event table row through
 * GetEventData and copies the start and end times. CheckActivityOpen then tests a time window
 * chosen by mData.Type and mData.Condition, and SetEndTime recomputes endTime by the same
 * Condition rules.
 */
using Net.Data;
using System;
using System.Collections;

namespace Client.Data
{
    public class MEventData
    {
        /// <summary>
        /// Null until SetData runs; the other methods dereference it without a check.
        /// </summary>
        public EventData mData;
        /// <summary>
        /// Compared directly with ServerTime.serverTime, and built as OpenTime or CreateTime plus
        /// hours times 3600, so it is in the server clock's seconds.
        /// </summary>
        public long endTime;
        public long startTime;

        public MEventData()
        {
        }

        public void SetData(ActivityType type, ConfEvent confevent)
        {
            Debuger.Log(type + "/////" + Utils.GetTime(confevent.StartTime.ToString()) + "/////" + Utils.GetTime(confevent.EndTime.ToString()));
            mData = new EventData();
            EventData et = null;
            // Each case picks an event table row type and a display order. A type with no case
            // leaves et null and DisplayOrder at its default, and Dial sets a row but no
            // DisplayOrder.
            switch (type)
            {
                case ActivityType.CfDiamondUse:
                    et = GetEventData(2000);
                    mData.DisplayOrder = 1000;
                    break;
                case ActivityType.CfCoinUse:
                    et = GetEventData(3000);
                    mData.DisplayOrder = 1001;
                    break;
                case ActivityType.CfRecharge:
                    et = GetEventData(4000);
                    mData.DisplayOrder = 1002;
                    break;
                case ActivityType.CfXiMei:
                    et = GetEventData(5000);
                    mData.DisplayOrder = 1002;
                    break;
                case ActivityType.CfGwelfareInfo:
                    et = GetEventData(6000);
                    mData.DisplayOrder = 0;
                    mData.ImageId = 27;
                    break;
                case ActivityType.CfDiamondCall:
                    et = GetEventData(6001);
                    mData.DisplayOrder = 1003;
                    break;
                case ActivityType.CFExchange:
                    et = GetEventData(6006);
                    mData.DisplayOrder = 1003;
                    break;
                case ActivityType.CfDailyPay:
                    et = GetEventData(6002);
                    mData.DisplayOrder = 1007;
                    break;
                case ActivityType.Dial:
                    et = GetEventData(6005);
                    break;
                case ActivityType.CFForcesTo:
                    et = GetEventData(6003);
                    mData.DisplayOrder = 1005;
                    break;
                case ActivityType.CFForcesUp:
                    et = GetEventData(6004);
                    mData.DisplayOrder = 1006;
                    break;
                case ActivityType.CFLoginTotal:
                    et = GetEventData(6007);
                    mData.DisplayOrder = 1008;
                    break;
                case ActivityType.CFSingleb:
                    et = GetEventData(6008);
                    mData.DisplayOrder = 1009;
                    break;
            }
            mData.Type = (int)type;
            // Fixed at 1000, so a freshly set record is judged by the startTime/endTime window in
            // CheckActivityOpen and matches no branch in SetEndTime.
            mData.Condition = 1000;
            startTime = confevent.StartTime;
            endTime = confevent.EndTime;
            mData.Desc = confevent.Desc;
            // Without a table row, Name keeps its default and ImageId keeps any case value. For
            // example, CfGwelfareInfo keeps 27, though a found row overwrites it below.
            if (et == null)
                return;
            mData.Name = et.Name;
            mData.ImageId = et.ImageId;
        }

        /// <summary>
        /// Linear scan over every table row; the first row whose Type matches wins, so later
        /// duplicates are ignored, and null is returned when none match.
        /// </summary>
        public EventData GetEventData(int type)
        {
            ArrayList al = Singleton<Table<EventData>>.me.GetAllData();
            for (int i = 0; i < al.Count; i++)
            {
                EventData ed = al[i] as EventData;
                if (ed.Type == type)
                {
                    return ed;
                }
            }
            return null;
        }

        public bool CheckActivityOpen()
        {
            // Types 110 and 117 count as open before any Condition test.
            if (mData.Type == 110)
            {
                return true;
            }
            if (mData.Type == 117)
            {
                return true;
            }
            if (mData.Condition == 3)
            {
                return true;
            }
            // The window is counted in hours from OpenTime, start inclusive and end exclusive.
            // With StartTime[0]=24 and EndTime[0]=72, it is open from OpenTime+86400 up to but not
            // including OpenTime+259200.
            if (mData.Condition == 4)
            {
                long os_starTime = Singleton<UserData>.me.player.OpenTime + mData.StartTime[0] * 3600;
                DateTime s_time = Utils.GetTime(Singleton<ServerTime>.me.serverTime.ToString());
                DateTime st = Utils.GetTime(os_starTime.ToString());
                DateTime et = Utils.GetTime((mData.EndTime[0] * 3600 + Singleton<UserData>.me.player.OpenTime).ToString());
                int sub_time = (int)s_time.Subtract(st).TotalSeconds;
                int sub_time2 = (int)s_time.Subtract(et).TotalSeconds;
                if (sub_time >= 0 && sub_time2 < 0)
                {
                    return true;
                }
            }
            else if (mData.Condition == 2)
            {
                // Same half-open hour window as Condition 4, but measured from the account's
                // CreateTime.
                long starTime = Singleton<UserData>.me.player.User.CreateTime + mData.StartTime[0] * 3600;
                DateTime s_time = Utils.GetTime(Singleton<ServerTime>.me.serverTime.ToString());
                int sub_time = (int)s_time.Subtract(Utils.GetTime(starTime.ToString())).TotalSeconds;
                if (sub_time >= 0)
                {
                    DateTime s_time2 = Utils.GetTime(Singleton<ServerTime>.me.serverTime.ToString());
                    int sub_time2 = (int)s_time2.Subtract(Utils.GetTime((mData.EndTime[0] * 3600 + Singleton<UserData>.me.player.User.CreateTime).ToString())).TotalSeconds;
                    if (sub_time2 < 0)
                    {
                        return true;
                    }
                }
            }
            else if (mData.Condition == 1)
            {
                // StartTime holds six date fields in DateTime constructor order (year, month, day,
                // hour, minute, second). The end comes from the endTime field rather than the
                // EndTime array.
                int[] led = mData.StartTime;
                DateTime nt = Utils.GetTime(Singleton<ServerTime>.me.serverTime.ToString());


                int sub_time = (int)nt.Subtract(Utils.GetTime(endTime.ToString())).TotalSeconds;
                int sub_time2 = (int)nt.Subtract(new DateTime(led[0], led[1], led[2], led[3], led[4], led[5])).TotalSeconds;
                if (sub_time < 0 && sub_time2 >= 0)
                    return true;
            }
            else if (mData.Condition == 1000)
            {
                // Half-open window: open when startTime <= serverTime < endTime.
                if (Singleton<ServerTime>.me.serverTime < endTime && Singleton<ServerTime>.me.serverTime >= startTime)
                    return true;
            }


            return false;

        }

        public void SetEndTime()
        {
            // The checks are separate ifs, but a single Condition value matches at most one of
            // them; other values leave endTime unchanged.
            if (mData.Condition == 3)
            {
                endTime = -1;
            }
            if (mData.Condition == 2)
            {
                // The end offset is counted from account creation, as in CheckActivityOpen. With
                // EndTime[0]=48, endTime = CreateTime + 172800.
                endTime = Singleton<UserData>.me.player.User.CreateTime + mData.EndTime[0] * 3600;
            }
            if (mData.Condition == 4)
            {
                Debuger.Log(mData.Id + "////" + Singleton<UserData>.me.player.OpenTime + "/" + Utils.GetTime(Singleton<UserData>.me.player.OpenTime.ToString()));
                endTime = Singleton<UserData>.me.player.OpenTime + mData.EndTime[0] * 3600;
            }
            if (mData.Condition == 1)
            {
                // EndTime holds six date fields here. endTime becomes serverTime minus the seconds
                // elapsed since that date. If the end date is 3600 seconds ahead, sub_time2 is
                // -3600, so endTime = serverTime + 3600.
                int[] led = mData.EndTime;
                DateTime nt = Utils.GetTime(Singleton<ServerTime>.me.serverTime.ToString());
                int sub_time2 = (int)nt.Subtract(new DateTime(led[0], led[1], led[2], led[3], led[4], led[5])).TotalSeconds;
                endTime = Singleton<ServerTime>.me.serverTime - sub_time2;


            }
        }
    }
}
