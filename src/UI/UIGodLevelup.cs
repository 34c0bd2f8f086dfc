/*
 * Panel that levels up the current god card by spending one of three bag items, with ids 2101,
 * 2102 and 2103. Initimp binds three slot views and the labels. onShow and InitList then fill in
 * the name, level, exp bar and item counts, and give each slot the click and press handlers. A
 * click sends one item use. Holding a slot makes update send bigger batches once per second. Each
 * server reply reloads the card, refreshes the parent god panel and redraws this view.
 * LevelUpGoditem wires a slot's button to such handlers.
 */
using System.Collections.Generic;

using Client.Data;
using System;
using Net;
using DataMgr;
using UnityEngine;


namespace UI
{
    public class UIGodLevelup : PanelBase
    {
        private const PanelID id = PanelID.GodLevelUpPanel;
        /// <summary>
        /// Three slot views, in the same order as the item ids added in InitList.
        /// </summary>
        private List<LevelUpCarditem> m_items;
        private Item m_curItemData;
        private List<Item> _items;
        private UILabel m_cardName;
        private UILabel m_cardLevel;
        private UILabel m_costLabel;
        private UISlider m_expSlider;
        /// <summary>
        /// The count of the last request. The cost label shows it on the next InitList.
        /// </summary>
        private int m_costNum;
        private float fAddTime = 0;
        /// <summary>
        /// The time the current press began. update measures how long the slot has been held from
        /// this value.
        /// </summary>
        private float mCurrentTime;
        /// <summary>
        /// The time of the last batch tick. Batches are spaced at least one second apart.
        /// </summary>
        private float mPreTime;
        private bool mPress;

        public UIGodLevelup()
            : base()
        {
        }

        public override string GetResPath()
        {
            return "UiCard/UiCardLevelUpMain.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.GodLevelUpPanel;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            _items = new List<Item>();
            m_items = new List<LevelUpCarditem>();
            m_items.Add(new LevelUpCarditem(PanelTools.FindChild(Root, "XiaoJinYanYao")));
            m_items.Add(new LevelUpCarditem(PanelTools.FindChild(Root, "ZhongJinYanYao")));
            m_items.Add(new LevelUpCarditem(PanelTools.FindChild(Root, "DaJinYanYao")));
            m_cardName = PanelTools.FindChild<UILabel>(Root, "Name");
            m_cardLevel = PanelTools.FindChild<UILabel>(Root, "DengJi");
            m_costLabel = PanelTools.FindChild<UILabel>(Root, "XiaoHaoShuLiang");
            m_expSlider = PanelTools.FindChild<UISlider>(Root, "JinYanTiao");
            m_clostBtn = PanelTools.FindChild(Root, "CloseButton");
            // The panel starts hidden until it is shown.
            SetVisible(false);
        }


        protected override void onShow()
        {
            base.onShow();
            m_cardName.text = DataManager.getGodData().mCardData.data.CardName;
            InitList();
        }

        private void InitList()
        {
            m_cardLevel.text = "Lv." + DataManager.getGodData().mCardData.card.Level.ToString();
            m_costLabel.text = Singleton<StringManager>.me.GetById(StringIndex.Name805) + m_costNum.ToString();
            // The required exp comes from the LevelAnimalData row keyed by the card's current
            // level. For example, 150 exp against 600 needed sets the bar to 0.25.
            int needExp = Singleton<Table<LevelAnimalData>>.me.GetById(DataManager.getGodData().mCardData.card.Level).Exp;
            float precent = (float)DataManager.getGodData().mCardData.card.Exp / (float)needExp;
            m_expSlider.value = precent;

            // The item data is rebuilt on every refresh, so the counts match the bag after each
            // use. The loop relies on both lists holding three entries.
            _items.Clear();
            _items.Add(GetItemDatas(2101));
            _items.Add(GetItemDatas(2102)); 
            _items.Add(GetItemDatas(2103));
            for (int i = 0; i < _items.Count; i++)
            {
                m_items[i].UpdateItemView(_items[i], HeroClickHandle, HeroPressHandle);
            }

        }
        /// <summary>
        /// The count is read from the player's bag. An id missing from the bag gives 0 instead of a
        /// lookup error.
        /// </summary>
        Item GetItemDatas(int id)
        {
            Item temp = new Item();
            temp.item = Singleton<Table<ItemData>>.me.GetById(id);
            if (Singleton<UserData>.me.player.Bag.Item.ContainsKey(id))
            {
                temp.count = Singleton<UserData>.me.player.Bag.Item[id];
            }
            else
            {
                temp.count = 0;
            }
            return temp;
        }


