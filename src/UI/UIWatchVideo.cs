/*
 * Panel for watching a rewarded video. It shows the day's remaining plays against the maximum,
 * shows a centred row of icons for the current reward, and starts the video through the SDK.
 * Reward icons are pooled: RefrehShowReward returns the previous icons through CollectRewardItems.
 * CreateRewardItem then takes each new icon from CreateBagItem, which reuses a pooled object or
 * instantiates the bag item prefab under the grid. onShow refreshes the panel from the watch-video
 * data, and onHide returns the icons to the pool.
 */
using UnityEngine;
using System.Collections.Generic;
using Common;
using DataMgr;
using Net.Data;
using Client.Data;
using Item = Client.Data.Item;

namespace UI
{
    public class UIWatchVideo : PanelBase
    {
        const PanelID id = PanelID.WatchVideo;
        private UILabel m_ShowInfo;
        private GameObject m_objRewardParent;
        private UiWatchVideoData m_WatchVideoData;
        private UIScrollView m_ScrollView;

        /// <summary>
        /// Icons currently shown, in layout order.
        /// </summary>
        private List<GameObject> m_listRewardObjects = new List<GameObject>();
        /// <summary>
        /// Inactive icons kept for reuse; this class never destroys them.
        /// </summary>
        private List<GameObject> m_listPoolObjects = new List<GameObject>();

        public override string GetResPath()
        {
            return "UiVideoReward.prefab";
        }
        public override PanelID GetPanelID()
        {
            return PanelID.WatchVideo;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            m_clostBtn = Root.FindChild("CloseBtrn");
            m_ShowInfo = Root.Find<UILabel>("TipLbls/TimesLabel");
            m_ScrollView = Root.Find<UIScrollView>("gridPos/Scroll View");
            m_objRewardParent = m_ScrollView.gameObject.FindChild("Grid");

            // The scroll view component is switched off; RefrehShowRewardPos places the icons
            // itself.
            m_ScrollView.enabled = false;
            UIEventListener.Get(Root.FindChild("VideoBtn")).onClick = OnPlayVideo;
            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
            m_WatchVideoData = DataManager.getWatchVideoData();

            // The depth counter and root depth are reset only while isInit is set; the scroll view
            // depth is set on every show.
            if (isInit)
            {
                mDepthCount = 0;
                GameUIManager.me.SetTopPanelDepth(Root, TopPanelType.Default);
            }
            //显示层级关系
            GameUIManager.me.SetTopPanelDepth(m_ScrollView.gameObject, TopPanelType.Ptk);
            RefreshShow();
        }

        protected override void onHide()
        {
            // Returns the icons to the pool before the base hide logic runs.
            CollectRewardItems();
            base.onHide();
        }

        public void RefreshShow()
        {
            //更新当天剩余次数
            m_ShowInfo.text = string.Format(StringManager.me.GetById(StringIndex.Name1465), GetShowTimesInfo());
            //更新奖励信息
            RefrehShowReward();
        }

        protected override void OnCloseBtnClick(GameObject go)
        {
            SetVisible(false);
        }

        private void OnPlayVideo(GameObject go)
        {
            // Nothing happens while the interval cooldown blocks playing; otherwise the SDK is
            // asked to play and the panel is switched away.
            if (m_WatchVideoData.IsCanPlayByIntervalCD())
            {
                U8SDKMgr.me.OnWatchVideo(m_WatchVideoData.ePlayType);

                Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.WatchVideo);
            }
        }

        private string GetShowTimesInfo()
        {
            int MaxValue = m_WatchVideoData.GetCurMaxPlayTimes();
            return m_WatchVideoData.GetCurSurplusPlayTimes().ToString() + "/" + MaxValue.ToString();
        }

        private GameObject CreateBagItem()
        {
            GameObject go = null;
            if (m_listPoolObjects.Count > 0)
            {
                go = m_listPoolObjects[0];
                m_listPoolObjects.RemoveAt(0);
            }
            else
            {
                go = m_objRewardParent.AddChild(Game.Ins.mBagItemPrefab);
            }
            // Pooled objects keep their last position and inactive state, so both are reset here.
            go.transform.localPosition = Vector3.zero;
            go.SetActive(true);
           
            return go;
        }

        private void RefrehShowReward()
        {
            // Empties the shown list first, so the new rewards are not appended to the old ones.
            CollectRewardItems();
            
            int diamond = 0;
            int coin = 0;
            WatchVideoReward reward = m_WatchVideoData.GetCurWatchVideoReward();
            // A null reward leaves diamond and coin at 0 and shows no icons.
            if (reward != null)
            {
                diamond = reward.Diamond;
                coin = reward.Coin;
            }

            //逐个创建
            if (diamond > 0)
            {
                Item clientitem = Utils.CreateClientItem(diamond, 100001,
                    StringManager.me.GetById(StringIndex.Name578), "ZuanShi01", 10001);
                CreateRewardItem(clientitem);
            }

            if (coin > 0)
            {
                Item clientitem = Utils.CreateClientItem(coin, 100002,
                    StringManager.me.GetById(StringIndex.Name577), "JinBi01", 10000);
                CreateRewardItem(clientitem);
            }

            if (reward != null)
            {
                int[] itemIds = reward.ItemId;
                int[] itemnums = reward.ItemCount;
                if (itemIds != null && itemnums != null)
                {
                    // Assumes ItemCount has at least as many entries as ItemId, since both are
                    // indexed with the same i.
                    for (int i = 0; i < itemIds.Length; i++)
                    {
                        Item clientitem = new Item();
                        clientitem.item = Table<ItemData>.me.GetById(itemIds[i]).Clone();
                        clientitem.count = itemnums[i];
                        CreateRewardItem(clientitem);
                    }
                }
            }
            //布局
            RefrehShowRewardPos();
        }

        private void RefrehShowRewardPos()
        {
            float f_Distance = 80;
            int iCount = m_listRewardObjects.Count;
            for (int i = 0; i < m_listRewardObjects.Count; i++)
            {
                Vector3 pos = Vector3.zero;
                // Centres the row on x = 0 with 80 between neighbours: 3 icons land at -80, 0 and
                // 80, and 2 icons land at -40 and 40.
                pos.x = f_Distance * (i * 2 - iCount + 1) / 2;

                GameObject go = m_listRewardObjects[i];
                go.transform.localPosition = pos;
            }
        }



        private void CreateRewardItem(Item item)
        {
            GameObject go = CreateBagItem();
            BagItem _item = go.GetComponent<BagItem>();
            _item.InitShow(item, true);
            m_listRewardObjects.Add(go);
        }
        private void CollectRewardItems()
        {
            if (m_listRewardObjects.Count > 0)
            {
                for (int i = 0; i < m_listRewardObjects.Count; i++)
                {
                    GameObject go = m_listRewardObjects[i];
                    // Null entries are dropped rather than pooled; the list is cleared either way.
                    if (go != null)
                    {
                        go.SetActive(false);
                        m_listPoolObjects.Add(go);
                    }
                }
            }
            m_listRewardObjects.Clear();
        }
    }
}
