/*
 * Fills a hidden popup with one player's profile (name, level, power, head icon and frame, the
 * Labour text) and a row of card items cloned from a prefab. Initimp must run first: it takes the
 * item template from prefabs[1], creates the item list, caches widgets under Root and sets up a
 * press on Bg11 that hides the popup on release. UpdateGridList fills from an EventFp player and
 * parents items to Root. UpdateRankGridList fills from PvpData, first flattening its cards through
 * GetCardList, and places the items inside the scroll view with a press tip. Both fills destroy
 * the previous items before building new ones.
 */
using System.Collections.Generic;
using UnityEngine;
using UI;
using Client;
using Client.Data;
using Common;
using DataMgr;
using Net.Data;
using Net;
using Card = Net.Data.Card;

namespace UI
{
    public class UiZhanLiTips : PanelBase
    {
        const PanelID id = PanelID.ZhanLiBiPinTips;
        private GameObject mGridItem;

        UISprite mHead;
        UISprite mHeadFrame;
        
        /// <summary>
        /// Holds every item built by the latest fill, so the next fill can destroy them before
        /// adding new ones.
        /// </summary>
        private List<GameObject> mGameObjectList;
        UILabel mPlayerName;
        UILabel mPlayerLv;
        UILabel mPlayerTotalTimes;
        UILabel mPlayerLabour;

        GameObject pGrid;
        UILabel mPlayerVip;

        GameObject scrollViewObj;
        UIScrollView scrollview;

        /// <summary>
        /// GetCardList reuses this list, clearing and refilling it on each call, and returns this
        /// same instance.
        /// </summary>
        public List<Card> cardList = new List<Card>();

        public override PanelID GetPanelID()
        {
            return PanelID.ZhanLiBiPinTips;
        }

        public override string GetResPath()
        {
            return string.Empty;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            // The item template is the second prefab, so the list must have at least two entries.
            mGridItem = prefabs[1];
            mGameObjectList = new List<GameObject>();
            mHead = PanelTools.Find<UISprite>(this.Root, "TouXiangXinXi/TouXiang");
            mHeadFrame = PanelTools.Find<UISprite>(this.Root, "TouXiangXinXi/TouXiangKuang");
            mPlayerName = PanelTools.Find<UILabel>(this.Root, "MingZi");
            mPlayerLv = PanelTools.Find<UILabel>(this.Root, "DengJi/DengJi");
            // The rank and win-count entries are switched off here, and neither fill method turns
            // them back on.
            PanelTools.Find(this.Root, "PaiMing").SetActive(false);
            PanelTools.Find(this.Root, "ShengChangShu").SetActive(false);
            mPlayerTotalTimes = PanelTools.Find<UILabel>(this.Root, "ZhanDouLi/ZhanDouLi");
            mPlayerLabour = PanelTools.Find<UILabel>(this.Root, "LaiZiGongHui/GongHui");

            pGrid = PanelTools.FindChild(this.Root, "Grid");
            scrollViewObj = PanelTools.Find(this.Root, "ScrollViewBody/ScrollView/Grid");
            scrollview = PanelTools.Find<UIScrollView>(this.Root, "ScrollViewBody/ScrollView");
            UIEventListener.Get(PanelTools.FindChild(this.Root, "Bg11")).onPress = OnPressHandle;
            mPlayerVip = PanelTools.Find<UILabel>(Root, "VipLevel/BiaoTi");

            // The panel starts hidden.
            SetVisible(false);
        }

        /// <summary>
        /// onPress passes true on press down and false on release, so only the release hides the
        /// popup.
        /// </summary>
        void OnPressHandle(GameObject go, bool b)
        {
            if (!b)
            {
                SetVisible(false);
            }
        }

        protected override void onShow()
        {
            base.onShow();
        }

