/*
 * Shows a popup for three kinds of island notice: an island level-up, an island lost to another
 * player, and a boat arrival. The caller assigns noticeType and then calls UpdateUI, which clears
 * both item grids and passes the message to the matching handler. The level and loss handlers move
 * the item block, close button and background into their own layout. They then fill the reward
 * grid from gifts and, for losses, the lost-items grid from lose. When no reward icon is built,
 * ChangeItem shrinks the popup to a text-only layout, and each filled grid is arranged after a
 * short coroutine delay.
 */
using System.CodeDom;
using System.Collections;
using System.Collections.Generic;
using Client;
using Client.Data;
using Common;
using DataMgr;
using EnumType;
using UnityEngine;
using System;

namespace UI
{
    public class UIGreatNoticePanel : PanelBase
    {
        private const PanelID id = PanelID.GreatNotice;

        /// <summary>
        /// Picks the handler in UpdateUI, so it must be set before each call; a value other than
        /// IslandLevel, IslandLose or BoatArr only clears the grids.
        /// </summary>
        public NoticeType noticeType;

        /// <summary>
        /// Kept by the level and loss handlers because ChangeItem and the empty-reward check in
        /// OnContentChanged read it after those handlers run; BoatArrShow leaves it unchanged.
        /// </summary>
        private NoticeMessage mNotice;

        public GameObject daoJuItem;
        public UIGrid daojugrid;
        public UIGrid losedaojugrid;
        public UILabel xinxiLab;

        private UISprite bg;

        private GameObject wupin;

        private UILabel goodWenZi;

        private GameObject leftwupin;

        private GameObject losewupin;

        public UIGreatNoticePanel()
        {

        }

        public override PanelID GetPanelID()
        {
            return PanelID.GreatNotice;
        }

        public override string GetResPath()
        {
            return "UiSeawayNotice.prefab";
        }

        protected override void Initimp(List<GameObject> prefabs)
        {

            m_clostBtn = PanelTools.Find(Root,"Button");
            // The root starts inactive until the panel is made visible.
            Root.SetActive(false);
            // Item template cloned into both grids for every reward or loss entry.
            daoJuItem = prefabs[1];
            leftwupin = PanelTools.Find(Root, "LeftWuPin");
            daojugrid = PanelTools.Find<UIGrid>(Root,"LeftWuPin/DaoJu/Grid");
            losedaojugrid = PanelTools.Find<UIGrid>(Root, "LoseWuPin/DaoJu/Grid");
            goodWenZi = PanelTools.Find<UILabel>(Root,"LeftWuPin/Label");
            losewupin = PanelTools.Find(Root, "LoseWuPin");
            xinxiLab = PanelTools.Find<UILabel>(Root, "Notice");
             m_clostBtn = PanelTools.Find(Root, "Button");
            bg = PanelTools.Find<UISprite>(Root, "Bg/bg");
        }

        protected override void OnCloseBtnClick(GameObject go)
        {
            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
   
        }

        /// <summary>
        /// 更新UI界面
        /// </summary>
        public void UpdateUI (NoticeMessage notice)
        {
            // Both grids are cleared before dispatch so icons from a previous notice are not mixed
            // with the new ones.
            PanelTools.DestroyGameObject(daojugrid.gameObject);
            PanelTools.DestroyGameObject(losedaojugrid.gameObject);
            if (noticeType == NoticeType.IslandLevel)
            {
                IslandLevelShow(notice);
 
            }
            if (noticeType == NoticeType.IslandLose)
            {
                IslandLoseShow(notice);
            }
            if (noticeType == NoticeType.BoatArr)
            {
                BoatArrShow(notice);
            }
            
        }

