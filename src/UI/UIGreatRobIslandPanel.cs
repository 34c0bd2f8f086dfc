/*
 * Shows the details of a seaway island that the player can rob or capture: owner name, level,
 * guild, island type, rob rewards, defender heads and the rob cost. onShow subscribes five
 * handlers to mIsland.OnIslandInfoChanged, and onHide removes them. It then rebuilds the head
 * icons when the shared cards list no longer matches Cards and styles them in UpdateInfo.
 * CheckData passes new island info to mIsland and recomputes the cost and isCanRob. The rob and
 * capture buttons store seaway and grid state and switch to the GridEscortAttackLand panel, with
 * robType 2 or 0.
 */
using Client;
using EnumType;
using UnityEngine;
using System.Collections.Generic;
using DataMgr;
using Net.Data;
using Client.Data;
using Common;
using System;

namespace UI
{
    public class UIGreatRobIslandPanel : PanelBase
    {
        private const PanelID id = PanelID.GreatRobIsland;

        private GameObject RobBtn;

        private UILabel NameLab;

        private UILabel LevelLab;

        private UILabel LabourLab;

        private UILabel TypeShow;

        private UILabel lblNeed;

        private UISprite sprDiamond;

        /// <summary>
        /// Replaced by a fresh instance in Initimp; the subscriptions in onShow and the removals in
        /// onHide both target that instance.
        /// </summary>
        public ClientIslandInfo mIsland;

        private GameObject ShenShouParent;

        /// <summary>
        /// Set only by UpdateNeedDiamond and read by OnRobBtnClick, so it stays true until the
        /// first CheckData.
        /// </summary>
        private bool isCanRob = true;

        //战利品的item
        private GameObject robitem;

        private UIGrid robItemGrid;

        private GameObject objpar;

        private UIScrollView mScrollView;

        /// <summary>
        /// Parent under the scroll view that holds the defender head icons.
        /// </summary>
        private GameObject mGrid;

        //生成的pvp英雄信息
        private List<GameObject> _objList = new List<GameObject>();

        /// <summary>
        /// Head icon template, index 2 of the prefab list; index 1 is the rob reward template.
        /// </summary>
        private GameObject heatItem;

        private UILabel fpLable;

        public UIGreatRobIslandPanel()
        {

        }

        public override PanelID GetPanelID()
        {
            return PanelID.GreatRobIsland;
        }

        public override string GetResPath()
        {
            return "UiSeawayIslandDetails.prefab";
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            robitem = prefabs[1];
            heatItem = prefabs[2];
            robItemGrid = PanelTools.Find<UIGrid>(Root,"WuPin/Grid");
            m_clostBtn = PanelTools.Find(Root,"ButtonClose");
            // Created once here; onShow subscribes to it, so Initimp must run before the first
            // show.
            mIsland = new ClientIslandInfo();
            NameLab = PanelTools.Find<UILabel>(Root, "Name");
            LevelLab = PanelTools.Find<UILabel>(Root, "DengJi");
            LabourLab = PanelTools.Find<UILabel>(Root, "GongHui");
            TypeShow = PanelTools.Find<UILabel>(Root,"IslandType");
            Root.SetActive(false);
            RobBtn = PanelTools.Find(Root, "QiangDuoButton");
            UIEventListener.Get(RobBtn).onClick = OnRobBtnClick;
            // Wired to the capture path in OnZhanLingClick, separately from the ButtonClose object
            // held in m_clostBtn.
            UIEventListener.Get(PanelTools.Find(Root, "GuanBiButton")).onClick = OnZhanLingClick;
            mScrollView = PanelTools.Find<UIScrollView>(Root, "ZhenRong");
            mGrid = PanelTools.Find(Root, "ZhenRong/Grid");
            lblNeed = PanelTools.Find<UILabel>(Root, "NeedCoin/Label");
            sprDiamond = PanelTools.Find<UISprite>(Root, "NeedCoin/Sprite");
            fpLable = PanelTools.Find<UILabel>(Root,"ZhanDouLi/ZhanDouLi");
            objpar = PanelTools.Find(Root, "NeedCoin");
        }
        /// <summary>
        /// Hides the first five entries of the shared cards list; the list must hold at least five,
        /// or the indexing throws.
        /// </summary>
        private void SetActiveFalse()
        {
            for (int i = 0; i < 5; i++)
            {
                DataManager.getSeawayData().cards[i].gameObject.SetActive(false);
            }
        }

