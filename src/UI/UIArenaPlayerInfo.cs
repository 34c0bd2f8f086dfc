/*
 * Shows a popup about another arena player, read from the arena data's mArenaTipsData: name, VIP,
 * level, rank, wins, power, guild, head and frame, plus a row of card icons. Initimp caches the
 * widgets and hides the panel. Each show calls UpdateGridList, which rebuilds the shared cardList
 * field through GetCardList, destroys the previous icons and clones new ones. Pressing an icon
 * shows a head tip built from the id and level stored in the icon's name. Releasing a press on the
 * background hides the panel and clears isFromJewHoe, the flag that also hides the rank and wins
 * rows.
 */
using Client.Data;
using Common;
using DataMgr;
using Net.Data;
using System.Collections.Generic;
using UI;
using UnityEngine;

namespace UI
{
    public class UIArenaPlayerInfo : PanelBase
    {
        /// <summary>
        /// 卡牌Item gameObject
        /// </summary>
        private UnityEngine.GameObject mGridItem;

        private UISprite mHead;
        private UISprite mHeadFrame;

        /// <summary>
        /// 当前显示的卡牌gameObject
        /// </summary>
        private List<GameObject> mGameObjectList;

        /// <summary>
        /// 玩家名称
        /// </summary>
        private UILabel mPlayerName;

        /// <summary>
        /// 玩家VIP
        /// </summary>
        private UILabel mPlayerVip;

        /// <summary>
        /// 玩家等级
        /// </summary>
        private UILabel mPlayerLv;

        /// <summary>
        /// 玩家排名
        /// </summary>
        private UILabel mPlayerRank;

        /// <summary>
        /// 玩家总胜利次数
        /// </summary>
		private UILabel mPlayerWinTimes;

        /// <summary>
        /// 玩家战力
        /// </summary>
		private UILabel mPlayerTotalTimes;

        /// <summary>
        /// 玩家公会
        /// </summary>
        private UILabel mPlayerLabour;

        /// <summary>
        /// 卡牌Grid
        /// </summary>
        private UnityEngine.GameObject scrollViewObj;

        public UISprite talentLable;

       

        /// <summary>
        /// 卡牌grid
        /// </summary>
        private UnityEngine.GameObject pGrid;
        private UIScrollView scrollview;

        private const PanelID id = PanelID.ArenaPlayerInfoPanel;

        private UnityEngine.GameObject rankObj;
        private UnityEngine.GameObject winObj;
        public List<Net.Data.Card> cardList = new List<Net.Data.Card>();

        public UIArenaPlayerInfo()
        {
        }

        public override string GetResPath()
        {
            return "UiArenaTips.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.ArenaPlayerInfoPanel;
        }
        protected override void Initimp(List<UnityEngine.GameObject> prefabs)
        {
            // prefabs[1] is the card icon template that UpdateGridList clones under scrollViewObj,
            // once per card.
            mGridItem = prefabs[1];

            // Holds the icons made by the last UpdateGridList so the next call can destroy them
            // before building new ones.
            mGameObjectList = new List<UnityEngine.GameObject>();

            mHead = PanelTools.Find<UISprite>(Root, "TouXiangXinXi/TouXiang");
            mHeadFrame = PanelTools.Find<UISprite>(Root, "TouXiangXinXi/TouXiangKuang");

            mPlayerName = PanelTools.Find<UILabel>(Root, "MingZi");
            mPlayerLv = PanelTools.Find<UILabel>(Root, "DengJi/DengJi");
            mPlayerRank = PanelTools.Find<UILabel>(Root, "PaiMing/PaiMing");
            rankObj = PanelTools.Find(Root, "PaiMing");

            winObj = PanelTools.Find(Root, "ShengChangShu");
            mPlayerWinTimes = PanelTools.Find<UILabel>(Root, "ShengChangShu/ShengChangShu");
            mPlayerTotalTimes = PanelTools.Find<UILabel>(Root, "ZhanDouLi/ZhanDouLi");
            mPlayerLabour = PanelTools.Find<UILabel>(Root, "LaiZiGongHui/GongHui");
            scrollViewObj = PanelTools.Find(Root, "ScrollViewBody/ScrollView/Grid");
            pGrid = PanelTools.FindChild(Root,"Grid");
            scrollview = PanelTools.Find<UIScrollView>(Root, "ScrollViewBody/ScrollView");

            UIEventListener.Get(PanelTools.FindChild(Root,"Bg11")).onPress = OnPressHandle;
            mPlayerVip = PanelTools.Find<UILabel>(Root, "VipLevel/BiaoTi");

            SetVisible(false);
        }

        /// <summary>
        /// Fires on both press and release of Bg11; only the release acts, clearing isFromJewHoe
        /// before hiding so the next show displays the rank and wins rows unless the flag is set
        /// again.
        /// </summary>
        private void OnPressHandle(GameObject go, bool b)
        {
            if (b==false)
            {
                DataManager.getArenaData().isFromJewHoe = false;
                SetVisible(false);
            }
        }

