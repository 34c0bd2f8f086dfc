/*
 * Builds the ranking list. UIKOFRank copies mKofRanks into a list and hands it to an
 * OptimizeScroll, whose callback adds a KofRankitem to each row. KofRankitem caches its child
 * widgets in Awake, then fills the rank, nick, grade, score, win rate, Labour text and a
 * three-card lineup from one KofTop entry. Row and card prefabs come from the prefab list given to
 * Initimp.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Client.Data;

namespace UI
{
    class KofRankitem : MonoBehaviour
    {
        GameObject First;
        GameObject Second;
        GameObject Third;
        UILabel RankIndex;
        UILabel RankNick;
        UILabel RankPos;
        UILabel RankScore;
        UILabel RankWInRate;
        UILabel RankGrid;
        UILabel RankLabour;

        /// <summary>
        /// Caches child widgets by path and hides the three top-rank icons, so initData only has to
        /// turn one of them on.
        /// </summary>
        void Awake()
        {
            First = PanelTools.Find(gameObject, "QianSanIcon/1");
            Second = PanelTools.Find(gameObject, "QianSanIcon/2");
            Third = PanelTools.Find(gameObject, "QianSanIcon/3");
            RankIndex = PanelTools.FindChild<UILabel>(gameObject, "MingCi");
            RankNick = PanelTools.FindChild<UILabel>(gameObject, "Name");
            RankPos = PanelTools.FindChild<UILabel>(gameObject, "DuanWei");
            RankScore = PanelTools.FindChild<UILabel>(gameObject, "JiFen");
            RankWInRate = PanelTools.FindChild<UILabel>(gameObject, "ShengLv");
            RankGrid = PanelTools.FindChild<UILabel>(gameObject, "ZhenRong");
            RankLabour = PanelTools.FindChild<UILabel>(gameObject, "GongHui");

            First.SetActive(false);
            Second.SetActive(false);
            Third.SetActive(false);

        }

        /// <summary>
        /// index is the 1-based rank. Ranks 1 to 3 hide the number label and show their icon; any
        /// other rank shows the number.
        /// </summary>
        public void initData(Net.Data.KofTop topData, int index, GameObject item, Action Callback)
        {
            RankIndex.text = index + "";

            if (index == 1)
            {
                RankIndex.gameObject.SetActive(false);
                First.SetActive(true);
            }
            else if (index == 2)
            {
                RankIndex.gameObject.SetActive(false);
                Second.SetActive(true);
            }
            else if (index == 3)
            {
                RankIndex.gameObject.SetActive(false);
                Third.SetActive(true);
            }
            else
            {
                RankIndex.gameObject.SetActive(true);            
            }

            RankNick.text = topData.Nick;
            RankPos.text = Singleton<Table<KofRewardData>>.me.GetById(topData.DPos).GradeName;
            RankScore.text = topData.Score + "";

            // Stays 0 when PlayTimes is 0, which shows 0.0%. For example, 5 wins in 20 plays gives
            // 0.25, shown as 25.0%.
            float winrate = 0f;
            if (topData.PlayTimes != 0)
            {
                winrate = (float)topData.WinTimes / (float)topData.PlayTimes;
            }

            RankWInRate.text = (winrate * 100f).ToString("0.0") + "%";
            RankLabour.text = topData.Pvp.Labour;

            SetDefendGrid(topData, item);
        }

        //设置排位赛的角色
        public void SetDefendGrid(Net.Data.KofTop topData, GameObject item)
        {
            // Removes earlier card children by their herocard names. DestroyImmediate removes them
            // at once, whereas Destroy would leave them in place until the end of the frame while
            // new children with the same names are added.
            for (int i = 0; i < 3; i++)
            {
                string name = "herocard" + i;
                GameObject childDestoryGo = PanelTools.FindChild(gameObject, name);
                if (childDestoryGo != null)
                {
                    DestroyImmediate(childDestoryGo);
                }
            }

            // Reads exactly three entries of Pvp.Cards; a null entry leaves its slot empty.
            for (int i = 0; i < 3; i++)
            {
                Net.Data.Card card =topData.Pvp.Cards[i];
                if (card != null)
                {
                    GameObject childGo = PanelTools.AddChild(gameObject, item);
                    childGo.name = "herocard" + i;
                    childGo.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                    // Slots 0 to 2 are placed at x = 110, 190 and 270 with y 100, at half scale.
                    childGo.transform.localPosition = new Vector3(110 + 80 * i, 100, 0);

                    GridCardItem grid = childGo.AddComponent<GridCardItem>();
                    CardTableData carddata= Utils.GetCardTable(card.Id);
                    grid.SetHead(Utils.GetHeadName(card.Id), card.Quality, carddata.CardProf, card.Level,false,false);
                    grid.SetStars(card.Star);
                    grid.SetCLickBattle(false);
                }
            }
        }
    }

    public class UIKOFRank : PanelBase
    {
        const PanelID id = PanelID.KOFRankPanel;
        //复制Prefab
        GameObject m_gPrefabItem;
        //排行榜
        GameObject m_gListContent;
        UIScrollView m_gListScrollView;
        //预设
        GameObject m_item;

        OptimizeScroll mOptimizeScroll;

        List<Net.Data.KofTop> m_topDatas;

        UITexture m_tex;

        public UIKOFRank()
        {
           
        }

        public override string GetResPath()
        {
            return "UiKOF/UiKOFRank.prefab";
        }

        public override PanelID GetPanelID()
        {
            return id;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            m_topDatas = new List<Net.Data.KofTop>();
            m_tex = PanelTools.Find<UITexture>(Root, "BgPic");//加载背景
            Singleton<ResourceManager>.me.SetTexture(m_tex, "UiTexUseCode/Mission/BgMission", "BgMission");

            // Index 1 is the row prefab for the scroll list and index 2 is the card prefab passed
            // to each row, so the list needs at least three entries.
            m_gPrefabItem = prefabs[1];
            m_item = prefabs[2];

            m_clostBtn = PanelTools.Find(Root, "AnchorTopLeft/ButtonBack");
            m_gListScrollView = PanelTools.Find<UIScrollView>(Root, "ScrollViewBody/ScrollView");
            m_gListContent = PanelTools.FindChild(m_gListScrollView.gameObject, "Grid");
            mOptimizeScroll = m_gListContent.GetComponent<OptimizeScroll>();

            SetVisible(false);
        }

        void OnBackHandle(GameObject go)
        {
            SetVisible(false);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.MainPanel);
        }

        protected override void onShow()
        {
            base.onShow();
            // Sets the scroll view's panel depth before the list is filled.
            Singleton<Common.GameUIManager>.me.SetUIPanelDepth(m_gListScrollView.gameObject);
            ShowList();
        }

        void ShowList()
        {
            // Cleared first so that showing the panel again does not append a second copy of the
            // ranks.
            m_topDatas.Clear();

            for (int i = 0; i < DataMgr.DataManager.getKofData().mKofRanks.Length; i++)
            {
                m_topDatas.Add(DataMgr.DataManager.getKofData().mKofRanks[i]);
            }

            mOptimizeScroll.SetData<Net.Data.KofTop>(OnItemBack, m_topDatas, m_gPrefabItem);

            // Scrolling is turned off when there are fewer than 6 ranks; for example, 5 entries
            // give a fixed list.
            if (DataMgr.DataManager.getKofData().mKofRanks.Length < 6)
            {
                m_gListScrollView.enabled = false;
            }
            else
            {
                m_gListScrollView.enabled = true;
            }
        }

        void OnItemBack(GameObject go, int index, System.Object obj)
        {
            // The scroll's index is 0-based, so index 0 becomes rank 1 and gets the first-place
            // icon.
            go.AddComponent<KofRankitem>().initData(obj as Net.Data.KofTop,index+1, m_item, null);
            go.AddComponent<UIDragScrollView>();
        }

        /// <summary>
        /// Closing only hides this panel; no other panel is switched to.
        /// </summary>
        protected override void OnCloseBtnClick(GameObject go)
        {
            SetVisible(false);
        }
    }
}