        /// <summary>
        /// 岛屿等级更新
        /// </summary>
        /// <param name="notice"></param>
        private void IslandLevelShow(NoticeMessage notice)
        {
            this.mNotice = notice;
            xinxiLab.text = Singleton<StringManager>.me.GetById(StringIndex.Name519);
            goodWenZi.text = Singleton<StringManager>.me.GetById(StringIndex.Name767);
            // Level-up layout: item block at y -19.1, close button at -190.37 and a 354-high
            // background at y -51. The loss layout uses a 450-high background at -99 to fit the
            // extra lost-items row, and the text-only layout in ChangeItem uses 208 at 48.
            leftwupin.transform.localPosition = new Vector3(0, -19.1f, 0);
            m_clostBtn.transform.localPosition = new Vector3(0, -190.37f, 0);
            // Same object as the bg field, looked up again by its path.
            PanelTools.Find(Root, "Bg/bg").transform.localPosition = new Vector3(0, -51, 0);
            PanelTools.Find<UIWidget>(Root, "Bg/bg").height = 354;
            losewupin.SetActive(false);
            leftwupin.SetActive(true);
            // Must come after mNotice is set, since an empty gift list makes OnContentChanged fall
            // back to ChangeItem.
            OnContentChanged(notice.gifts);
        }

        /// <summary>
        /// 海盗来袭
        /// </summary>
        /// <param name="notice"></param>
        private void IslandLoseShow(NoticeMessage notice)
        {
            // Stored before OnContentChanged runs, because with no gifts that method checks
            // mNotice.lose to decide whether to keep this layout.
            this.mNotice = notice;
            goodWenZi.text = Singleton<StringManager>.me.GetById(StringIndex.Name768);
            leftwupin.transform.localPosition = new Vector3(0, -113.91f, 0);
            m_clostBtn.transform.localPosition = new Vector3(0, -290.7f, 0);
            PanelTools.Find(Root, "Bg/bg").transform.localPosition = new Vector3(0, -99, 0);
            PanelTools.Find<UIWidget>(Root, "Bg/bg").height = 450;
            losewupin.SetActive(true);
            leftwupin.SetActive(true);
            // The message is the Name520 text, then the notice's level and nick, then the Name522
            // text, joined without separators.
            xinxiLab.text = Singleton<StringManager>.me.GetById(StringIndex.Name520) + notice.Level + notice.Nick + Singleton<StringManager>.me.GetById(StringIndex.Name522);
            OnContentChanged(notice.gifts);
            // Runs after the reward row so the lost-items row is filled even when OnContentChanged
            // found no rewards and kept this layout.
            OnLoseChanged(notice.lose);
        }

        /// <summary>
        /// Text-only layout: both item rows are hidden, the background shrinks and the close button
        /// moves up. The message is cut at the first full-width comma, so a level-up keeps only the
        /// first part of Name519 and a loss keeps the level and nick with Name522 cut the same way.
        /// For BoatArr the message text is left as it was.
        /// </summary>
        private void ChangeItem ()
        {
            if (noticeType == NoticeType.IslandLevel)
            {
                xinxiLab.text = Singleton<StringManager>.me.GetById(StringIndex.Name519).Split('，')[0];
            }
            if (noticeType == NoticeType.IslandLose)
            {
                xinxiLab.text = Singleton<StringManager>.me.GetById(StringIndex.Name520) + mNotice.Level +
                                mNotice.Nick +
                                Singleton<StringManager>.me.GetById(StringIndex.Name522).Split('，')[0];
            }
            losewupin.SetActive(false);
            leftwupin.SetActive(false);
            bg.transform.localPosition = new Vector3(0, 48, 0);
            bg.height = 208;
            m_clostBtn.transform.localPosition = new Vector3(-1,-25.83f,0);
        }
        /// <summary>
        /// 船只到达
        /// </summary>
        /// <param name="notice"></param>
        private void BoatArrShow(NoticeMessage notice)
        {
            // Only the message and, when gifts is present, the reward row are set; layout and row
            // visibility stay as earlier calls left them.
            xinxiLab.text = Singleton<StringManager>.me.GetById(StringIndex.Name523);
            if (notice.gifts != null)
            {
                OnContentChanged(notice.gifts);
            }
            
        }