        protected override void OnCloseBtnClick(GameObject go)
        {
            // With the shared list emptied, the next onShow sees, say, 0 entries against 5 in
            // Cards and rebuilds the icons; the old objects stay in _objList until ClearGameObject
            // destroys them.
            DataManager.getSeawayData().cards.Clear();
            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
            // Paired with the removals in onHide; without them each show would add the handlers
            // again and every change would run them repeatedly.
            mIsland.OnIslandInfoChanged += ChangedName;
            mIsland.OnIslandInfoChanged += ChangedLevel;
            mIsland.OnIslandInfoChanged += ChangedLabour;
            mIsland.OnIslandInfoChanged += ChangedRobContent;
            mIsland.OnIslandInfoChanged += ChangeType;
            // Head items are kept in the shared cards list and made again when the island's cards
            // no longer match them in number (the close button clears the list).
            if (DataManager.getSeawayData().cards.Count != DataManager.getSeawayData().Cards.Count)
            {
                DataManager.getSeawayData().cards.Clear();
                CreatPvpHeadInfo();
            }
            // UpdateInfo reads _objList by card index, so it has to follow the rebuild above.
            UpdateInfo();
            Singleton<GameUIManager>.me.SetUIPanelDepth(mScrollView.gameObject);
            mScrollView.ResetPosition();

        }

        /// <summary>
        /// Destroys the old icons, then makes one per entry in Cards, null entries included, 55
        /// units apart at 0.7 scale, e.g. index 3 at x 165. _objList and the shared cards list get
        /// the same objects in the same order, so index i in either refers to Cards[i].
        /// </summary>
        private void CreatPvpHeadInfo()
        {
            ClearGameObject();
            for (int i = 0; i < DataManager.getSeawayData().Cards.Count; i++)
            {
                var obj = PanelTools.AddChild(mGrid, heatItem);
                obj.transform.localPosition = new Vector3(55*i, 0f, 0f);
                obj.transform.localScale = new Vector3(0.7f, 0.7f, 0f);
                _objList.Add(obj);
                DataManager.getSeawayData().cards.Add(obj.GetComponent<GridItem>());
            }
        }

        public void ClearGameObject()
        {
            for (int i = 0; i < _objList.Count; i++)
            {
                // DestroyImmediate removes them at once, before new icons are added in the same
                // frame.
                UnityEngine.Object.DestroyImmediate(_objList[i]);
            }
            _objList.Clear();
            
        }

        /// <summary>
        /// Slot i of the shared list shows Cards[i]; slots whose card is null stay hidden after
        /// SetActiveFalse.
        /// </summary>
        public void UpdatePvp()
        {
            SetActiveFalse();
            for (int i = 0; i < DataManager.getSeawayData().Cards.Count; i++)
            {
                Net.Data.Card card = DataManager.getSeawayData().Cards[i];
                if (card == null)
                {
                    continue;
                }

                var HeadInfo = new Client.Data.Card();
                DataManager.getSeawayData().cards[i].gameObject.SetActive(true);
                HeadInfo.card = card;
                HeadInfo.data = Singleton<Table<CardTableData>>.me.GetById(card.Id);
                DataManager.getSeawayData().cards[i].UpdateEnemyDis(HeadInfo);
            }
        }

