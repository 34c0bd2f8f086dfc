/*
 * Holds the client state behind the online-time reward roulette. InitData stores the reward
 * entries and the per-step time thresholds, and InitOnlineInfo re-reads the player's OnlineReward
 * progress from the UserData singleton before most queries. The progress Step indexes into Times
 * and into the NeedMoney arrays of refresh-cost rows 24 and 25; a negative Step makes the time
 * checks report nothing to claim. getRangeArray builds a randomly ordered list of eight entry
 * indices that the panel uses as its display order, and getIndex maps an entry index back to its
 * display position.
 */
using Client.Data;
using Net;
using Net.Data;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Client.Data
{
    public class NewOnlineData
    {
        /// <summary>
        /// Set only by InitData; the panel walks this array alongside the eight-entry mArray and
        /// reads it by ArrayInt.index.
        /// </summary>
        OnlineRoulette[] ItemsInfo;//在线奖励对象

        /// <summary>
        /// IsOpenOnLineReward divides elapsed serverTime by 60 before comparing, and getCDTime
        /// multiplies these values by 60 before subtracting, so each entry is in units sixty times
        /// larger than serverTime's.
        /// </summary>
        int[] Times; //每阶段奖励时间

        /// <summary>
        /// getNextVipLevel reads this cached reference without refreshing it, so it relies on an
        /// earlier call that ran InitOnlineInfo.
        /// </summary>
        OnlineReward mOnlineInfo;
        int maxRollNum;
        public List<ArrayInt> mArray;
        /// <summary>
        /// Limits getCDTime's server request to one per instance; nothing resets it.
        /// </summary>
        bool isdo=false;
        int rollNum;
        /// <summary>
        /// Pairs an entry index with a random sort key; sorting by the key gives the shuffled
        /// display order.
        /// </summary>
        public class ArrayInt
        {
            public int index;
            public float rangeInt;
        }
        public NewOnlineData()
        {
          
        }
        public void Init()
        {
           
        }

        public void InitData(NetOnLineReward data)
        {
            ItemsInfo = data.Info;
            Times = data.Times;
        }

        public OnlineRoulette[] getItemsInfo()
        {
            return ItemsInfo;
        }

        /// <summary>
        /// Each call replaces mArray with indices 0 to 7, each given an integer key from 0 to 8 and
        /// then ordered by Utils.CompareBy; display position i shows entry mArray[i].index.
        /// </summary>
        public void getRangeArray()
        {
            ArrayInt[] numInt2=new ArrayInt[8];
            for(int i=0;i<numInt2.Length;i++)
            {
                numInt2[i]=new ArrayInt();
                numInt2[i].index=i;
                numInt2[i].rangeInt=UnityEngine.Random.Range(0,9);
            }
           
            var lsit=new List<ArrayInt>(numInt2);
            lsit.Sort(Utils.CompareBy);
            mArray=lsit;
        }

        /// <summary>
        /// Linear search for the display position holding entry _index; a miss also returns 0, the
        /// same as a match at position 0. mArray must already exist.
        /// </summary>
        public int getIndex(int _index)
        {
            for(int i=0;i<mArray.Count;i++)
            {
                if(mArray[i].index==_index)
                {
                    return i;
                }
            }
            return 0;
        }

        public int[] getTimes()
        {
            return Times;
        }
        #region 视图
        public OnlineReward getOnLineInfo()
        {
            InitOnlineInfo();
            return mOnlineInfo;
        }
      
        public void InitOnlineInfo()
        {
            mOnlineInfo = Singleton<UserData>.me.player.Event.OnlineReward;
        }

        public bool IsOpenOnLineReward()  // 是否到了该领奖励的时间
        {
            InitOnlineInfo();
            if (mOnlineInfo.Step<0)
            {
                return false;
            }

            int time = Times[mOnlineInfo.Step];

            // Integer division: 500 seconds since BeginTime plus 100 of OnlineTime gives 600/60 =
            // 10, which meets a threshold of 10.
            long haveTime = (Singleton<ServerTime>.me.serverTime - mOnlineInfo.BeginTime + mOnlineInfo.OnlineTime)/60; //当前服务器时间-当次领奖起始时间+当次领取奖励以来的在线时间

            return haveTime >= time;
        }
        /// <summary>
        /// 获取消耗钻石数
        /// </summary>
        /// <returns></returns>
        public int getNeedDiamond()
        {
            // Step is used directly as the index into NeedMoney, so it must be within that array's
            // range.
            InitOnlineInfo();
            SystemRefreshCostData mRefreshCosts = Singleton<Table<SystemRefreshCostData>>.me.GetById(24);
            return mRefreshCosts.NeedMoney[mOnlineInfo.Step];
        }

 
        /// <summary>
        /// 无CD的消耗钻石
        /// </summary>
        /// <returns></returns>
        public int getEliminateNeedDia()
        {
            InitOnlineInfo();
            SystemRefreshCostData mRefreshCosts1 = Singleton<Table<SystemRefreshCostData>>.me.GetById(25);
            SystemRefreshCostData mRefreshCosts2 = Singleton<Table<SystemRefreshCostData>>.me.GetById(24);
            // Sum of both rows at the same step, for example 20 + 30 = 50 diamonds.
            return mRefreshCosts1.NeedMoney[mOnlineInfo.Step] + mRefreshCosts2.NeedMoney[mOnlineInfo.Step];
        }

        /// <summary>
        /// vip等级
        /// </summary>
        /// <returns></returns>
        public int getNextVipLevel()
        {
            // Finds the lowest VIP level above the current one, up to 15, whose VipData row has
            // OnlineRoll equal to the next step. For example, at VIP 3 and Step 2 it searches
            // levels 4 to 15 for OnlineRoll 3. It returns 15 when no row matches.
            int cVipLevel = Singleton<UserData>.me.player.Vip;
            int nStep = mOnlineInfo.Step + 1;
            for (int i = cVipLevel + 1; i <= 15; ++i)
            {
                for (int j = 0; j < Singleton<Table<VipData>>.me.GetAllData().Count; ++j)
                {
                    var data = Singleton<Table<VipData>>.me.GetAllData()[j] as VipData;
                    if (data.Level == i && data.OnlineRoll == nStep)
                    {
                        return i;
                    }
                }
            }

            return 15;
        }

        /// <summary>
        /// 获取领取CD时间
        /// </summary>
        /// <returns></returns>
        public long getCDTime()
        {
            if (mOnlineInfo == null)
            {
                InitOnlineInfo();
            }

           // While Times is missing, -1 tells callers there is no countdown.
           if(Times==null)
            {
                if (!isdo)
                {
                    Net.HttpMgr.me.SendMsg("event/onlinerewardItem", OpenOnlinePanel, false);
                    isdo = true;
                }
                return -1;
            }

            if (mOnlineInfo.Step < 0)
            {
                return -1;
            }

            // Remaining seconds, for example 10*60 - 450 elapsed = 150; an overrun is clamped to
            // 0.
            long cDTime = (Times[mOnlineInfo.Step]*60 - ( Singleton<ServerTime>.me.serverTime - mOnlineInfo.BeginTime + mOnlineInfo.OnlineTime));

            return cDTime <= 0 ? 0 : cDTime;
        }

        private void OpenOnlinePanel(List<MsgData> data)
        {
        }

        /// <summary>
        /// 最大领次数
        /// </summary>
        /// <returns></returns>
        public bool IsMaxTime()
        {
            // 获取领次数
            rollNum = 8;

            // rollNum is fixed at 8 just above, so this is true once the refreshed Step reaches 8
            // or more.
            OnlineReward onlineInfo = DataMgr.DataManager.getNewOnlineData().getOnLineInfo();

            Debuger.Log(rollNum+"//////////" + onlineInfo.Step);
            return rollNum <= onlineInfo.Step;
        }

        /// <summary>
        /// 是否隐藏领取按钮
        /// </summary>
        /// <returns></returns>
        public bool IsCloseBtn()
        {
            InitOnlineInfo();
            if (mOnlineInfo.Step < 0)
            {
                return true;
            }
            // 获取领次数
            maxRollNum = 8;

            Debuger.Log("mOnlineInfo.Step:" + mOnlineInfo.Step+ "/////////maxRollNum:" + maxRollNum);

            // The claim button is hidden for a negative Step or once 8 steps are used.
            return mOnlineInfo.Step >= maxRollNum;
        }
        #endregion
       
    }
}
