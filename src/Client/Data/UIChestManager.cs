/*
 * Tracks which chest type is on show and passes navigation and roll requests to that type's
 * ChestDataBase. SetData must run before any lookup. It registers the Enchant and Artifect data
 * objects and copies their keys into openChestPanel, and OpenPre and OpenNext cycle through that
 * list with wraparound. OpenChestPanle either switches to NewShopPanel or refreshes the open
 * enchant panel and shop in place. ProcessSendMsg stores the roll type and count and waits on the
 * bag-overflow prompt. It then sends one card/roll request, whose callback passes the reward to
 * the call-reward data and shows that panel.
 */
using System.Collections.Generic;
using UnityEngine;
using Client.Data;
using UI;
using Net;
using DataMgr;

namespace Client.Data
{
    public class UIChestManager
    {

        /// <summary>
        /// This is the key into chestPanelData. Init sets it to None, and SetData never registers
        /// None, so GetNowChesetData throws KeyNotFoundException until SetShowType assigns Enchant
        /// or Artifect.
        /// </summary>
        public ChestType nowShowShop;

        public Dictionary<ChestType, ChestDataBase> chestPanelData;
        /// <summary>
        /// This is the cycling order for OpenPre and OpenNext, rebuilt from the dictionary's keys
        /// each time SetData runs.
        /// </summary>
        public List<ChestType> openChestPanel;

        public void Init()
        {
            nowShowShop = ChestType.None;
        }

        public void SetData()
        {
            chestPanelData = new Dictionary<ChestType, ChestDataBase>();
            chestPanelData.Add(ChestType.Enchant, new EnchantChestData());
            chestPanelData.Add(ChestType.Artifect, new ArtifectChesetData());
            openChestPanel = new List<ChestType>();
            foreach (var item in chestPanelData)
            {
                openChestPanel.Add(item.Key);
            }
        }
        public ChestDataBase GetNowChesetData()
        {
            // The dictionary indexer throws if nowShowShop has no entry, so every caller depends
            // on a registered type being set first.
            return chestPanelData[nowShowShop];
        }

        #region button_socket

        public ChestType GetChest()
        {
            return nowShowShop;
        }

        public void SetShowType(ChestType type)
        {
            nowShowShop = type;
        }

        public void OpenChestPanle(ChestType Type)
        {
            SetShowType(Type);
            // If the enchant panel is already visible, it and the enchant shop are refreshed in
            // place, and both re-read the new nowShowShop. Otherwise the switch to NewShopPanel
            // shows them.
            if (!PanelManage.me.IsVisiblePanelById(PanelID.UIEnchantPanel))
            {
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.NewShopPanel);
            }
            else
            {
                PanelManage.me.GetPanel<UIEnchantChest>(PanelID.UIEnchantPanel).UpdateData();
                PanelManage.me.GetPanel<UIEnchantShop>(PanelID.EnchantShop).UpdateList();
            }
        }

        public void OpenPre()
        {
            // IndexOf returns -1 for a type not in the list, such as None. Here that gives -2,
            // which wraps to the last entry. Example with two entries: index 0 becomes -1, which
            // wraps to 1.
            int index = openChestPanel.IndexOf(nowShowShop);
            index--;
            if (index < 0)
            {
                index = openChestPanel.Count - 1;
            }
            OpenChestPanle(openChestPanel[index]);
        }
        public void OpenNext()
        {
            // Example with two entries: index 1 becomes 2, which is not below Count, so it wraps
            // to 0. An unlisted type gives -1 + 1 = 0, the first entry.
            int index = openChestPanel.IndexOf(nowShowShop);
            index++;
            if (index >= openChestPanel.Count)
            {
                index = 0;
            }
            OpenChestPanle(openChestPanel[index]);
        }


        public void OnRollOne()
        {
            GetNowChesetData().OnRollOneHandle();
        }

        public void OnRollTen()
        {
            GetNowChesetData().OnRollTenHandl();
        }

        #endregion

        #region ndw

        public int m_type = 0;
        public int m_times = 0;
        /// <summary>
        /// The type and count are kept in fields because OnBagOverFlowHandle takes no arguments and
        /// may run later as the overflow prompt's callback.
        /// </summary>
        public void ProcessSendMsg(int iType, int iTimes)
        {
            m_type = iType;
            m_times = iTimes;
            // When OpenBagOverflow returns false, the handler runs at once. Otherwise it is only
            // handed over as the callback.
            if (PanelManage.me.OpenBagOverflow(OnBagOverFlowHandle) == false)
                OnBagOverFlowHandle();
        }

        /// <summary>
        /// This flag is set while a card/roll request is pending and is cleared only in
        /// OnRollCardBack, so further roll sends are skipped until that callback arrives.
        /// </summary>
        private bool m_bIsStartCardRoll = false;
        private void OnBagOverFlowHandle()
        {
            if (!m_bIsStartCardRoll)
            {
                SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg("card/roll", OnRollCardBack, false, UrlParam.GenParams("type", m_type), UrlParam.GenParams("times", m_times));
                m_bIsStartCardRoll = true;
            }
        }

        private bool isFrist = true;
        /// <summary>
        /// 抽英雄回调
        /// </summary>
        /// <param name="jsonData"></param>
        private void OnRollCardBack(List<MsgData> jsonData)
        {
            // The flag is cleared first so that a new roll can be sent once the reward has been
            // handled.
            m_bIsStartCardRoll = false;
            DataManager.getCallRewardData().OnGetReward(jsonData);
            // The enchant chest and call-hero panel roots are hidden before the switch to the
            // reward panel.
            PanelManage.me.GetPanel<UIEnchantChest>(UI.PanelID.UIEnchantPanel).Root.SetActive(false);
            PanelManage.me.GetPanel<UiCallHero>(PanelID.CallHeroPanel).Root.SetActive(false);
            // mShowCoin is set only for selection ids 5 to 8. For 6 and 8 the string comes from a
            // product, so 10 * 68 gives "680". Any other id leaves mShowCoin unchanged.
            if (DataManager.getCallRewardData().mSelectId == 5)
            {
                DataManager.getCallRewardData().mShowCoin = "80";
            }
            else if (DataManager.getCallRewardData().mSelectId == 6)
            {
                DataManager.getCallRewardData().mShowCoin = (10 * 68).ToString();

            }
            if (DataManager.getCallRewardData().mSelectId == 7)
            {
                DataManager.getCallRewardData().mShowCoin = "100";
            }
            else if (DataManager.getCallRewardData().mSelectId == 8)
            {
                DataManager.getCallRewardData().mShowCoin = (10 * 88).ToString();

            }
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.CallRewardPanel);
        }

        #endregion
    }
}
