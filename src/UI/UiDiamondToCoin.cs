/*
 * Panel that trades diamonds for coins. On show, UpdateUI looks up the daily limit for the
 * player's VIP level and shows how many trades remain. It also shows the diamond cost and the coin
 * reward from the Vigour2CoinData row. OnCashHandle sends the exchange request behind two 0.5
 * second throttles that update clears. AddCoinCallBack reads the coin, diamond and crit replies,
 * stores the server's trade count and shows a result item before refreshing the labels.
 */
using System.Collections.Generic;
using Client.Data;
using DataMgr;
using Net;
using BattleClient;
using UnityEngine;

namespace UI
{
    public class UiDiamondToCoin : PanelBase
    {
        private UILabel mShowTimeLbl;
        private UILabel mShowDiamondLbl;
        private UILabel mShowCoinLbl;
        /// <summary>
        /// Daily trade limit taken from the VIP row in UpdateUI; it keeps its previous value if no
        /// row matches the player's level.
        /// </summary>
        public int mTotalExchangeCount;
        /// <summary>
        /// Template for the result item, taken from the second loaded prefab.
        /// </summary>
        private GameObject mItem;
        /// <summary>
        /// Only the latest result item is kept; the previous one is destroyed before a new one is
        /// added.
        /// </summary>
        private GameObject mNewItem;
        //按钮冷却时间
        private float m_coolTime = 0.0f;
        private bool m_coolOver = false;  

        private const PanelID id = PanelID.ChangeToCoin;
        public UiDiamondToCoin()
        {

        }

        public override string GetResPath()
        {
            return "UiDiamondToCoin.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.ChangeToCoin;
        }

        protected override void Initimp(System.Collections.Generic.List<GameObject> prefabs)
        {
            mIsCanEase = true;
            mItem = prefabs[1];
            m_clostBtn = PanelTools.Find(Root, "ButtonBack");

            mShowTimeLbl = PanelTools.Find<UILabel>(Root,"ShowTimes");
            mShowCoinLbl = PanelTools.Find<UILabel>(Root,"Body/CoinIcon/Label");
            mShowDiamondLbl = PanelTools.Find<UILabel>(Root,"Body/DiamondIcon/Label");
            UIEventListener.Get(PanelTools.Find(Root,"Body/UseBtn")).onClick = OnCashHandle;
            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
            UpdateUI();
        }

        private void UpdateUI()
        {
            // Every VIP row is scanned, so if several rows share the level, the last one wins.
            for (int i = 0; i < Singleton<Table<VipData>>.me.GetAllData().Count; i++)
            {
                VipData vipdata = Singleton<Table<VipData>>.me.GetAllData()[i] as VipData;
                if (vipdata.Level == Singleton<UserData>.me.player.Vip)
                {
                    mTotalExchangeCount = Singleton<Table<VipData>>.me.datas[i].GoldHand;
                }
            }
            // Remaining trades are the limit minus today's count; for example, a limit of 10 with
            // 3 used shows 7.
            mShowTimeLbl.text = Singleton<StringManager>.me.GetById(StringIndex.Name296) + (mTotalExchangeCount - Singleton<UserData>.me.player.DailyTimes.Diamond2Coin) + Singleton<StringManager>.me.GetById(StringIndex.Name297);
            //钻石金币对应请读vigour2coin表
            if (Singleton<UserData>.me.player.DailyTimes.Diamond2Coin < mTotalExchangeCount)//次数没用完 显示本次
            {
                mShowCoinLbl.text = Formula.GetDiamondToCoin(Singleton<Table<Vigour2CoinData>>.me.GetById(Singleton<UserData>.me.player.DailyTimes.Diamond2Coin + 1).Coin).ToString();
                mShowDiamondLbl.text = Singleton<Table<Vigour2CoinData>>.me.GetById(Singleton<UserData>.me.player.DailyTimes.Diamond2Coin + 1).Diamond.ToString();
            }
            else //次数用完 显示最后一次
            {
                mShowCoinLbl.text = Formula.GetDiamondToCoin(Singleton<Table<Vigour2CoinData>>.me.GetById(Singleton<UserData>.me.player.DailyTimes.Diamond2Coin).Coin).ToString();
                mShowDiamondLbl.text = Singleton<Table<Vigour2CoinData>>.me.GetById(Singleton<UserData>.me.player.DailyTimes.Diamond2Coin).Diamond.ToString();
            }
        }

        /// <summary>
        /// isSendMsg blocks clicks until update's 0.5 second tick clears it. That tick runs on its
        /// own clock, so the block can last anywhere up to that long.
        /// </summary>
        bool isSendMsg;
        float fAddTime = 0;

