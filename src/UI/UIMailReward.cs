/*
 * Shows a mail reward's items as a grid of BagItem icons, sizes the background to the item count,
 * and shows a tip while an icon is held down. UpdateUIList reads the mail data's item list and
 * needs Initimp to have run. It appends to GoArr without clearing it, so ClearUI is the call that
 * drops earlier icons. Closing the panel runs and drops the one-shot deleClick callback, and may
 * open a card talk panel. It then empties both the call-reward card list and the mail item list.
 */
using System;
using System.Collections.Generic;
using Client.Data;
using Common;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// 领取邮件奖励界面
    /// </summary>
    public class UIMailReward : PanelBase
    {
        public delegate void DeleClick();

        private const PanelID id = PanelID.MailRewardPanel;
        /// <summary>
        /// Runs once when the panel closes and is then cleared, so a caller must set it again
        /// before each close it wants to hear about.
        /// </summary>
        public DeleClick deleClick;
        private UnityEngine.GameObject grid;
        private List<GameObject> GoArr;
        private UnityEngine.GameObject mItemPrefab;
        private UISprite Bg;
        public UIScrollView view;
        public GameObject m_objBgClick;
        private UnityEngine.GameObject tip;
        private UIPanel viewPanel;

        #region override

        public override String GetResPath()
        {
            return "UiMailReward.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.MailRewardPanel;
        }

        private UiItemTips tips;
        private UiHeadTips headtips ;

        protected override void Initimp(List<UnityEngine.GameObject> prefabs)
        {
            // The second prefab is the item template, so prefabs must hold at least two entries.
            mItemPrefab = prefabs[1];
            GoArr = new List<GameObject>();
            Bg = PanelTools.Find<UISprite>(Root, "Bg");
            grid = PanelTools.Find(Root, "gridPos/Scroll View/Grid");
            view = PanelTools.Find<UIScrollView>(Root, "gridPos/Scroll View");
            m_objBgClick = PanelTools.FindChild(Root, "bgClick");
            UIEventListener.Get(m_objBgClick).onClick = OnPressCloseHandle;
            viewPanel = view.GetComponent<UIPanel>();
            tip = PanelTools.Find(Root, "Bg/Label");
            SetVisible(false);
        }

        public void ClearUI()
        {
            PanelTools.DestroyGameObject(GoArr);
            GoArr.Clear();
        }

        protected override void onShow()
        {
            base.onShow();
            mDepthCount++;
            Singleton<GameUIManager>.me.SetUIPanelDepth(Root);
            mDepthCount++;
            Singleton<GameUIManager>.me.SetUIPanelDepth(view.gameObject);

            // gui1 is used without a null check, so GetGuideNotForced must return a guide for
            // Guide17.
            GuideBase gui1 = Singleton<GuideManager>.me.GetGuideNotForced(GuideNotForced.Guide17);
            if (gui1.IsFitCondition())
            {
                gui1.ProcessGuide();
            }
        }

        public void UpdateUIList()
        {
            var mlist = DataMgr.DataManager.getMailData().mItemList;
            for (var i = 0; i < mlist.Count; i++)
            {
                var go = PanelTools.AddChild(grid, mItemPrefab);
                GoArr.Add(go);
                UIEventListener.Get(go).onPress = onPressTips;
                go.GetComponent<BagItem>().InitShow(mlist[i], true);
                // Six columns, 100 wide and 120 tall; item 7 (i = 7) sits at (100, -120), and a
                // single item at 0, centred on the background.
                go.transform.localPosition = new Vector3(i%6*100, -i/6*120, 0);
            }
            // More than 18 items (three full rows of six) turns on the tip label, soft clipping,
            // dragging and the drag collider. With 18 or fewer, every icon fits and nothing
            // scrolls.
            tip.SetActive(mlist.Count > 18);
            viewPanel.clipping = mlist.Count > 18 ? UIDrawCall.Clipping.SoftClip : UIDrawCall.Clipping.None;
            view.enabled = mlist.Count > 18;
            view.GetComponent<BoxCollider>().enabled = mlist.Count > 18;
            // row is the number of rows of six, capped at 3. Seven items give 6/6 + 1 = 2 rows and
            // 25 items give 5, capped to 3. An empty list still yields 1 row. Height is row*120 +
            // 50 and width is min(Count, 6)*100 + 20, so seven items give a 290-tall, 620-wide
            // background.
            var row = (mlist.Count - 1)/6 + 1;
            row = row >= 3 ? 3 : row;
            Bg.height = row*120 + 50;
            Bg.width = (mlist.Count > 6 ? 6 : mlist.Count)*100 + 20;
            Debuger.Log((Bg.height - 50 - 120)/2);
            Debuger.LogWarning(-(Bg.width - 20)/2 + 50 + "///" + Bg.width);
            // y is (height - 170)/2, which is 0 for one row and 120 for three rows. In the general
            // case x shifts left by half the content width plus 50, so six items give -(620 -
            // 20)/2 + 50 = -250. Two items are placed at x = -50 directly.
            if (mlist.Count == 2)
            {
                grid.transform.localPosition = new Vector3(-50, (Bg.height - 50 - 120)/2, 0);
            }
            else
            {
                grid.transform.localPosition = new Vector3(-(Bg.width - 20)/2 + 50, (Bg.height - 50 - 120)/2, 0);
            }
        }

        /// <summary>
        /// A press shows a tip and a release hides both tip panels. A card item with count 1 gets
        /// the head tip, built from the card table. Any other item gets the item tip with the count
        /// owned in the bag, or 0 when the bag lacks it.
        /// </summary>
        private void onPressTips(GameObject go, bool b)
        {
            tips = PanelManage.me.GetPanel<UiItemTips>(PanelID.ItemTips);
            headtips = PanelManage.me.GetPanel<UiHeadTips>(PanelID.HeadTips);
            if (b)
            {
                var item = go.GetComponent<BagItem>().ItemData;

                if (item.IsCard && item.count == 1)
                {
                    var card = Singleton<Table<CardTableData>>.me.GetById(item.item.Id);
                    headtips.Display(card, card.Level, go,120);
                }
                else
                {
                    var getacc = Singleton<UserData>.me.player.Bag.Item.ContainsKey(item.item.Id)
                        ? Singleton<UserData>.me.player.Bag.Item[item.item.Id]
                        : 0;

                    string NameStr = item.item.Name;

                    // For four specific item ids the name is swapped for a localized string. The
                    // result is written back into item.item.Name, so the item object keeps that
                    // name afterwards.
                    if (item.item.Id == 100002)
                    {
                        NameStr = Singleton<StringManager>.me.GetById(StringIndex.Name577);
                    }else if (item.item.Id == 100003)
                    {
                        NameStr = Singleton<StringManager>.me.GetById(StringIndex.Name579);
                    }else if (item.item.Id == 100010)
                    {
                        NameStr = Singleton<StringManager>.me.GetById(StringIndex.Name582);
                    }else if (item.item.Id == 100007)
                    {
                        NameStr = Singleton<StringManager>.me.GetById(StringIndex.Name583);
                    }

                    item.item.Name = NameStr;
                    tips.Display(getacc, item.item, go, 0, 40,false);
                }
            }
            else
            {
                tips.Hide();
                headtips.Hide();
            }
        }

        public void OnPressCloseHandle(GameObject go)
        {
            view.ResetPosition();
            // The card count is read before the callback runs and before the panel hides, and the
            // talk-panel choice below uses that count.
            var getNewGod = DataMgr.DataManager.getCallRewardData().mCardList.Count;
            SetVisible(false);
            if (deleClick != null)
            {
                deleClick();
                deleClick = null;
            }


            if (getNewGod>0)
            {
                // Only the first card decides which panel opens. An id above 10000 opens the
                // new-god panel with that card's table data. Any other id opens the acquire-talk
                // panel with onBackFun as its back action.
                if (DataMgr.DataManager.getCallRewardData().mCardList[0].Card.Id > 10000)
                {
                    PanelManage.me.GetPanel<UiGetNewGodTalk>(PanelID.GetNewGodPanel).SetCardData(Singleton<Table<CardTableData>>.me.GetById(DataMgr.DataManager.getCallRewardData().mCardList[0].Card.Id));
                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GetNewGodPanel, null);
                }else
                {
                    PanelManage.me.GetPanel<UiAccquireTalk>(PanelID.AccquireTalkPanel).m_actionBackFun = onBackFun;
                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.AccquireTalkPanel, null);
                }

            }

            // Both lists are cleared on every close, whichever branch ran.
            DataMgr.DataManager.getCallRewardData().mCardList.Clear();
            DataMgr.DataManager.getMailData().mItemList.Clear();
        }

        /// <summary>
        /// When the acquire-talk panel goes back, it reopens while call-reward cards remain. Once
        /// none remain, this callback is detached so later uses of that panel no longer come here.
        /// </summary>
        private void onBackFun(ActionObject aobj)
        {
            if (DataMgr.DataManager.getCallRewardData().mCardList.Count>0)
            {
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.AccquireTalkPanel, null);
            }else
            {   
                PanelManage.me.GetPanel<UiAccquireTalk>(PanelID.AccquireTalkPanel).m_actionBackFun = null;
            } 
        }
        /// <summary>
        /// Both tip panels are first fetched in onPressTips, so either may still be null if no icon
        /// was pressed.
        /// </summary>
        protected override void onHide()
        {
            base.onHide();
            if (tips != null)
            {
                tips.Hide();
            }
            if (headtips != null)
            {
                headtips.Hide();
            }
        }

        #endregion
    }
}