        /// <summary>
        /// Styles _objList[i] for each non-null card; null entries keep their icon as it was.
        /// Requires _objList to hold at least as many entries as Cards.
        /// </summary>
        public void UpdateInfo()
        {
            fpLable.text = UserData.getPowerStr(DataManager.getSeawayData()._pvpData.TotalFP);

            int cardLength = 0;
            for (int i = 0; i < DataManager.getSeawayData().Cards.Count; i++)
            {
                Net.Data.Card CardInfo = DataManager.getSeawayData().Cards[i];
                if (CardInfo != null)
                {
                    var obj = _objList[i];
                    cardLength++;
                    CardTableData cardtableData = Singleton<Table<CardTableData>>.me.GetById(CardInfo.Id);
                    int Quality = CardInfo.Quality;
                    // Helpers being non-null is the only test, so Animals must then be non-null
                    // too, since the List constructor throws on null.
                    if (DataManager.getSeawayData()._pvpData.Helpers != null)
                    {
                        var helperList = new List<Net.Data.Card>(DataManager.getSeawayData()._pvpData.Helpers);
                        var animalList = new List<Net.Data.Card>(DataManager.getSeawayData()._pvpData.Animals);
                        bool isAssistant = helperList.Contains(CardInfo) || animalList.Contains(CardInfo);
                        // A card found among helpers or animals gets the YuanZhu marker; otherwise
                        // Type 1 gives ZhuLi and any other type ShenShou.
                        obj.FindChild<UISprite>("WeiZhi").spriteName = isAssistant
                            ? "ZhenRongWeiZhi/YuanZhu"
                            : CardInfo.Type == 1 ? "ZhenRongWeiZhi/ZhuLi" : "ZhenRongWeiZhi/ShenShou";
                    }
                    else
                    {
                        obj.FindChild<UISprite>("WeiZhi").spriteName = CardInfo.Type == 1 ? "ZhenRongWeiZhi/ZhuLi" : "ZhenRongWeiZhi/ShenShou";
                    }
                    obj.FindChild<UISprite>("Kuang").spriteName = CardUtils.getQualityBoxName(Quality);//品质（金.tf之类）
                    ParameterDef.SetHeadAtlasAndIcon(obj.FindChild<UISprite>("TouXiang"), Utils.GetCard2DFigurelName(CardInfo.Id, CardInfo.Foster));
                    UISprite transform = obj.Find<UISprite>("ZiZhi/Num0");
                    // Type 2 cards show no level text; both branches turn the stars on.
                    if (CardInfo.Type == 2)
                    {
                        //辅助
                        obj.FindChild<UILabel>("LvLabel").text = string.Empty;
                        obj.FindChild("Stars").SetActive(true);
                    }
                    else
                    {
                        obj.FindChild("Stars").SetActive(true);
                        obj.FindChild<UILabel>("LvLabel").text = "Lv" + CardInfo.Level;
                    }
                    Client.Data.Card Card = new Client.Data.Card();
                    Card.card = CardInfo;
                    Card.data = cardtableData;

                    if (transform != null)
                    {
                        transform.gameObject.SetActive(true);
                        Utils.TalentShow(Card, transform);
                    }
                    // The name carries id and level for the press handler, e.g. card 1203 at level
                    // 40 becomes "1203|40".
                    obj.name = CardInfo.Id + "|" + CardInfo.Level;
                    UIEventListener.Get(obj).onPress = DisPlayEnemyDis;
                    obj.FindChild<UISprite>("ProIcon").spriteName = CardUtils.GetProfIconName(Card.data.CardProf);
                    var stars = new List<GameObject>();
                    // Six star slots, StarClone0 to StarClone5, are handed to CardStarView with
                    // the card's star count.
                    for (int j = 0; j < 6; j++)
                    {
                        stars.Add(obj.Find("Stars/StarClone" + j));
                    }
                    CardUtils.CardStarView(stars, CardInfo.Star, obj.Find("Stars"), new Vector3(0,-25,0), 1, 15);
                }
            }
        }

        /// <summary>
        /// Press handler for head icons: parses the "id|level" name set in UpdateInfo, shows the
        /// head tip for that card while pressed and hides it on release.
        /// </summary>
        private void DisPlayEnemyDis(GameObject go, bool state)
        {
            string[] data = go.name.Split('|');
            int Id = int.Parse(data[0]);
            int level = int.Parse(data[1]);
            CardTableData cardtableData = Singleton<Table<CardTableData>>.me.GetById(Id);
            var tips = PanelManage.me.GetPanel<UiHeadTips>(PanelID.HeadTips);
            if (state)
            {
                tips.Display(cardtableData, level, go,120);
            }
            else
            {
                tips.Hide();
            }
            
        }