        private void OnCashHandle(GameObject go)
        {
            if (isSendMsg)
                return;
            // The flag is set before the limit check, so a click that only shows the limit tip
            // also blocks clicks until the next tick.
            isSendMsg=true;
            if (Singleton<UserData>.me.player.DailyTimes.Diamond2Coin <= mTotalExchangeCount)
            {
                //点击按钮冷却判断
                if (m_coolOver==true)
                {
                    return;
                }
                m_coolOver = true;
                m_coolTime = Time.time;

                SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg("item/exchange", AddCoinCallBack, false, UrlParam.GenParams("type", 1));
                // The main UI flag is raised as soon as the request is sent, without waiting for
                // the reply.
                DataManager.getUiMainData().IfCoinSure = true;
            }
            else
            {
                GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name298), 2);
            }
        }


        /// <summary>
        /// Each value stays 0 if its reply message is absent, and the result item then shows 0.
        /// </summary>
        private void AddCoinCallBack(List<Net.MsgData> allData)
        {
            int coin = 0;
            int diamond = 0;
            int crit=0;
            foreach (Net.MsgData msg in allData)
            {
                if (msg.MsgId == Net.Convert.MsgId2Int(MsgId.ACK_COIN))
                {
                    // Changed is the coin amount gained; it is shown in a flying text effect.
                    Net.Data.Coin data = Net.MsgJson.JsonDeserializeObject<Net.Data.Coin>(msg.Data);
                    coin = data.Changed;
                    UIEffectCommon common=PanelManage.me.GetPanel<UIEffectCommon>(PanelID.EffectCommonPanel);
                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.EffectCommonPanel, null, true);
                    common.ShowEffectFlyText(Singleton<StringManager>.me.GetById(StringIndex.Name123) + coin + " ");
                }
                else if (msg.MsgId == Net.Convert.MsgId2Int(MsgId.ACK_DIAMOND))
                {
                    Net.Data.Diamond data = Net.MsgJson.JsonDeserializeObject<Net.Data.Diamond>(msg.Data);
                    diamond = data.Changed;
                }
                else if (msg.MsgId == Net.Convert.MsgId2Int(MsgId.ACK_DIAMOND_COIN))
                {
                    Net.Data.BaseNetData data = Net.MsgJson.JsonDeserializeObject<Net.Data.BaseNetData>(msg.Data);
                    crit = data.Value;
                    // A multiplier above 1 counts as a critical trade and gets its own flying
                    // text.
                    if (crit > 1)
                    {
                        UIEffectCommon common=PanelManage.me.GetPanel<UIEffectCommon>(PanelID.EffectCommonPanel);
                        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.EffectCommonPanel, null, true);
                        common.ShowEffectCritFlyText(Singleton<StringManager>.me.GetById(StringIndex.Name299) + crit + " ");
                    }
                    // The local count is replaced by the server's Id value, so the next UpdateUI
                    // reads the price row from it.
                    Singleton<UserData>.me.player.DailyTimes.Diamond2Coin = data.Id;
                }
            }
            if (mNewItem != null)
            {
                Object.Destroy(mNewItem);
            }
            // The shop callback runs only when the panel was opened from the shop and a callback
            // is set.
            if (DataManager.getShopDataManager() != null && DataManager.getShopDataManager().changeBackDo != null && DataManager.getShopDataManager().isFromShop)
            {
                DataManager.getShopDataManager().changeBackDo();
            }
            AddItem(diamond, coin, crit);
            SingletonMonoBehaviour<AudioManager>.me.Play("Audios/ui/U_0012", AudioManager.ChannelName.Sound, false, false);
            UpdateUI();
        }

        

        void AddItem(int diaminNum,int coin,int crit)
        {
            mNewItem = PanelTools.AddChild(Root, mItem);
            mNewItem.transform.localPosition = new Vector3(0, 0, 0);
            var item = mNewItem.GetComponent<UiDiamondToCoinItem>();
            // The absolute value is shown, so a negative diamond change still reads as the amount
            // spent.
            item.lbdiamondnum.text = Mathf.Abs(diaminNum).ToString();
            item.lbcoinnum.text = coin.ToString();
            if (crit > 1)
                item.lbbaoji.text = Singleton<StringManager>.me.GetById(StringIndex.Name299) + crit;
            else
                item.lbbaoji.text = string.Empty;
        }

        /// <summary>
        /// Drives both throttles: fAddTime clears isSendMsg every 0.5 seconds, and m_coolTime ends
        /// the send cooldown.
        /// </summary>
        public override void update()
        {
            base.update();
            fAddTime += Time.deltaTime;
            if (fAddTime > 0.5f)
            {
                isSendMsg=false;
                fAddTime = 0;
            }
            if (m_coolOver == true)
            {
                if (Time.time - m_coolTime > 0.5f)
                {
                    m_coolOver = false;
                }
            }

        }

        /// <summary>
        /// Closing clears the shop origin flag and its callback, so later trades made outside the
        /// shop do not call back into it.
        /// </summary>
        protected override void OnCloseBtnClick(GameObject go)
        {
            if (DataManager.getShopDataManager() != null)
            {
                DataManager.getShopDataManager().isFromShop = false;
                if (DataManager.getShopDataManager().changeBackDo != null)
                {
                    DataManager.getShopDataManager().changeBackDo = null;
                }
            }
            SetVisible(false);
        }
    }
}