        protected override void onShow()
        {
            base.onShow();

            // UpdateGridList runs before ResetPosition so the scroll view resets against the new
            // icons; dragging is enabled only for more than six cards, so seven enable it and six
            // do not.
            UpdateGridList();
            scrollview.ResetPosition();
            scrollview.gameObject.GetComponentInParent<UIDragScrollView>().enabled=(cardList.Count>6?true:false);
        }

        /// <summary>
        /// 取出需要的卡牌集合
        /// </summary>
        public List<Net.Data.Card> GetCardList(PvpData mData)
        {
            // cardList is a field that is cleared on each call and returned itself, so earlier
            // results are overwritten; the order is Cards, then Helpers, then Animals, with null
            // arrays and null entries skipped.
            cardList.Clear();
            if (mData.Cards != null)
            {
                foreach (var item in mData.Cards)
                {
                    if (item==null) continue;
                    cardList.Add(item);
                }
            }
            if (mData.Helpers != null)
            {
                foreach (var item in mData.Helpers)
                {
                    if (item == null) continue;
                    cardList.Add(item);
                }
            }

            if (mData.Animals !=null)
            {
                foreach (var item in mData.Animals)
                {
                    if (item == null) continue;
                    cardList.Add(item);
                }
            }
            return cardList;
        }