        /// <summary>
        /// Only the Diamond, Coin, Honor and Dio slots of gifts are read; other indexes and zero
        /// amounts add nothing. If no slot yields an item, the popup switches to the text-only
        /// layout, unless a lost-island notice has non-zero losses.
        /// </summary>
        private void OnContentChanged(int[] gifts)
        {
            int count = 0; //记录物品的排列数
            // Each index adds at most one icon, since itemdata is reset per index and added once
            // after the slot checks.
            for (int i = 0; i < gifts.Length; i++)
            {
                Client.Data.Item itemdata = null;
                if (i == (int)IslandReward.Diamond && gifts[i] != 0)
                {
                    itemdata = Utils.CreateClientItem(gifts[i], 100001, Singleton<StringManager>.me.GetById(StringIndex.Name578),
                    "ZuanShi01", 10001, true, 1);
                    count++;
                }
                if (i == (int)IslandReward.Coin && gifts[i] != 0)
                {
                    itemdata = Utils.CreateClientItem(gifts[i], 100002, Singleton<StringManager>.me.GetById(StringIndex.Name577),
                    "JinBi01", 10000, true, 1);
                    count++;
                }
                if (i == (int)IslandReward.Honor && gifts[i] != 0)
                {
                    itemdata = Utils.CreateClientItem(gifts[i], 100005, Singleton<StringManager>.me.GetById(StringIndex.Name580),
                   "100001", 10000, true, 1);
                    count++;
                }
                if (i == (int)IslandReward.Dio && gifts[i] != 0)
                {
                    itemdata = Utils.CreateClientItem(gifts[i], 100007, Singleton<StringManager>.me.GetById(StringIndex.Name583),
                    "HangHaiBi01", 10000, true, 1);
                    count++;
                }
                if (itemdata != null)
                {
                    var go = PanelTools.AddChild(daojugrid.gameObject, daoJuItem);
                    BagItem item = go.GetComponent<BagItem>();
                    // Set on the data before InitShow receives it.
                    itemdata.ShowName = false;
                    item.InitShow(itemdata);
                }
            }
            if (count == 0)
            {
                // Example: a loss notice with all-zero gifts but any non-zero entry in lose keeps
                // the loss layout so OnLoseChanged can fill its row; the same gifts on a level-up
                // or boat notice call ChangeItem.
                if (noticeType != NoticeType.IslandLose || !Array.Exists(mNotice.lose, v => v != 0))
                {
                    ChangeItem();
                }
                return;
            }

            // Waits 0.01 s in a coroutine started on Game.Ins, so the grid is arranged after the
            // icons added above are in place.
            Game.Ins.StartCoroutine(UpdateGrid(daojugrid));
        }
        /// <summary>
        /// Applies the same slot rules as OnContentChanged to the losses, using the lost-items
        /// grid; with no losses it returns without changing the layout.
        /// </summary>
        private void OnLoseChanged(int[] lose)
        {
            int count = 0; //记录物品的排列数
            for (int i = 0; i < lose.Length; i++)
            {
                Client.Data.Item itemdata = null;
                if (i == (int)IslandReward.Diamond && lose[i] != 0)
                {
                    itemdata = Utils.CreateClientItem(lose[i], 100001, Singleton<StringManager>.me.GetById(StringIndex.Name578),
                    "ZuanShi01", 10001, true, 1);
                    count++;
                }
                if (i == (int)IslandReward.Coin && lose[i] != 0)
                {
                    itemdata = Utils.CreateClientItem(lose[i], 100002, Singleton<StringManager>.me.GetById(StringIndex.Name577),
                    "JinBi01", 10000, true, 1);
                    count++;
                }
                if (i == (int)IslandReward.Honor && lose[i] != 0)
                {
                    itemdata = Utils.CreateClientItem(lose[i], 100005, Singleton<StringManager>.me.GetById(StringIndex.Name580),
                  "100001", 10000, true, 1);
                    count++;
                }
                if (i == (int)IslandReward.Dio && lose[i] != 0)
                {
                    itemdata = Utils.CreateClientItem(lose[i], 100007, Singleton<StringManager>.me.GetById(StringIndex.Name583),
                    "HangHaiBi01", 10000, true, 1);
                    count++;
                }
                if (itemdata != null)
                {
                    var go = PanelTools.AddChild(losedaojugrid.gameObject , daoJuItem);
                    BagItem item = go.GetComponent<BagItem>();
                    itemdata.ShowName = false;
                    item.InitShow(itemdata);
                }
            }
            if (count == 0)
            {
                return;
            }
            Game.Ins.StartCoroutine(UpdateGrid(losedaojugrid));
        }

        /// <summary>
        /// Waits 0.01 s of scaled time, then lets the grid lay out its current children.
        /// </summary>
        private IEnumerator UpdateGrid(UIGrid grid)
        {
            yield return new WaitForSeconds(0.01f);
            grid.Reposition();
        }

    }
}
