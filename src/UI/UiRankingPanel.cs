/*
 * Drives the ranking screen: a column of tabs, one per ranking type, plus a scroll list of rows
 * and a fixed row for the local player. Selecting a tab stores its type in the shared ranking data
 * and sends a "rank/data" request for that type. UpdateUi then sorts the replies by message id
 * into the data object's row list and redraws the list, the player's row and the header label. On
 * show, the panel adds any tabs for newly unlocked systems, fills the player's row, picks the tab,
 * either the reset default or one preset by SetRankOpenType, and triggers the fetch.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Client.Data;
using Common;

namespace UI
{
    public class UiRankingPanel : PanelBase
    {
        private const PanelID id = PanelID.RankingPanel;
        List<UiRankingTag> tagsList = new List<UiRankingTag>();

        private GameObject leftTagList;
        private GameObject tagPrefab;
        private OptimizeScroll optimizeScroll;
        private GameObject itemPrefabl;
        private UIScrollView view;

        private UiRankingItem mRank;
        private UILabel powerLbl;
        private GameObject lblobj;

        public override PanelID GetPanelID()
        {
            return PanelID.RankingPanel;
        }

        public override string GetResPath()
        {
            return string.Empty;
        }

        /// <summary>
        /// prefabs[1] is the tab template and prefabs[2] the row template; the same row template
        /// also builds the fixed player row created here.
        /// </summary>
        protected override void Initimp(List<GameObject> prefabs)
        {
            leftTagList = PanelTools.Find(Root, "Class/Scroll View/Grid");
            tagPrefab = prefabs[1];
            itemPrefabl = prefabs[2];
            Root.SetActive(false);
            m_clostBtn = PanelTools.Find(Root, "AnchorTopLeft/Button_Back");
            optimizeScroll = PanelTools.Find<OptimizeScroll>(Root, "List/Scroll View/Grid");
            view = PanelTools.Find<UIScrollView>(Root, "List/Scroll View");
            GameObject go = PanelTools.AddChild(Root, itemPrefabl);
            mRank = go.AddComponent<UiRankingItem>();
            mRank.Init(go, true);
            go.transform.localPosition = new Vector3(110, 160, 0);
            powerLbl = PanelTools.Find<UILabel>(Root, "HengTiao/Class/ZhanDouLi");

            lblobj = PanelTools.Find(Root, "HengTiao/YingXiong");
            // SetData must run before CreatTagList so that tagData holds the base tabs to build.
            DataMgr.DataManager.getRankingData().SetData();
            CreatTagList();
        }

        /// <summary>
        /// Clearing noReset makes the next normal open start again on the default tab.
        /// </summary>
        protected override void OnCloseBtnClick(GameObject go)
        {
            SetVisible(false);
            DataMgr.DataManager.getRankingData().noReset = false;
        }

        /// <summary>
        /// Order matters: newly unlocked tabs are added first, the player's row is filled before
        /// any reply can write its rank, and the tab is chosen before UpdateTagShow fetches data
        /// for it.
        /// </summary>
        protected override void onShow()
        {
            base.onShow();
            UpdateTagNum();
            Singleton<Common.GameUIManager>.me.SetUIPanelDepth(leftTagList.transform.parent.gameObject);
            Singleton<Common.GameUIManager>.me.SetUIPanelDepth(view.gameObject);
            DataMgr.DataManager.getRankingData().getMyItemData();
            if (!DataMgr.DataManager.getRankingData().noReset)
            {
                DataMgr.DataManager.getRankingData().ResetTag();
            }
            UpdateTagShow();
        }

        /// <summary>
        /// Each tab gets GetNetData as its click action, so choosing a tab always triggers a fetch
        /// for the type that the tab has just stored.
        /// </summary>
        private void CreatTagList()
        {
            foreach (var item in DataMgr.DataManager.getRankingData().tagData)
            {
                GameObject item1 = PanelTools.AddChild(leftTagList, tagPrefab);
                var tag = item1.AddComponent<UiRankingTag>();
                tag.Init(item1, item.Value, GetNetData, item.Key);
                tagsList.Add(tag);
            }
            leftTagList.GetComponent<UIGrid>().Reposition();
        }

        private void UpdateTagNum()
        {
            DataMgr.DataManager.getRankingData().CheckArenaOpen();
            DataMgr.DataManager.getRankingData().CheckJewHoleOpen();
            // A count mismatch means tagData gained entries since the tabs were built; only the
            // types without a tab are added, so existing tabs are not duplicated.
            if (DataMgr.DataManager.getRankingData().tagData.Count != tagsList.Count)
            {
                foreach (var item in DataMgr.DataManager.getRankingData().tagData)
                {
                    bool isAdd = true;
                    for (int i = 0; i < tagsList.Count; i++)
                    {
                        if (tagsList[i].tagType == item.Key)
                            isAdd = false;
                    }
                    if (isAdd)
                    {
                        GameObject item1 = PanelTools.AddChild(leftTagList, tagPrefab);
                        var tag = item1.AddComponent<UiRankingTag>();
                        tag.Init(item1, item.Value, GetNetData, item.Key);
                        tagsList.Add(tag);
                    }
                }
                leftTagList.GetComponent<UIGrid>().Reposition();
            }
        }

        private void GetNetData()
        {
            UiRankingPanelData.RankingType type = DataMgr.DataManager.getRankingData().showType;
            // The ranking type's numeric value is sent as the "type" parameter, and the reply goes
            // to UpdateUi.
            SingletonMonoBehaviourNoCreate<Net.HttpMgr>.me.SendMsg("rank/data", UpdateUi, false, Net.UrlParam.GenParams("type", (int)type));
        }
   

        /// <summary>
        /// The three general ranking acks share one reply shape, arena replies use ArenaTop, and
        /// mine replies also carry per-row mine levels; each branch replaces rankItemsData, so
        /// after the loop the list holds the result of the last matching message.
        /// </summary>
        public void UpdateUi(List<Net.MsgData> datalist)
        {
            for (int i = 0; i < datalist.Count; i++)
            {
                if (datalist[i].MsgId == (int)Net.MsgId.ACK_RANK_BESTCARD || datalist[i].MsgId == (int)Net.MsgId.ACK_RANK_CARDGRID || datalist[i].MsgId == (int)Net.MsgId.ACK_RANK_LEVEL)
                {
                    Net.Data.NetRankDataBack back = Net.MsgJson.JsonDeserializeObject<Net.Data.NetRankDataBack>(datalist[i].Data);
                    DataMgr.DataManager.getRankingData().InitItemData(back.RankData);
                }
                else if (datalist[i].MsgId == (int)Net.MsgId.ACK_RANK_AREAN)
                {
                    Net.Data.ArenaTop back = Net.MsgJson.JsonDeserializeObject<Net.Data.ArenaTop>(datalist[i].Data);
                    DataMgr.DataManager.getRankingData().InitArenaItemData(back);
                }
                else if (datalist[i].MsgId == (int)Net.MsgId.ACK_RANK_MINE)
                {
                    Net.Data.NetRankDataBack back = Net.MsgJson.JsonDeserializeObject<Net.Data.NetRankDataBack>(datalist[i].Data);
                    DataMgr.DataManager.getRankingData().InitItemData(back.RankData, true);
                }
            }
            // Rows are rebuilt from rankItemsData, and the player row is redrawn afterwards
            // because parsing the reply may have set its rank.
            optimizeScroll.SetData<RankIngItemData>(InitItem, DataMgr.DataManager.getRankingData().rankItemsData, itemPrefabl);

            mRank.UpdateUi(DataMgr.DataManager.getRankingData().mItemData);
            UpdateLabel();
        }

        private void UpdateLabel()
        {
            UiRankingPanelData.RankingType type = DataMgr.DataManager.getRankingData().showType;
            // The extra header object is shown only for the best-card ranking.
            lblobj.SetActive(type == UiRankingPanelData.RankingType.BsetestCardRank);
            switch (type)
            {
                case UiRankingPanelData.RankingType.TeamLevelRank:
                    powerLbl.text = Singleton<StringManager>.me.GetById(StringIndex.Name1369);
                    break;
                case UiRankingPanelData.RankingType.HeroGridRank:
                // HeroGridRank and BsetestCardRank share the same header text.
                case UiRankingPanelData.RankingType.BsetestCardRank:
                    powerLbl.text = Singleton<StringManager>.me.GetById(StringIndex.Name1368);
                    break;
                case UiRankingPanelData.RankingType.ArenaRank:
                    powerLbl.text = Singleton<StringManager>.me.GetById(StringIndex.Name1372);
                    break;
                case UiRankingPanelData.RankingType.JewHoledRank:
                    powerLbl.text = Singleton<StringManager>.me.GetById(StringIndex.Name1538);
                    break;
            }
        }

        /// <summary>
        /// Rows are reused by the scroll list, so the row component is added and initialised only
        /// the first time a GameObject is seen.
        /// </summary>
        private void InitItem(GameObject go, int index, object obj)
        {

            UiRankingItem item = go.GetComponent<UiRankingItem>();
            if (item == null)
            {
                item = go.AddComponent<UiRankingItem>();
                item.Init(go, false);
            }
            // Dragging is enabled only when there are more than 3 rows; with 3 or fewer the list
            // stays fixed.
            go.GetComponent<UIDragScrollView>().enabled = DataMgr.DataManager.getRankingData().rankItemsData.Count > 3;
            var data = DataMgr.DataManager.getRankingData().rankItemsData[index];
            item.UpdateUi(data);
        }

        public void UpdateTagShow()
        {
            for (int i = 0; i < tagsList.Count; i++)
            {
                if (tagsList[i].tagType == DataMgr.DataManager.getRankingData().showType)
                {
                    // If the tab is already on, setting it on again would not change its value, so
                    // the fetch is requested directly instead of through the tab's change
                    // callback.
                    if (tagsList[i].uiToggle.value == true)
                    {
                        GetNetData();
                    }
                    else
                    {
                        tagsList[i].SetTag(true);
                    }
                    break;
                }
            }
        }

    }
}