        /// <summary>
        /// 更新抢夺所需金币或者钻石的数量
        /// </summary>
        private void UpdateNeedDiamond(int islandid)
        {
            if (Singleton<UserData>.me.player.Seaway.RobIslandTimes < 2)
            {
                lblNeed.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name1119),
                    2 - Singleton<UserData>.me.player.Seaway.RobIslandTimes);
                lblNeed.transform.localPosition = new Vector3(-65, -195, 0);
                lblNeed.fontSize = 25;
                objpar.FindChild("Sprite").SetActive(false);
            }
            else if (Singleton<UserData>.me.player.Seaway.RobIslandTimes > 5)
            {
                lblNeed.text = "[FF001AFF]" + Singleton<StringManager>.me.GetById(StringIndex.Name1085);
                objpar.FindChild("Sprite").SetActive(false);
                lblNeed.transform.localPosition = new Vector3(-60, -195, 0);
                lblNeed.fontSize = 20;
            }
            else
            {
                lblNeed.transform.localPosition = new Vector3(-5, -195, 0);
                objpar.FindChild("Sprite").SetActive(true);
                lblNeed.fontSize = 25;
                // True selects the diamond cost table and the "common20" sprite, false the coin
                // table and "common22"; the same test below picks Diamond or Coin as the balance.
                if (DataManager.getSeawayData().IslandCoinOrDio(islandid))
                {
                    sprDiamond.spriteName = "common20";
                    SystemRefreshCostData data = Singleton<Table<SystemRefreshCostData>>.me.GetById((int)RefreshCostType.SeawayRobDiamondIsland);
                    lblNeed.text = data.NeedMoney[Singleton<UserData>.me.player.Seaway.RobIslandTimes].ToString();
                }
                else
                {
                    SystemRefreshCostData data = Singleton<Table<SystemRefreshCostData>>.me.GetById((int)RefreshCostType.SeawayRobCoinIsland);
                    sprDiamond.spriteName = "common22";
                    lblNeed.text = data.NeedMoney[Singleton<UserData>.me.player.Seaway.RobIslandTimes].ToString();
                }
            }
            var useritem = DataManager.getSeawayData().IslandCoinOrDio(islandid) ? Singleton<UserData>.me.player.Diamond : Singleton<UserData>.me.player.Coin;
            int count = 0;
            int.TryParse(lblNeed.text, out count);//可能会转换不成功  但是值为0 会比钱多
            // Only the 2 to 5 range puts a number in the label; the other texts fail to parse,
            // leave count at 0 and so make isCanRob true for any non-negative balance. The times
            // limit is checked separately in OnRobBtnClick.
            isCanRob = count <= useritem;
        }

        public void CheckData(IslandInfo newInfo)
        {
            mIsland.ChenckInfoData(newInfo);
            // The island ID is passed minus one, as OnRobBtnClick also does with mIsland.info.ID.
            UpdateNeedDiamond(newInfo.ID-1);
        }

        protected override void onHide()
        {
            base.onHide();
            mIsland.OnIslandInfoChanged -= ChangedName;
            mIsland.OnIslandInfoChanged -= ChangedLevel;
            mIsland.OnIslandInfoChanged -= ChangedLabour;
            mIsland.OnIslandInfoChanged -= ChangedRobContent;
            mIsland.OnIslandInfoChanged -= ChangeType;
        }

        /// <summary>
        /// 信息更新
        /// </summary>
        /// <param name="newisland"></param>
        private void ChangedRobContent(IslandInfo newisland)
        {
            // Clears the previous reward icons, then builds at most one icon per index, only for
            // non-zero Diamond, Coin, Honor and Dio slots, at 0.7 scale. With none, the grid stays
            // empty and is not repositioned.
            PanelTools.DestroyGameObject(robItemGrid.gameObject);
            int[] gifts = newisland.RobReward;
            int count = 0;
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
                    itemdata.ShowName = false;
                    var go = PanelTools.AddChild(robItemGrid.gameObject, robitem);
                    BagItem item = go.GetComponent<BagItem>();
                    item.gameObject.transform.localScale = Vector3.one * 0.7f;
                    item.InitShow(itemdata);
                }
            }
            if (count == 0)
            {
                return;
            }
            Game.Ins.StartCoroutine(UpdateGrid());
        }

        private System.Collections.IEnumerator UpdateGrid()
        {
            yield return new WaitForSeconds(0.01f);
            robItemGrid.Reposition();
        }

        /// <summary>
        /// 名字更新
        /// </summary>
        /// <param name="newisland"></param>
        private void ChangedName(IslandInfo newisland)
        {
            NameLab.text = newisland.Nick;
        }

        /// <summary>
        /// Types other than the four listed leave the previous text.
        /// </summary>
        private void ChangeType(IslandInfo newisland)
        {
            if (newisland.Type == (int)IslandType.HardIsland)
            {
                TypeShow.text = Singleton<StringManager>.me.GetById(StringIndex.Name766);
            }
            if (newisland.Type == (int)IslandType.LayerIsland)
            {
                TypeShow.text = Singleton<StringManager>.me.GetById(StringIndex.Name765);
            }
            if (newisland.Type == (int)IslandType.LayerGoldIsland)
            {
                TypeShow.text = Singleton<StringManager>.me.GetById(StringIndex.Name1111);
            }
            if (newisland.Type == (int)IslandType.LayerDioIsland)
            {
                TypeShow.text = Singleton<StringManager>.me.GetById(StringIndex.Name1112);
            }
        }

        /// <summary>
        /// 等级更新
        /// </summary>
        /// <param name="newisland"></param>
        private void ChangedLevel (IslandInfo newisland)
        {
            LevelLab.text = "Lv." + newisland.TeamLevel;
        }

        /// <summary>
        /// 公会更新
        /// </summary>
        /// <param name="newisland"></param>
        private void ChangedLabour(IslandInfo newisland)
        {
            // An empty guild name shows the Name93 text instead.
            if (newisland.Labour == string.Empty)
            {
                LabourLab.text = Singleton<StringManager>.me.GetById(StringIndex.Name93);
            }
            else
            {
                LabourLab.text = newisland.Labour;
            }
        }

        private void OnRobBtnClick(GameObject go)
        {
            // Six robs is the limit, matching the text UpdateNeedDiamond shows above 5; this check
            // comes first, so its message wins over the cost message.
            if (Singleton<UserData>.me.player.Seaway.RobIslandTimes >= 6)
            {
                PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name1104), ErrorID.Def);
                return;
            }
            // isCanRob comes from the last UpdateNeedDiamond, so it reflects the island given to
            // CheckData; the message depends on whether that island costs diamonds (Name17) or
            // coins (Name284).
            if (!isCanRob)
            {
                if (DataManager.getSeawayData().IslandCoinOrDio(mIsland.info.ID - 1))
                {
                    PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name17), ErrorID.Def);
                }
                else
                {
                    PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name284), ErrorID.Def);
                }
                return;
            }
            OpenGridIslandDefend();
        }
        /// <summary>
        /// 抢夺战令
        /// </summary>
        /// <param name="go">Go.</param>
        private void OnZhanLingClick(GameObject go)
        {
            // Capture is refused once CaptureIslandTime reaches 21600, before the own-island check
            // in OpenGrid.
            if (Singleton<UserData>.me.player.Seaway.CaptureIslandTime >= 21600)
            {
                PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name525), ErrorID.Def);
                return;
            }
            OpenGrid();
        }

        /// <summary>
        /// Refused when the player already has an island; otherwise it writes the same state as
        /// OpenGridIslandDefend except robType 0, all before SwitchPanel changes panels.
        /// </summary>
        private void OpenGrid()
        {
            if (DataManager.getSeawayData().ishaveMyIsland)
            {
                PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name524), ErrorID.Def);
                return;
            }
            DataManager.getSeawayData().robType = 0;
            DataManager.getSeawayData().showPanelID = PanelID.GridEscortAttackLand;
            DataManager.getGridData().m_gridType = GridType.EscortLandGrid;
            GameData.Ins.SceneTypeEnum = SceneTypeEnum.Battle_Result_To_SeawayLand;
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GridEscortAttackLand, null, true);
        }

        private void OpenGridIslandDefend()
        {
            // The rob path marks itself with robType 2.
            DataManager.getSeawayData().robType = 2;
            DataManager.getSeawayData().showPanelID = PanelID.GridEscortAttackLand;
            DataManager.getGridData().m_gridType = GridType.EscortLandGrid;
            GameData.Ins.SceneTypeEnum = SceneTypeEnum.Battle_Result_To_SeawayLand;
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GridEscortAttackLand, null, true);
        }
    }

}
