/*
 * Defines what each shop panel's data supplies: display strings, shop mode, server shop state,
 * coin balance, unlock check, refresh schedule, and the open and buy requests. The constructor
 * runs the virtual Init, which derives icon names from shopType and then calls setShopMode, so
 * subclasses set shopType before chaining to it. IsRefTime compares the server clock and the
 * shop's LastRefTime against the configured refresh hours, and serves as the default red-dot rule.
 */
using System;
using UI;
using UnityEngine;
using Net;
using Net.Data;
using Common;

namespace Client.Data
{
    public abstract class ShopDataBase
    {
        public ShopMode mShopMode;
        public string shopIcon;
        public string shopTagIcon;
        public bool achievement;
        public CurrencyType currencyType;
        public Bit.BitSet currentShopRewardBit;
        protected bool isOpen;
        public NewShopType shopType;

        public int buyNum = 1;
        public ShopDataBase()
        {
            // Init is virtual, so a subclass override runs here, before that subclass's own
            // constructor body.
            Init();
        }
        public virtual void Init()
        {
            // Icon names append the numeric enum value of shopType.
            shopIcon = "TouXiang"+(int)shopType;
            shopTagIcon = "BiaoTi"+ (int)shopType;
            setShopMode();
        }
        public void setAchievement(bool b)
        {
            achievement = b;
        }
        public abstract string getShopDesc();
        public abstract string getShopName();
        public abstract void setShopMode();
        public abstract Net.Data.Shop getShopData();
        public virtual bool RedPoint()
        {
            return IsRefTime();
        }
        protected void SetShopType(NewShopType _shopType)
        {
            shopType = _shopType;
        }        
        public abstract long getCoin();
        public abstract bool IsOpen();
        public abstract SystemRefreshTime getRefTime();
        public bool IsRefTime()
        {
            SystemRefreshTime time = getRefTime();
            if (time != null)
            {                
                // Only the hour of each time takes part in the test. Dates are compared as
                // yyyy-MM-dd strings, so minutes and seconds are ignored.
                System.DateTime aimTime = Utils.GetTime(Singleton<ServerTime>.me.serverTime.ToString());
                string ss = string.Format("{0:HH:mm:ss}", aimTime);
                string currentDate = aimTime.ToString("yyyy-MM-dd");
                int currentTime = int.Parse(ss.Split(':')[0]);
                // Missing shop data is treated as a LastRefTime of 0.
                long lastRefTime = getShopData() != null ? getShopData().LastRefTime : 0;
                System.DateTime aimTime2 = Utils.GetTime(lastRefTime.ToString());
                string ss2 = string.Format("{0:HH:mm:ss}", aimTime2);
                string lastRefDate = aimTime2.ToString("yyyy-MM-dd");
                int lastRefTimeInt = int.Parse(ss2.Split(':')[0]);
                for (int i = 0; i < time.Time.Length; i++)
                {

                    // Each configured time is read by its part before the first colon, as an hour.
                    // On a different day, with the last refresh at 09, a 12 slot and now 08, the
                    // test 09 < 12 already shows the dot.
                    int time2 = int.Parse(time.Time[i].Split(':')[0]);
                    // On the same day, the dot shows if a refresh hour lies in (last hour, now].
                    // On a different day, any hour at or before now, or after the last refresh hour,
                    // counts. For example, with the
                    // last refresh at 09 and a slot at 12, the dot appears from 12:00.
                    if(((currentDate.Equals(lastRefDate))&&(currentTime >= time2) && (lastRefTimeInt < time2)) || (!currentDate.Equals(lastRefDate)) && ((currentTime >= time2) || (lastRefTimeInt < time2)))
                    {                        
                        return true;
                    }
                }
                return false;
            }
            // With no refresh-time row, the dot is always shown.
            return true;            
        }
        public abstract void getNetItemsData(MsgCallBackHandler openShop);
        public abstract void buyShopItem(MsgCallBackHandler buyItemBack,int index);
        public virtual void buyCJShopItem(MsgCallBackHandler buyItemBack, int index)
        {
        
        }
        /// <summary>
        /// Defaults to no reward dot; only reward-based shops override this.
        /// </summary>
        public virtual bool checkCJRedPoint()
        {
            return false;
        }
    }
}