        //玩家的历史战力信息
        public void UpdateGridList(Net.Data.EventFp mData)
        {
            // The nickname is cut before its first '[', so "Nick[2]" shows as "Nick", and a name
            // without '[' is shown whole.
            int pos = mData.Player.Nick.IndexOf('[');
            if (pos != -1)
            {
                mPlayerName.text = mData.Player.Nick.Substring(0, pos);
            }
            else
            {
                mPlayerName.text = mData.Player.Nick;
            }

            mPlayerLv.text = (mData.Player.TeamLevel).ToString();
            mPlayerTotalTimes.text = mData.Player.TotalFP.ToString();
            // An empty Labour string falls back to the localized text Name93.
            mPlayerLabour.text = mData.Player.Labour == string.Empty ? StringManager.me.GetById(StringIndex.Name93) : mData.Player.Labour;
            int tempHeadId = mData.Player.Head;
            // Head id 1000 with sex 0 gets a fixed sprite, and every other head is resolved
            // through GetHeadPort and set together with its atlas.
            if (tempHeadId == 1000 && mData.Player.Sex == 0)
            {
                mHead.spriteName = "C0000_nv";
            }
            else
                ParameterDef.SetHeadAtlasAndIcon(mHead, UserData.me.GetHeadPort(tempHeadId));
            mHeadFrame.spriteName = UserData.me.GetFrameHead(mData.Player.Frame);
            // Old items are destroyed and the list is cleared first, so repeated calls do not
            // stack rows.
            PanelTools.DestroyGameObject(mGameObjectList);
            mGameObjectList.Clear();
            // count rises only for non-null cards, so empty slots leave no gap: x is -330 + count
            // * 90, which gives -240 for the first card and -150 for the second.
            int count = 0;
            for (int i = 0; i < mData.Player.Cards.Length; i++)
            {
                if (mData.Player.Cards[i] != null)
                {
                    count++;
                    CardTableData temCarddata = Singleton<Table<CardTableData>>.me.GetById(mData.Player.Cards[i].Id);
                    GameObject Item = PanelTools.AddChild(this.Root, mGridItem);
                    mGameObjectList.Add(Item);

                    Item.transform.localPosition = new Vector3(-330 + count * 90, -160, 0);

                    int tagquality = mData.Player.Cards[i].Quality;
                    PanelTools.FindChild<UISprite>(Item, "Kuang").spriteName = CardUtils.getQualityBoxName(tagquality);
                    ParameterDef.SetHeadAtlasAndIcon(PanelTools.FindChild<UISprite>(Item, "TouXiang"), Client.Data.UiCardData.me.GetCardIconName(temCarddata.Id, temCarddata.Card2DFigure));

                    // Type 2 cards get an empty level label and hidden stars, and all other types
                    // show "Lv" plus the level and the star row.
                    if (mData.Player.Cards[i].Type == 2)
                    {
                        PanelTools.FindChild<UILabel>(Item, "LvLabel").text = string.Empty;
                        PanelTools.FindChild(Item, "Stars").SetActive(false);
                    }
                    else
                    {
                        PanelTools.FindChild(Item, "Stars").SetActive(true);
                        PanelTools.FindChild<UILabel>(Item, "LvLabel").text = "Lv" + mData.Player.Cards[i].Level;
                    }

                    setProIcon(temCarddata, tagquality, PanelTools.FindChild<UISprite>(Item, "ProIcon"));
                    // 显示天赋类型
                    PanelTools.Find<UISprite>(Item, "ZiZhi/Num0").spriteName = "ZiZhi/" + temCarddata.Talent[0];

                    //动态创建星星
                    List<GameObject> starTemp = new List<GameObject>();
                    // The six placeholders StarClone0 to StarClone5 are gathered and handed to
                    // CardStarView with the card's Star value and the Stars parent.
                    for (int k = 0; k < 6; k++)
                        starTemp.Add(PanelTools.Find(Item, "Stars/StarClone" + k));
                    CardUtils.CardStarView(starTemp, mData.Player.Cards[i].Star, PanelTools.Find(Item, "Stars"), new Vector3(0, -25, 0), 1, 15);
                }
            }
            pGrid.GetComponent<UIGrid>().repositionNow = true;
        }
        /// <summary>
        /// Collects the non-null entries of Cards, Helpers and Animals in that order and marks each
        /// one with isbattle, ishelper or isanimal; a null array is skipped. The flags are set on
        /// the Card objects held by the passed PvpData, and this method only ever sets them to
        /// true.
        /// </summary>
        public List<Card> GetCardList(PvpData mData)
        {
            cardList.Clear();
            if (mData.Cards != null)
            {
                foreach (Card c in mData.Cards)
                {
                    if (c != null)
                    {
                        c.isbattle = true;
                        cardList.Add(c);
                    }
                }
            }
            if (mData.Helpers != null)
            {
                foreach (Card c in mData.Helpers)
                {
                    if (c != null)
                    {
                        c.ishelper = true;
                        cardList.Add(c);
                    }
                }
            }

            if (mData.Animals != null)
            {
                foreach (Card c in mData.Animals)
                {
                    if (c != null)
                    {
                        c.isanimal = true;
                        cardList.Add(c);
                    }
                }
            }
            return cardList;
        }
        // 玩家战力排名详细信息。
        public void UpdateRankGridList(PvpData mData)
        {
            mPlayerName.text = mData.Nick;
            mPlayerVip.text = mData.VipLevel.ToString();
            // The scroll view's panel depth is set before any item is created under it.
            GameUIManager.me.SetUIPanelDepth(scrollview.gameObject);
            mPlayerLv.text = (mData.TeamLevel).ToString();
            // Power goes through getPowerStr here, while UpdateGridList prints the raw number.
            mPlayerTotalTimes.text = UserData.getPowerStr(mData.TotalFP);
            mPlayerLabour.text = mData.Labour == string.Empty ? StringManager.me.GetById(StringIndex.Name93) : mData.Labour;
            int tempHeadId = mData.Head;
            if (tempHeadId == 1000 && mData.Sex == 0)
            {
                mHead.spriteName = "C0000_nv";
            }
            else
                ParameterDef.SetHeadAtlasAndIcon(mHead, UserData.me.GetHeadPort(tempHeadId));
            mHeadFrame.spriteName = UserData.me.GetFrameHead(mData.Frame);
            // Refills cardList, which the loop below reads in place of the PvpData arrays.
            GetCardList(mData);
            PanelTools.DestroyGameObject(mGameObjectList);
            mGameObjectList.Clear();
            int count = 0;
            for (int i = 0; i < cardList.Count; i++)
            {
                if (cardList[i] != null)
                {
                    count++;
                    CardTableData temCarddata = Singleton<Table<CardTableData>>.me.GetById(cardList[i].Id);
                    // Items go under the scroll view's Grid, not under Root as in UpdateGridList.
                    GameObject Item = PanelTools.AddChild(scrollViewObj, mGridItem);
                    mGameObjectList.Add(Item);

                    Item.transform.localPosition = new Vector3(-330 + count * 90, -160, 0);
                    // When a Helpers array is present, helper and animal cards are marked YuanZhu
                    // and the rest get ZhuLi for type 1 or ShenShou otherwise. Without a Helpers
                    // array, every card is judged by its type alone.
                    if (mData.Helpers != null)
                        PanelTools.FindChild<UISprite>(Item, "WeiZhi").spriteName = (cardList[i].ishelper || cardList[i].isanimal) ? "ZhenRongWeiZhi/YuanZhu" : cardList[i].Type == 1 ? "ZhenRongWeiZhi/ZhuLi" : "ZhenRongWeiZhi/ShenShou";
                    else
                        PanelTools.FindChild<UISprite>(Item, "WeiZhi").spriteName = cardList[i].Type == 1 ? "ZhenRongWeiZhi/ZhuLi" : "ZhenRongWeiZhi/ShenShou";
                    int tagquality = cardList[i].Quality;
                    PanelTools.FindChild<UISprite>(Item, "Kuang").spriteName = CardUtils.getQualityBoxName(tagquality);
                    ParameterDef.SetHeadAtlasAndIcon(PanelTools.FindChild<UISprite>(Item, "TouXiang"), Client.Data.UiCardData.me.GetCardIconName(temCarddata.Id, temCarddata.Card2DFigure));

                    if (cardList[i].Type == 2)
                    {
                        PanelTools.FindChild<UILabel>(Item, "LvLabel").text = string.Empty;
                        PanelTools.FindChild(Item, "Stars").SetActive(false);
                    }
                    else
                    {
                        PanelTools.FindChild(Item, "Stars").SetActive(true);
                        PanelTools.FindChild<UILabel>(Item, "LvLabel").text = "Lv" + cardList[i].Level;
                    }
                    // The name stores id and level as "id|level", for example "1203|45", and
                    // DisPlayEnemyDis splits and parses it back.
                    Item.name = cardList[i].Id + "|" + cardList[i].Level;
                    // Pressing an item shows its card tip, and releasing hides it.
                    UIEventListener.Get(Item).onPress = DisPlayEnemyDis;

                    // 显示天赋类型
                    PanelTools.Find<UISprite>(Item, "ZiZhi/Num0").spriteName = "ZiZhi/" + temCarddata.Talent[0];
                    setProIcon(temCarddata, tagquality, PanelTools.FindChild<UISprite>(Item, "ProIcon"));
                    //动态创建星星
                    List<GameObject> starTemp = new List<GameObject>();
                    for (int k = 0; k < 6; k++)
                        starTemp.Add(PanelTools.Find(Item, "Stars/StarClone" + k));
                    CardUtils.CardStarView(starTemp, cardList[i].Star, PanelTools.Find(Item, "Stars"), new Vector3(0, -25, 0), 1, 15);

                }
            }

            pGrid.GetComponent<UIGrid>().repositionNow = true;

            // The scroll is reset to its start after the rebuild, and dragging is enabled only
            // above six cards: seven cards enable it, six disable it.
            scrollview.ResetPosition();
            scrollview.gameObject.GetComponentInParent<UIDragScrollView>().enabled = cardList.Count > 6 ? true : false;
        }  
        /// <summary>
        /// Reads the id and level back from the item name set in UpdateRankGridList, and int.Parse
        /// throws if the name does not hold two numbers joined by '|'. The tip shows the card's
        /// table data on press and hides on release.
        /// </summary>
        void DisPlayEnemyDis(GameObject go, bool state)
        {
            string[] tem = go.name.Split('|');
            int id = int.Parse(tem[0]);
            int lv = int.Parse(tem[1]);
            CardTableData tabCarddata = Singleton<Table<CardTableData>>.me.GetById(id);
            UiHeadTips tip = PanelManage.me.GetPanel<UiHeadTips>(PanelID.HeadTips);
            if (state)
                tip.Display(tabCarddata, lv, go, 120);
            else
                tip.Hide();
        }

        void setProIcon(CardTableData datas, int quality, UISprite iconsp)
        {
            // A quality of -1 hides the icon, and nothing in this method turns it back on.
            if (quality == -1)
            {
                iconsp.gameObject.SetActive(false);
            }
            if (datas == null) return;
            int mark = 0;
            if (quality >= 1 && quality < 2)
                mark = -1;
            else if (quality >= 2 && quality < 4)
                mark = 0;
            else if (quality >= 4 && quality < 7)
                mark = 1;
            else if (quality >= 7 && quality < 11)
                mark = 2;
            else if (quality >= 11)
                mark = 11;
        }
    }
}