        /// <summary>
        /// 更新Grid上信息
        /// </summary>
        public void UpdateGridList()
        {
            // The nick is cut at the first '[', so "abc[x]" shows as "abc", and a nick without '['
            // is shown whole.
            int index = DataManager.getArenaData().mArenaTipsData.Pvp.Nick.IndexOf('[');
            if (index!=-1)
            {
                mPlayerName.text = DataManager.getArenaData().mArenaTipsData.Pvp.Nick.Substring(0, index);
            }else
            {
                mPlayerName.text = DataManager.getArenaData().mArenaTipsData.Pvp.Nick;
            }
            mPlayerVip.text = DataManager.getArenaData().mArenaTipsData.Pvp.VipLevel.ToString();

            GameUIManager.me.SetUIPanelDepth(scrollview.gameObject);
            Debuger.Log(DataManager.getArenaData().mArenaTipsData.Position);
            mPlayerLv.text = DataManager.getArenaData().mArenaTipsData.Pvp.TeamLevel.ToString();
            // Position is zero-based, so 0 shows as rank 1.
            mPlayerRank.text = (DataManager.getArenaData().mArenaTipsData.Position + 1).ToString();
            mPlayerWinTimes.text = DataManager.getArenaData().mArenaTipsData.WinTimes.ToString();
            mPlayerTotalTimes.text = UserData.getPowerStr(DataManager.getArenaData().mArenaTipsData.Fb);
            // An empty guild name shows the Name93 string instead.
            mPlayerLabour.text = DataManager.getArenaData().mArenaTipsData.Pvp.Labour == string.Empty ? StringManager.me.GetById(StringIndex.Name93) : DataManager.getArenaData().mArenaTipsData.Pvp.Labour;
            int m_curlogin_headId = DataManager.getArenaData().mArenaTipsData.Pvp.Head;
            // Head id 1000 with Sex 0 uses the fixed sprite C0000_nv; any other combination is
            // looked up through GetHeadPort.
            if (m_curlogin_headId == 1000 && DataManager.getArenaData().mArenaTipsData.Pvp.Sex == 0)
            {
                mHead.spriteName = "C0000_nv";
            }
            else
            {
                ParameterDef.SetHeadAtlasAndIcon(mHead, UserData.me.GetHeadPort(m_curlogin_headId));
            }
            mHeadFrame.spriteName = UserData.me.GetFrameHead(DataManager.getArenaData().mArenaTipsData.Pvp.Frame);

            // Fills cardList from the shown player's Pvp data; the loop below reads that field,
            // not the returned value.
            GetCardList(DataManager.getArenaData().mArenaTipsData.Pvp);

            // Old icons are destroyed and the list emptied first, so repeated shows do not stack
            // icons.
            PanelTools.DestroyGameObject(mGameObjectList);
            mGameObjectList.Clear();

            int currCount = 0;
            for (int x = 0; x < cardList.Count; x++)
            {
                Net.Data.Card cardServerData = cardList[x];
                if (cardServerData !=null)
                {
                
                    currCount++;
                    CardTableData cardData = Table<CardTableData>.me.GetById(cardServerData.Id);
                    GameObject obj = PanelTools.AddChild(scrollViewObj, mGridItem);
                    mGameObjectList.Add(obj);
                    // currCount is raised before use, so the first card sits at x -240, the second
                    // at -150, each 90 apart.
                    obj.transform.localPosition = new Vector3(-330 + (currCount * 90), -160);


                    int quality = cardServerData.Quality;
                    if (DataManager.getArenaData().mArenaTipsData.Pvp.Helpers != null)
                    {
                        // When Helpers exists, a card found in Helpers or in Animals gets the
                        // YuanZhu marker, otherwise Type 1 gives ZhuLi and any other type
                        // ShenShou; when Helpers is null, Animals are not checked and only Type
                        // decides.
                        PanelTools.FindChild<UISprite>(obj, "WeiZhi").spriteName = (new List<Net.Data.Card>(DataManager.getArenaData().mArenaTipsData.Pvp.Helpers).Contains(cardList[x]) || (DataManager.getArenaData().mArenaTipsData.Pvp.Animals!=null && new List<Net.Data.Card>(DataManager.getArenaData().mArenaTipsData.Pvp.Animals).Contains(cardList[x]))) ? "ZhenRongWeiZhi/YuanZhu" : cardList[x].Type == 1 ? "ZhenRongWeiZhi/ZhuLi" : "ZhenRongWeiZhi/ShenShou";
                    }
                    else
                    {
                        PanelTools.FindChild<UISprite>(obj, "WeiZhi").spriteName = cardList[x].Type == 1 ? "ZhenRongWeiZhi/ZhuLi" : "ZhenRongWeiZhi/ShenShou";
                    }
                    PanelTools.FindChild<UISprite>(obj, "Kuang").spriteName = CardUtils.getQualityBoxName(quality);
                    ParameterDef.SetHeadAtlasAndIcon(PanelTools.FindChild<UISprite>(obj, "TouXiang"), Utils.GetCard2DFigurelName(cardServerData.Id, cardServerData.Foster));

                    // talentLable is reassigned for each card, so after the loop it refers to the
                    // last card's talent sprite.
                    talentLable = PanelTools.Find<UISprite>(obj, "ZiZhi/Num0");

                    // Type 2 cards show no level text.
                    if (cardServerData.Type == 2)
                    {
                        PanelTools.FindChild<UILabel>(obj, "LvLabel").text = string.Empty;
                        PanelTools.FindChild(obj, "Stars").SetActive(true);
                    }
                    else
                    {
                        PanelTools.FindChild(obj, "Stars").SetActive(true);
                        PanelTools.FindChild<UILabel>(obj, "LvLabel").text = "Lv" + cardServerData.Level;
                    }

                    Client.Data.Card clientCard = new Client.Data.Card();
                    clientCard.card = cardServerData;
                    clientCard.data = cardData;
                    if (talentLable != null)
                    {
                        talentLable.gameObject.SetActive(true);
                        Utils.TalentShow(clientCard, talentLable);
                    }

                    // The name stores id and level as "id|level", for example "1203|45", and
                    // DisPlayEnemyDis parses it back, so both must keep this format.
                    obj.name = cardServerData.Id + "|" + cardServerData.Level;

                    UIEventListener.Get(obj).onPress = DisPlayEnemyDis;
                    PanelTools.FindChild<UISprite>(obj, "ProIcon").spriteName = CardUtils.GetProfIconName(clientCard.data.CardProf);
                    List<GameObject> starList = new List<GameObject>();
                    for (int i = 0; i < 6; i++)
                    {
                        starList.Add(PanelTools.Find(obj, "Stars/StarClone" + i));
                    }
                    // The six objects StarClone0 to StarClone5 are passed with the card's Star
                    // value to CardStarView.
                    CardUtils.CardStarView(starList, cardServerData.Star, PanelTools.Find(obj, "Stars"), new Vector3(0, -25, 0), 1);
                }
            }
            // When isFromJewHoe is set, the rank and wins rows are hidden; otherwise both are
            // shown.
            bool isFromJewHoe = DataManager.getArenaData().isFromJewHoe;
            rankObj.SetActive(isFromJewHoe ? false : true);
            winObj.SetActive(isFromJewHoe ? false : true);
            
            pGrid.GetComponent<UIGrid>().repositionNow = true;
        }
        private void DisPlayEnemyDis(GameObject go, bool state)
        {
            // Reads back the "id|level" name set in UpdateGridList; a name without '|' or with
            // non-numeric parts makes the index or int.Parse throw.
            string[] strs = go.name.Split('|');
            int id = int.Parse(strs[0]);
            int level = int.Parse(strs[1]);
            CardTableData data = Table<CardTableData>.me.GetById(id);
            UiHeadTips headTips = PanelManage.me.GetPanel<UiHeadTips>(PanelID.HeadTips);


            // state is true on press and false on release, so the tip stays only while the icon is
            // held.
            if (state)
            {
                headTips.Display(data, level, go, 120);
            }
            else
            {
                headTips.Hide();
            }
        }


        private void setProIcon(CardTableData datas, int quality, UISprite iconsp)
        {
            if (quality == -1)
            {
                iconsp.gameObject.SetActive(false);
            }
            if (datas == null) return;
            int atlasID = 0;
            if (quality >= 1 && quality < 2)
            {
                atlasID = -1;
            }
            else if (quality >= 2 && quality < 4)
            {
                atlasID = 0;
            }
            else if (quality >= 4 && quality < 7)
            {
                atlasID = 1;
            }
            else if (quality >= 7 && quality < 11)
            {
                atlasID = 2;
            }
            else if (quality >= 11)
            {
                atlasID = 11;
            }
          }
    }
}