        private void HeroClickHandle(GameObject go, Item itemData)
        {
            // The card level may not reach the team level. At the cap a tip is shown and no
            // request is sent.
            if (DataManager.getGodData().mCardData.card.Level >= Singleton<UserData>.me.player.TeamLevel)
            {
                GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name909), 2);
                return;
            }
            m_curItemData = itemData;
            UpGradeLevel(1);
        }

        /// <summary>
        /// Pressing sets both timestamps. Releasing clears mPress and resets mCurrentTime, so
        /// update stops sending batches.
        /// </summary>
        private void HeroPressHandle(GameObject go, Item cardData, bool isPress)
        {
            m_curItemData = cardData;
            mPress = isPress;
            if (isPress)
            {
                mPreTime = Time.time;
                mCurrentTime = Time.time;
                Debuger.Log("press");
            }
            else
            {
                mCurrentTime = 0;
            }

        }
        /// <summary>
        /// The level check is repeated here because update calls this method directly while a slot
        /// is held. The request sends the item id, card id and count, and UpgradCallBack handles
        /// the reply.
        /// </summary>
        private void UpGradeLevel(int count)
        {
            if (DataManager.getGodData().mCardData.card.Level >= Singleton<UserData>.me.player.TeamLevel)
            {               
                GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name909),2);
                return;
            }
            m_costNum = count;
            HttpMgr.me.SendMsg("item/use", UpgradCallBack, false, UrlParam.GenParams("id", m_curItemData.item.Id), UrlParam.GenParams("cardid", DataManager.getGodData().mCardData.card.Id), UrlParam.GenParams("count", count));

        }

        /// <summary>
        /// 升级回调
        /// </summary>
        /// <param name="listData"></param>
        public void UpgradCallBack(List<MsgData> listData)
        {
            // The card is reloaded by id so the new level and exp come from the updated card list.
            // The parent panel is refreshed before this view.
            DataManager.getGodData().mCardData = Singleton<Client.Data.CardList>.me.GetSingleGodCard(DataManager.getGodData().mCardData.card.Id);
            UiNewGodPanel parent = PanelManage.me.GetPanel<UiNewGodPanel>(PanelID.GodPanel);
            parent.UpdateCommon();
            for (int i = 0; i < listData.Count; i++)
            {
                var msgId = listData[i].MsgId;
                if (msgId == Convert.ToInt32(MsgId.ACK_LEVEL_AND_EXP))
                {
                    Net.Data.CardLevelAndExp temp = MsgJson.JsonDeserializeObject<Net.Data.CardLevelAndExp>(listData[i].Data);
                }
            }
            InitList();
        }

        public override void update()
        {
            base.update();
            fAddTime += Time.deltaTime;
            if (fAddTime > 0.5f)
            {
                fAddTime = 0;
            }

            // While a slot is held, a tick runs once a second and the total hold time picks the
            // batch size. For a press at t=10, t=11 sends 3 and t=12 sends 5. From t=13 to t=18
            // each tick sends 10, and from t=19 on each tick sends 20.
            if (mPress)
            {
                if (Time.time - mPreTime >= 1)
                {
                    Debuger.Log("press time = " + (Time.time - mPreTime));
                    mPreTime = Time.time;
                    if ((Time.time - mCurrentTime) >= 9)
                    {
                        UpGradeLevel(20);
                    }
                    else if ((Time.time - mCurrentTime) >= 3)
                    {
                        UpGradeLevel(10);
                    }
                    else if ((Time.time - mCurrentTime) >= 2)
                    {
                        UpGradeLevel(5);
                    }
                    else if ((Time.time - mCurrentTime) >= 1)
                    {
                        UpGradeLevel(3);
                    }
                }
            }
        }
        /// <summary>
        /// Closing hides the panel, then calls the god red-point callback if one is set.
        /// </summary>
        protected override void OnCloseBtnClick(GameObject go)
        {
            SetVisible(false);
            if (DataManager.getGodData().UpdateGodRedPoint != null)
            {
                DataManager.getGodData().UpdateGodRedPoint();
            }
        }
    }

    /// <summary>
    /// Wraps one slot root. Its Button child forwards clicks and presses to the stored callbacks,
    /// which receive the slot root, not the button.
    /// </summary>
    class LevelUpGoditem
    {
        public GameObject m_root;
        public Item m_itemData;
        private Action<GameObject, Item> m_callBack;
        private Action<GameObject, Item, bool> m_callBackPress;

        public LevelUpGoditem(GameObject go)
        {
            m_root = go;
            GameObject _upgradeBtn = PanelTools.FindChild(m_root, "Button");
            UIEventListener.Get(_upgradeBtn).onClick = onClickHandle;
            UIEventListener.Get(_upgradeBtn).onPress = OnUpgradeLevelHandle;
        }
        /// <summary>
        /// UpdateItemView must run before any button event, because the handlers call the stored
        /// delegates. Each call replaces the callbacks and redraws the name, description and count.
        /// </summary>
        public void UpdateItemView(Item itemData, Action<GameObject, Item> callBack, Action<GameObject, Item, bool> callBackPress)
        {
            m_itemData = itemData;
            m_callBack = callBack;
            m_callBackPress = callBackPress;

            PanelTools.FindChild<UILabel>(m_root, "Name").text = m_itemData.item.Name;
            PanelTools.FindChild<UILabel>(m_root, "MiaoShu").text = m_itemData.item.Desc;
            PanelTools.Find<UILabel>(m_root, "TuBiao/ShuLiang").text = m_itemData.count.ToString();
        }

        private void onClickHandle(GameObject go)
        {
            m_callBack(m_root, m_itemData);
        }

        private void OnUpgradeLevelHandle(GameObject go, bool isPress)
        {
            m_callBackPress(m_root, m_itemData, isPress);
        }
    }
}
