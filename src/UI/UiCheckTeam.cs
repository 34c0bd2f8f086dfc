/*
 * Shows the player's six-slot formation next to the enemy's formation before a grid battle, and
 * draws arrows for which side has the advantage in each of the three columns. Initimp finds the
 * scene objects and subscribes to the drag-and-drop events. onShow then rebuilds the player cards
 * from GameData.Ins.m_gridTempArr, rebuilds the enemy cards from the check-team data's EnemyGrids,
 * and recomputes the arrows. Each drag event refreshes the player cards, and each finished drop
 * recomputes the arrows. StartBattle sends or saves the formation through the handler that matches
 * the current GridType, and it runs once per showing.
 */
using UnityEngine;
using System.Collections.Generic;
using DataMgr;
using Client.Data;
using BattleClient;
using Common;
using SLG;

namespace UI
{
    public class UiCheckTeam : PanelBase
    {        
        /// <summary>
        /// Holds the same value that GetPanelID returns.
        /// </summary>
        const PanelID id = PanelID.GridEnemyCheck;

        /// <summary>
        /// Holds the card item template (prefabs[1]), which is cloned for every player and enemy
        /// slot.
        /// </summary>
        GameObject       m_cardLeftItem;

        /// <summary>
        /// Holds the six enemy slot anchors ContentList2/GridUpItem0..5. Index i is shown from
        /// EnemyGrids key i + 1, so indices 0–2 and keys 1–3 form the front row, and indices 3–5
        /// and keys 4–6 form the back row.
        /// </summary>
        GameObject[] pEnemyGrid = new GameObject[6];

        /// <summary>
        /// Holds one arrow per column (0–2). It is driven by the per-column states that UpdateKeZi
        /// receives.
        /// </summary>
        private kezhiJianTou[] pJiantou = new kezhiJianTou[3];

        /// <summary>
        /// Holds the six player card objects in slot order, so UpGridCard[i] always matches
        /// GameData.Ins.m_gridTempArr[i]. onShow destroys and rebuilds them.
        /// </summary>
        public List<GameObject> UpGridCard = new List<GameObject>();
        private GameObject m_gridUpCardParent;
        UILabel m_PlayerFp;
        UILabel m_EnemyFb;

        UILabel m_PlayerShenShou;
        UILabel m_EnemyShenShou;

        /// <summary>
        /// Holds the six player slot anchors. Their local positions place the cloned cards, which
        /// are not parented to the anchors themselves.
        /// </summary>
        private GameObject[] UpGridCardPos = new GameObject[6];
        private KeZhiControl kezhiContro;

        private GameObject kezhiObj;
        private GameObject pBackSuoObj;
        private GameObject pDragContain; 

        /// <summary>
        /// Each entry is destroyed and the list cleared in onClose.
        /// </summary>
        private List<GameObject> pBedeletedObj = new List<GameObject>();
        private List<GameObject> pBeDeleEnemyObj = new List<GameObject>();

        /// <summary>
        /// Set by the first StartBattle click so that later clicks return early; onShow clears it
        /// again.
        /// </summary>
        private bool IsOnlyOneClick = false;

        /// <summary>
        /// Holds the player UIGrid1Items in slot order, built by UpdateCardTeam. UpdateItemKeZi
        /// indexes it directly as column and column + 3.
        /// </summary>
        public List<UIGrid1Item> mCardsItem = new List<UIGrid1Item>();
        /// <summary>
        /// Holds only the enemy positions that exist in EnemyGrids, in position order. Each item's
        /// id is its position 0–5, not its index in this list.
        /// </summary>
        public List<UIGrid1Item> mEnemyItem = new List<UIGrid1Item>();

        UILabel labelBaocun;
        public GameObject m_battle_Btn;
        private GameObject m_objKeZhi;
        private UITexture m_tex;

        public UiCheckTeam()
        {
           
        }

        public override string GetResPath()
        {
            return "UiCheckTeam.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.GridEnemyCheck;
        }

        /// <summary>
        /// Looks up every scene object once, builds the three column arrows, routes the back,
        /// battle and advantage-panel clicks, and subscribes to the drag start, drag update and
        /// drop finish events. It ends hidden, and onShow does the actual filling.
        /// </summary>
        protected override void Initimp(List<GameObject> prefabs)
        {
            // prefabs must hold at least two entries. Index 1 is the card template used by every
            // slot.
            m_cardLeftItem = prefabs[1];

            m_tex = PanelTools.Find<UITexture>(Root, "BgPic");
            ResourceManager.me.SetTexture(m_tex, "UiTexUseCode/Mission/BgMission", "BgMission");

            m_gridUpCardParent = PanelTools.FindChild(Root, "ContentList1");
            m_PlayerFp = PanelTools.FindChild<UILabel>(Root, "JiFangZhanLi");
            m_EnemyFb = PanelTools.FindChild<UILabel>(Root, "DiFangZhanLi");

            m_PlayerShenShou = PanelTools.FindChild<UILabel>(Root, "JiFangShenShou");
            m_EnemyShenShou = PanelTools.FindChild<UILabel>(Root, "DiFangShenShou");

            kezhiContro = PanelTools.FindChild<KeZhiControl>(Root, "JianTou");
            kezhiObj = PanelTools.FindChild(Root, "KeZhiXiang");
            // The advantage explanation stays hidden until the KeZhi button is clicked, and
            // clicking the explanation itself hides it again.
            kezhiObj.SetActive(false);
			pBackSuoObj = PanelTools.FindChild(Root, "BackLock");
			pDragContain = PanelTools.FindChild(Root, "DragAndDropPanel");

            PanelTools.Find(Root, "JianTou").SetActive(true);
            // Arrow i is bound to JianTou/Parent/F(i+1), so column 0 uses F1 and column 2 uses F3.
            for (int i = 0; i < 3; ++i)
            {
                kezhiJianTou jiantou = new kezhiJianTou();
                jiantou.Init(PanelTools.Find(Root, "JianTou/Parent/F"+(i+1)));
                pJiantou[i] = jiantou;
            }

            for (int i = 0; i < UpGridCardPos.Length; i++)
            {
                UpGridCardPos[i] = PanelTools.Find(Root, "ContentList1/GridUpItem" + i);
            }

            for (int i = 0; i < pEnemyGrid.Length; i++)
            {
                pEnemyGrid[i] = PanelTools.Find(Root, "ContentList2/GridUpItem" + i);
            }

            GameObject BackBtn = PanelTools.Find(Root, "AnchorTopLeft/Button_Back");
            UIEventListener.Get(BackBtn).onClick = onClose;

            m_battle_Btn = PanelTools.FindChild(Root, "StartBattle");
            labelBaocun = PanelTools.Find<UILabel>(Root, "StartBattle/Label");
            UIEventListener.Get(m_battle_Btn).onClick = StartBattle;

            m_objKeZhi = PanelTools.FindChild(Root, "KeZhi");
            UIEventListener.Get(m_objKeZhi).onClick = ShowKeZhiDe;
            UIEventListener.Get(kezhiObj).onClick = HideKeZhiDe;
            // These handlers stay subscribed for the panel's lifetime, so each one first checks
            // IsVisible or reads the current grid type before acting.
            GlobalEventSet.SubscribeEvent(eEventType.GridDragDrop, OnGridDrogLaterUpdate);
            GlobalEventSet.SubscribeEvent(eEventType.GridDragDropFinish, OnGridDrogFinish);
            GlobalEventSet.SubscribeEvent(eEventType.GridDragDropStart, OnGridDrag);

            SetVisible(false);
        }

        void ShowKeZhiJiantou(int index,bool kz)
        {
            pJiantou[index].UpdateShow(kz);
        }

        public void HideKeZhiDe(GameObject go)
        {
            kezhiObj.SetActive(false);
        }

        public void ShowKeZhiDe(GameObject go)
        {
            kezhiObj.SetActive(true);
        }

        /// <summary>
        /// Before the base close, it clears the drag panel type and isCheckGrid that onShow and
        /// StartBattle also manage.
        /// </summary>
        void onClose(GameObject go)
        {
            DataManager.getGridData().pDragPanelType = DragPanelType.NULL;
            DataManager.getCheckTeamData().isCheckGrid = false;
            for (int i = 0; i < pBedeletedObj.Count; ++i)
            {
                UnityEngine.Object.Destroy(pBedeletedObj[i]);
            }
            pBedeletedObj.Clear();
            base.OnCloseBtnClick(go);
        }

        /// <summary>
        /// The order matters. The check-team data is initialised before EnemyGrids is read. The old
        /// player cards are destroyed before six new ones are added. Both card lists exist before
        /// CheckResTriant indexes them for the arrows.
        /// </summary>
        protected override void onShow()
        {
            base.onShow();
			GameUIManager.me.SetTopPanelDepth (pDragContain, 5);
            IsOnlyOneClick = false;
            // Marks this panel as the active drag context until it is closed or a battle is
            // started.
            DataManager.getGridData().pDragPanelType = DragPanelType.CheckPanel;
            DataManager.getCheckTeamData().Init();
           
            // Without this, every showing would stack another six player cards under ContentList1.
            PanelTools.DestroyGameObject(UpGridCard);
            UpGridCard.Clear();

            UpdateCardTeam();
            UpdateEnemyGridUi();
            UpdateShenShouFpLab();
            CheckResTriant();

            GuideUpdate();
            SetLabelShow ();
        }

        /// <summary>
        /// All defence-style grid types share one button caption, EscortShipDefend has its own, and
        /// every other type falls through to the default caption.
        /// </summary>
        void SetLabelShow()
        {
            switch (DataManager.getGridData().m_gridType)
            {
                case GridType.WorldBossDefendGrid:
                case GridType.GuildMineGridDefend:
                case GridType.MineDefenceGrid:
                case GridType.ArenaDefendGrid:
                case GridType.ArenaOnlineGridDefend:
                case GridType.EscortLandDefend:
                      labelBaocun.text = StringManager.me.GetById(StringIndex.Name1189);
                    break;
                case GridType.EscortShipDefend:
                    labelBaocun.text = StringManager.me.GetById(StringIndex.Name764);
                    break;
                default:
                    labelBaocun.text = StringManager.me.GetById(StringIndex.Name1190);
                    break;
            }
        }
        public void GuideUpdate()
        {//防止覆盖
            // The || short-circuits, so the guides are tried in this order and the first
            // StartGuide that returns true stops the rest. At most one of these guides starts per
            // showing.
            if (GuideManager.me.StartGuide(GuideType.GridRealStartBattle, null) || GuideManager.me.StartGuide(GuideType.GridGuide2, null) || GuideManager.me.StartGuide(GuideType.GridGuide21_25, null)
                || GuideManager.me.StartGuide(GuideType.GridGuide21_26, null) || GuideManager.me.StartGuide(GuideType.GridGuide21_30, null) || GuideManager.me.StartGuide(GuideType.GridGuide5, null)
                ||GuideManager.me.StartGuide (GuideType.GridGuide6,null)||GuideManager.me.StartGuide(GuideType.GridRealStartBattle3,null)||GuideManager.me.StartGuide(GuideType.GridStartBattle4Star,null)
                ||GuideManager.me.StartGuide(GuideType.GridRealStartBattle5,null)||GuideManager.me.StartGuide(GuideType.Instance6_76_77,null))
            { }
        }
        /// <summary>
        /// Clones six player slot objects at the anchor positions and makes each one draggable with
        /// clone-on-drag. Then ShowUpGridHero fills them. CrusadeGrid and ThousandLayersTower use a
        /// smaller scale of 0.65 with a 10-unit upward offset. All other types use 0.8, name the
        /// objects checkTeam0..5 and turn off battle-click mode.
        /// </summary>
        void UpdateCardTeam()
        {
            mCardsItem.Clear();
            // Slots 0–2 always get a drop surface, while slots 3–5 get one only when this returns
            // false. It also hides the BackLock object.
            bool isShowLock = CheckIsShowLock();
            if (DataManager.getGridData().m_gridType == GridType.CrusadeGrid)
            {
                for (int i = 0; i < 6; i++)
                {
                    GameObject go = PanelTools.AddChild(m_gridUpCardParent, m_cardLeftItem);
                    go.transform.localPosition = UpGridCardPos[i].transform.localPosition+new Vector3(0,10,0);
                    go.transform.localScale = new Vector3(0.65f,0.65f,0.65f);
                    UIGrid1Item gridItemCrusade = go.GetComponent<UIGrid1Item>();
                    gridItemCrusade.ResetForDrag(false);
                    if (i > 2)
                    {
                        if (!isShowLock)
                        {
                            go.AddComponent<ExampleDragDropSurface>();
                        }
                    }
                    else
                    {
                        go.AddComponent<ExampleDragDropSurface>();
                    }

                    UiGridDragDropItem gridDragDropItem = go.AddComponent<UiGridDragDropItem>();
                    gridDragDropItem.cloneOnDrag = true;

                    UpGridCard.Add(go);

                    mCardsItem.Add(gridItemCrusade);
                }
            }
            else if (DataManager.getGridData().m_gridType == GridType.ThousandLayersTower)
            {
                for (int i = 0; i < 6; i++)
                {
                    GameObject go = PanelTools.AddChild(m_gridUpCardParent, m_cardLeftItem);
                    go.transform.localPosition = UpGridCardPos[i].transform.localPosition + new Vector3(0, 10, 0);
                    go.transform.localScale = new Vector3(0.65f, 0.65f, 0.65f);
                    UIGrid1Item gridItem_QCT = go.GetComponent<UIGrid1Item>();
                    gridItem_QCT.ResetForDrag(false);
                    if (i > 2)
                    {
                        if (!isShowLock)
                        {
                            go.AddComponent<ExampleDragDropSurface>();
                        }
                    }
                    else
                    {
                        go.AddComponent<ExampleDragDropSurface>();
                    }

                    UiGridDragDropItem gridDragDropItem = go.AddComponent<UiGridDragDropItem>();
                    gridDragDropItem.cloneOnDrag = true;
                    UpGridCard.Add(go);

                    mCardsItem.Add(gridItem_QCT);
                }
            }
            else
            {
                for (int i = 0; i < 6; i++)
                {
                    var go = PanelTools.AddChild(m_gridUpCardParent, m_cardLeftItem);
                    go.name = "checkTeam" + i;
                    go.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                    go.transform.localPosition = UpGridCardPos[i].transform.localPosition;
                    UIGrid1Item gridItem1 = go.GetComponent<UIGrid1Item>();
                    gridItem1.ResetForDrag(false);
                    gridItem1.SetCLickBattle(false,0);
                    if (i > 2)
                    {
                        if (!isShowLock)
                        {
                            go.AddComponent<ExampleDragDropSurface>();
                        }
                    }
                    else
                    {
                        go.AddComponent<ExampleDragDropSurface>();
                    }

                    UiGridDragDropItem gridDragDropItem = go.AddComponent<UiGridDragDropItem>();
                    gridDragDropItem.cloneOnDrag = true;
                    
                    UpGridCard.Add(go);
                    mCardsItem.Add(gridItem1);
                }
            }

            // The objects must exist before this call, because the fill methods index
            // UpGridCard[0..5].
            ShowUpGridHero();
        }
        /// <summary>
        /// Clears every previous advantage marker on both sides and resets the three arrows, then
        /// applies the new per-column states. pJianTou needs at least three entries: 0 means
        /// nothing, 1 means the player side has the advantage (factor above 1), and 2 means the
        /// enemy side does (factor below 1).
        /// </summary>
        public void UpdateKeZi(int[] pJianTou)
        {
            for (int i = 0; i < mEnemyItem.Count; i++)
            {
                mEnemyItem[i].HideKeZhi();
            }
            for (int i = 0; i < mCardsItem.Count; i++)
            {
                mCardsItem[i].HideKeZhi();
            }
            for (int i = 0; i < 3; i++)
            {
                pJiantou[i].reset();
            }
            for (int i = 0; i < 3; i++)
            {
                UpdateItemKeZi(i, pJianTou[i]);
            }
        }
        /// <summary>
        /// Acts only on states 1 and 2. The arrow and the player marker use state == 1. The marker
        /// goes on the front card of the column, or on the back card (index + 3) when the front
        /// item has no Card.
        /// </summary>
        void UpdateItemKeZi(int index,int state)
        {
            if (state == 1 || state == 2)
            {
                ShowKeZhiJiantou(index, state == 1);
                if (mCardsItem[index].Card != null)
                    mCardsItem[index].ShowKeZi(state == 1);
                else
                    mCardsItem[index + 3].ShowKeZi(state == 1);

                // Enemy markers are shown only for state 2. The first enemy item in the list whose
                // position is the column's front (index) or back (index + 3) is marked. Because
                // mEnemyItem is in position order, an existing front enemy wins over the back one.
                for (int j = 0; j < mEnemyItem.Count; j++)
                {
                    if (state == 2)
                    {
                        if (mEnemyItem[j].id == index)
                        {
                            mEnemyItem[j].ShowKeZi(true);
                            break;
                        }
                        else if (mEnemyItem[j].id == index + 3)
                        {
                            mEnemyItem[j].ShowKeZi(true);
                            break;
                        }
                    }
                }
            }
        }
        bool CheckIsShowLock()
        {
            pBackSuoObj.SetActive(false);
            return false;
        }

        /// <summary>
        /// Destroys the previous enemy cards and builds one card for each key 1..6 present in
        /// EnemyGrids, placing it under pEnemyGrid[key - 1]. Missing keys leave that anchor empty
        /// and add nothing to mEnemyItem.
        /// </summary>
        void UpdateEnemyGridUi()
        {
            for (int i = 0; i < pBeDeleEnemyObj.Count; i++)
            {
                UnityEngine.Object.Destroy(pBeDeleEnemyObj[i]);
            }
            pBeDeleEnemyObj.Clear();
            mEnemyItem.Clear();
            for (int i = 0; i < pEnemyGrid.Length; i++)
            {
                if (DataManager.getCheckTeamData().EnemyGrids.ContainsKey(i + 1))
                {
                    // For these two modes, each card object is named after its EnemyGrids key so
                    // that onPressCrusadeItem can parse the key back. The mode-specific display is
                    // called with true for the enemy side.
                    if (DataManager.getGridData().m_gridType == GridType.CrusadeGrid || DataManager.getGridData().m_gridType == GridType.ThousandLayersTower)
                    {
                        CardTableData pCard = DataManager.getCheckTeamData().EnemyGrids[i + 1].data;

                        GameObject item = PanelTools.AddChild(pEnemyGrid[i], m_cardLeftItem);
                        item.name = (i + 1).ToString();
                        UIEventListener.Get(item).onPress = onPressCrusadeItem;
                        item.transform.localScale = new Vector3(0.65f, 0.65f, 0.65f);
                        item.transform.localPosition = new Vector3(0, 10f, 0);
                        UIGrid1Item gridItem = item.GetComponent<UIGrid1Item>();

                        Client.Data.Card card = DataManager.getCheckTeamData().EnemyGrids[i + 1];
                        gridItem.SetCLickBattle(false, 0);
                        gridItem.SetShow(card, false, false, true);

                        if (DataManager.getGridData().m_gridType == GridType.CrusadeGrid)
                        {
                            gridItem.SetShowForCrusade(card,true);
                        }
                        else
                        {
                            gridItem.SetShowForQianCengTa(card, true);
                        }

                        gridItem.id = i;
                        pBeDeleEnemyObj.Add(item);
                        mEnemyItem.Add(gridItem);
                    }
                    else
                    {
                        GameObject item = PanelTools.AddChild(pEnemyGrid[i], m_cardLeftItem);
                        item.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                        UIGrid1Item gridItem = item.GetComponent<UIGrid1Item>();
                        gridItem.SetCLickBattle(false, 0);
                        gridItem.SetShow(DataManager.getCheckTeamData().EnemyGrids[i + 1], false, false, true);
                        pBeDeleEnemyObj.Add(gridItem.gameObject);
                        gridItem.id = i;
                        mEnemyItem.Add(gridItem);
                    }
                }
            }
        }

        void setProIcon(CardTableData datas, int quality, UISprite iconsp)
        {
            if (quality == -1)
            {
                iconsp.gameObject.SetActive(false);
            }
            if (datas == null)
                return;
            iconsp.gameObject.SetActive(true);
            int index = 0;
            if (quality >= 1 && quality < 2)
            {
                index = -1;
            }
            else if (quality >= 2 && quality < 4)
            {
                index = 0;
            }
            else if (quality >= 4 && quality < 7)
            {
                index = 1;
            }
            else if (quality >= 7 && quality < 11)
            {
                index = 2;
            }
            else if (quality >= 11)
            {
                index = 11;
            }
        }

        /// <summary>
        /// The object name is the EnemyGrids key set in UpdateEnemyGridUi; for example, an object
        /// named "4" shows the tooltip for key 4. Pressing shows the tooltip anchored on the item,
        /// and releasing hides it.
        /// </summary>
        void onPressCrusadeItem(GameObject go, bool state)
        {
            int id = int.Parse(go.name);
            Card pInfo = DataManager.getCheckTeamData().EnemyGrids[id];
            UiHeadTips tips = PanelManage.me.GetPanel<UiHeadTips>(PanelID.HeadTips);
            if (state)
            {
                tips.Display(pInfo.data, pInfo.card.Level, go, 120);
            }
            else
            {
                tips.Hide();
            }
        }

        /// <summary>
        /// Sends each call to the fill routine for the current grid type. This runs on every drag
        /// update, as well as after the cards are built.
        /// </summary>
        void ShowUpGridHero()
        {
            if(DataManager.getGridData().m_gridType == GridType.CrusadeGrid)
            {
                UpdateInstanceUpGridHeroCrusade();
            }
            else if(DataManager.getGridData().m_gridType == GridType.ThousandLayersTower)
            {
                UpdateInstanceUpGridHeroQCT();
            }
            else
            {
                UpdateInstanceUpGridHero();
            }
        }

        /// <summary>
        /// For each slot, a card id of 0 means the slot is empty: dragging is turned off and the
        /// item is reset. Otherwise the card is looked up from CardList, stored on the item and
        /// shown, and the tower display is called with false for the player side.
        /// </summary>
        void UpdateInstanceUpGridHeroQCT()
        {
            for (int i = 0; i < 6; i++)
            {
                int id = GameData.Ins.m_gridTempArr[i];
                
                UIGrid1Item gridItem = UpGridCard[i].GetComponent<UIGrid1Item>();
                gridItem.id = i;
                if (id != 0)
                {

                    UpGridCard[i].GetComponent<UiGridDragDropItem>().IsDragDrop = true;
                   
                    var card = CardList.me.GetSingleCard(id);
                    gridItem.InitData(card);
                    gridItem.Card = card;
                    gridItem.SetShow(card, false, gridItem.id == 6, true);
                    gridItem.SetShowForQianCengTa(card,false);
                }
                else
                {
                    UpGridCard[i].GetComponent<UiGridDragDropItem>().IsDragDrop = false;
                    gridItem.ResetForDrag(gridItem.id == 6);
                }

                UpGridCard[i].GetComponent<UIGrid1Item>().SetCLickBattle(false, 0);
            }
        }


        /// <summary>
        /// Follows the same per-slot steps as the tower variant. The only difference is that the
        /// final display call is the crusade one.
        /// </summary>
        void UpdateInstanceUpGridHeroCrusade()
        {
            for (int i = 0; i < 6; i++)
            {
                int id = GameData.Ins.m_gridTempArr[i];
                
                UIGrid1Item gridItem = UpGridCard[i].GetComponent<UIGrid1Item>();
                gridItem.id = i;
                if (id != 0)
                {

                    UpGridCard[i].GetComponent<UiGridDragDropItem>().IsDragDrop = true;
                   
                    var card = CardList.me.GetSingleCard(id);
                    gridItem.InitData(card);
                    gridItem.Card = card;
                    gridItem.SetShow(card, false, gridItem.id == 6, true);
                    gridItem.SetShowForCrusade(card, false);
                }
                else
                {
                    UpGridCard[i].GetComponent<UiGridDragDropItem>().IsDragDrop = false;
                    gridItem.ResetForDrag(gridItem.id == 6);
                }

                UpGridCard[i].GetComponent<UIGrid1Item>().SetCLickBattle(false, 0);
            }
        }

        /// <summary>
        /// pTempEmbattle is the same array object as GameData.Ins.m_gridTempArr. The guide step
        /// below therefore rewrites the stored formation in place before the slots are read.
        /// </summary>
        void UpdateInstanceUpGridHero()
        {
            int[] pTempEmbattle;
            pTempEmbattle = GameData.Ins.m_gridTempArr;

            GuideInstanceUpGridHero(pTempEmbattle);

            for (int i = 0; i < 6; i++)
            {
                Card card = CardList.me.GetSingleCard(pTempEmbattle[i]);
                UpGridCard[i].GetComponent<UIGrid1Item>().id = i;
                // InitUpGrid treats a null card as an empty slot, so empty entries turn off
                // dragging and reset the item.
                InitUpGrid(card, UpGridCard[i]);
            }
        }
        /// <summary>
        /// While one of the listed guide steps is active and the current instance is not yet in the
        /// player's instance dictionary, specific card ids are forced into fixed slots. Each block
        /// applies only when the step count and the instance id both match.
        /// </summary>
        void GuideInstanceUpGridHero(int[] _embattle)
        {
            Dictionary<int, int> checkPoints = Singleton<UserData>.me.player.Instance.Instances;
            if (GuideManager.me.stepCount == 10)
            {
                int optimaInstanceId = 10101;
                if (!checkPoints.ContainsKey(optimaInstanceId) && GameData.Ins.currentInsanceId == optimaInstanceId)
                {
                    FroceInstanceUpGridHeroPos(_embattle, 1001, 0);
                    FroceInstanceUpGridHeroPos(_embattle, 1031, 1);
                }
            }

            if (GuideManager.me.stepCount == 15)
            {
                int optimaInstanceId = 10102;
                if (!checkPoints.ContainsKey(optimaInstanceId) && GameData.Ins.currentInsanceId == optimaInstanceId)
                {
                    FroceInstanceUpGridHeroPos(_embattle, 1001, 0);
                    FroceInstanceUpGridHeroPos(_embattle, 1031, 1);
                }
            }

            if (GuideManager.me.stepCount == 56)
            {
                int optimaInstanceId = 10105;
                if (!checkPoints.ContainsKey(optimaInstanceId) && GameData.Ins.currentInsanceId == optimaInstanceId)
                {
                    FroceInstanceUpGridHeroPos(_embattle, 1010, 0);
                    FroceInstanceUpGridHeroPos(_embattle, 1031, 1);
                    FroceInstanceUpGridHeroPos(_embattle, 1001, 2);
                }
            }

            // Steps 65, 66 and 67 all apply the same placement for the same instance.
            if (GuideManager.me.stepCount == 66 || GuideManager.me.stepCount == 65 || GuideManager.me.stepCount == 67)
            {
                int optimaInstanceId = 10106;
                if (!checkPoints.ContainsKey(optimaInstanceId) && GameData.Ins.currentInsanceId == optimaInstanceId)
                {
                    FroceInstanceUpGridHeroPos(_embattle, 1010, 0);
                    FroceInstanceUpGridHeroPos(_embattle, 1031, 1);
                    FroceInstanceUpGridHeroPos(_embattle, 1001, 2);
                }
            }
        }

        /// <summary>
        /// A non-null card enables dragging and copies the card and its Type onto the item before
        /// showing it. A null card disables dragging and resets the slot.
        /// </summary>
        void InitUpGrid(Card gridCard, GameObject go)
        {
            UIGrid1Item gridItem = go.GetComponent<UIGrid1Item>();
            if (gridCard != null)
            {
                go.GetComponent<UiGridDragDropItem>().IsDragDrop = true;
                gridItem.Card = gridCard;
                gridItem.Type = gridCard.data.Type;
                gridItem.SetShow(gridCard, false, gridItem.id == 6, true);
            }
            else
            {
                go.GetComponent<UiGridDragDropItem>().IsDragDrop = false;
                gridItem.ResetForDrag(gridItem.id == 6);
            }
        }

        /// <summary>
        /// Fires after a drag changes the formation, and redraws the player slots from the updated
        /// array. The guide panel is then hidden unless one of the two guides starts; the first
        /// guide that returns true skips the second.
        /// </summary>
        bool OnGridDrogLaterUpdate(EventArgs msg)
        {
            if (IsVisible())
            {
                ShowUpGridHero();
                if (!GuideManager.me.StartGuide(GuideType.GridGuide5, null)&&!GuideManager.me.StartGuide(GuideType.Instance6_76_78,null))//有新手的类型再开
                {
                    PanelManage.me.GetPanel<UIGuidePanel>(PanelID.GuidePanel).SetVisible(false);
                }
            }
            return true;
        }
        /// <summary>
        /// Recomputes the advantage arrows only after a drop finishes, not on every drag update.
        /// </summary>
        bool OnGridDrogFinish(EventArgs go)
        {
            if (IsVisible())
            {
                CheckResTriant();
            }
            return true;
        }
        /// <summary>
        /// Reads the profession of the card currently being pressed, so GameData.Ins.GridPressItem
        /// must carry a UIGrid1Item with a non-null Card.
        /// </summary>
        bool OnGridDrag(EventArgs go)
        {
            if (DataManager.getGridData().m_gridType == GridType.CrusadeGrid)
            {
                CheckEnmemyTriant(GameData.Ins.GridPressItem.GetComponent<UIGrid1Item>().Card.data.CardProf);
            }
            else
            {
                CheckEnmemyTriant(GameData.Ins.GridPressItem.GetComponent<UIGrid1Item>().Card.data.CardProf);
            }
            
            return true;
        }

        /// <summary>
        /// Returns the first slot holding cardId in GameData.Ins.m_gridTempArr. When the card is
        /// absent it returns false and sets iIndex to -1.
        /// </summary>
        bool getIsExsit(int cardId, out int iIndex)
        {
            int[] pTempEmbattle=null;

            pTempEmbattle = GameData.Ins.m_gridTempArr;
            iIndex = -1;
            for (int i = 0; i < pTempEmbattle.Length; i++)
            {
                if (pTempEmbattle[i] == cardId)
                {
                    iIndex = i;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The enemy name label uses EnemyGrids key 7 when it exists and a fallback string
        /// otherwise. The enemy power is the sum of Fp over every entry, key 7 included; for
        /// example, 1200 and 800 give the prefix followed by 2000, and a sum of 0 leaves the label
        /// empty.
        /// </summary>
        void UpdateShenShouFpLab()
        {
            m_EnemyShenShou.text = DataManager.getCheckTeamData().EnemyGrids.ContainsKey(7) ? DataManager.getCheckTeamData().EnemyGrids[7].data.CardName : StringManager.me.GetById(StringIndex.Name93);
            int pFp = 0;
            foreach (Card card in DataManager.getCheckTeamData().EnemyGrids.Values)
            {
                pFp += card.card.Fp;
            }
            m_EnemyFb.text = pFp == 0 ? string.Empty : StringManager.me.GetById(StringIndex.Name152) + pFp;

            // A selected god id of 0 shows the same fallback string used for the enemy label.
            // Otherwise the name comes from the card table.
            m_PlayerShenShou.text = GameData.Ins.mCurrentGridSelectGodId != 0 ? Singleton<Table<CardTableData>>.me.GetById(GameData.Ins.mCurrentGridSelectGodId).CardName : StringManager.me.GetById(StringIndex.Name93);
            m_PlayerFp.text = StringManager.me.GetById(StringIndex.Name152) + DataManager.getCheckTeamData().PlayerFp.ToString();
        }

        /// <summary>
        /// The guide step is reported before the one-click guard, so repeated clicks report it
        /// again but act only once per showing. The drag context is cleared, and then the formation
        /// is sent, saved or started according to the grid type.
        /// </summary>
        public void StartBattle(GameObject go)
        {
            CheckNextClick();
            if (IsOnlyOneClick)
            {
                return;
            }
            IsOnlyOneClick = true;
            DataManager.getGridData().pDragPanelType = DragPanelType.NULL;
            DataManager.getCheckTeamData().isCheckGrid = false;

            if (DataManager.getGridData().m_gridType == GridType.ArenaDefendGrid)
            {
                DataManager.getArenaData().SendEmbattleMsg();
            }
            else if (DataManager.getGridData().m_gridType == GridType.ArenaOnlineGridDefend)
            {
                DataManager.getArenaOnlineData().SendEmbattleMsg();
            }
            else if (DataManager.getGridData().m_gridType == GridType.GuildMineGridDefend)
            {
                
            }
            else if (DataManager.getGridData().m_gridType == GridType.EscortLandDefend)
            {
                // The reply handler is added to MsgBackDo before the message is sent, so it is
                // already attached when the reply arrives. The click guard keeps this to one +=
                // per showing.
                DataManager.getSeawayData().MsgBackDo += OnEmbattleHandle;
                DataManager.getSeawayData().islandEmbattle = UtilsGrid.CreateBattleGrid(GameData.Ins.m_gridTempArr, 99999);
                DataManager.getSeawayData().SendSetIslandEmbattleMsg(Singleton<UserData>.me.player.User.Pid, GameData.Ins.m_gridTempArr);
            }
            else if (DataManager.getGridData().m_gridType == GridType.EscortShipDefend)
            {
                DataManager.getSeawayData().MsgBackDo += ClosePanel;
                DataManager.getSeawayData().boatdefend = UtilsGrid.CreateBattleGrid(GameData.Ins.m_gridTempArr, 99999);
                DataManager.getSeawayData().SendSelfGuardMsg(GameData.Ins.m_gridTempArr); 
            }
            else if (DataManager.getGridData().m_gridType == GridType.WorldBossDefendGrid)
            {
                // The formation is stored locally under the current world boss id, and a second
                // local value is set to 0. Then this panel and the current panel are switched out.
                Singleton<PlayerPrefabManager>.me.SetToLocalIntArray(PlayerPreName.GridWorldBossDefend, DataManager.getWordBossData().m_WorldBossInfo.WorldBoss.BossID.ToString(), GameData.Ins.m_gridTempArr);
                Singleton<PlayerPrefabManager>.me.SetToLocalInt(PlayerPreName.GridWorldBossDefend1, 0);
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.GridEnemyCheck, null, true);
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.Null, null, false);
            }
            else if (DataManager.getGridData().m_gridType == GridType.MineDefenceGrid)
            {
                DataManager.getMineData().SendEmbattleMsg();             
            }
            else
            {
                // Any type not listed above starts a battle directly with the current grid type.
                Singleton<BattleStartEndData>.me.StartBattle(DataManager.getGridData().m_gridType);
            }
        }

        /// <summary>
        /// Reports a guide statistics step when the click happens in one of the listed instances.
        /// All other instances report nothing.
        /// </summary>
        void CheckNextClick()
        {
            switch (DataManager.getInstaceDescData().curretInstanceId)
            {
                case 10104:
                    Singleton<GuideManager>.me.DataeyeStep(GuideTypeData.V44);
                    break;
                case 10106:
                    Singleton<GuideManager>.me.DataeyeStep(GuideTypeData.V63);
                    break;
                case 10107:
                    Singleton<GuideManager>.me.DataeyeStep(GuideTypeData.V72);
                    break;
                case 10108:
                    Singleton<GuideManager>.me.DataeyeStep(GuideTypeData.V77);
                    break;
                case 10109:
                    Singleton<GuideManager>.me.DataeyeStep(GuideTypeData.V83);
                    break;
                case 10110:
                    Singleton<GuideManager>.me.DataeyeStep(GuideTypeData.V89);
                    break;
                default:

                    break;
            }
        }

        /// <summary>
        /// Runs when the island embattle reply arrives. It restores EscortLandDefend as the grid
        /// type, switches back to the formation grid panel, records which panel to show next and
        /// hides this one.
        /// </summary>
        void OnEmbattleHandle()
        {
            DataManager.getGridData().m_gridType = GridType.EscortLandDefend;
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel,PanelID.GreatZhenRongGrid,null,false);
            DataManager.getSeawayData().showPanelID = PanelID.GreatMyIsland;
            SetVisible(false);
        }
        /// <summary>
        /// Runs when the ship defence reply arrives. It switches out this panel by its own id and
        /// hides it.
        /// </summary>
        void ClosePanel()
        {
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, GetPanelID(), null, false);
            SetVisible(false);
        }
        void CheckEnmemyTriant(int meCardPro)
        {
            int[] pJianTou = new int[6];
            for (int i = 0; i < 6; i++)
            {
                if (DataManager.getCheckTeamData().EnemyGrids.ContainsKey(i + 1))
                {
                    pJianTou[i] = GetIndex(meCardPro, DataManager.getCheckTeamData().EnemyGrids[i + 1].data.CardProf);
                }
                else
                {
                    pJianTou[i] = 0;
                }
            }
        }
        /// <summary>
        /// Works out one advantage state per column for the column's front-most player card against
        /// the column's front-most enemy card. For example, suppose player slot 0 is empty, slot 3
        /// holds a profession-2 card and enemy key 1 is profession 1. Then CalOccFactor gives 1501,
        /// GetIndex gives 1, and column 0 receives state 1.
        /// </summary>
        void CheckResTriant()
        {
            int[] pRedotTou = new int[6];//用来做显示
            int[] pZhanDou = new int[3];
            for (int i = 0; i < 6; i++)
            {
                // In a front slot i, the card is compared with enemy key i + 1 (front), or with
                // key i + 4 (the back of the same column) when the front is missing.
                if (i < 3)
                {
                    if (GameData.Ins.m_gridTempArr[i] == 0)//empty
                    {
                        pRedotTou[i] = 0;
                    }
                    else if (DataManager.getCheckTeamData().EnemyGrids.ContainsKey(i + 1))
                    {
                        pRedotTou[i] = GetIndex(CardList.me.GetSingleCard(GameData.Ins.m_gridTempArr[i]).data.CardProf, DataManager.getCheckTeamData().EnemyGrids[i + 1].data.CardProf);
                    }
                    else if (DataManager.getCheckTeamData().EnemyGrids.ContainsKey(i + 1+3))
                    {
                        pRedotTou[i] = GetIndex(CardList.me.GetSingleCard(GameData.Ins.m_gridTempArr[i]).data.CardProf, DataManager.getCheckTeamData().EnemyGrids[i + 1+3].data.CardProf);
                    }
                    else
                    {
                        pRedotTou[i] = 0;
                    }

                    pZhanDou[i] = pRedotTou[i];
                }
                else
                {
                    // A back slot counts only when the front slot of the same column (i - 3) is
                    // empty. It is then compared with enemy key i - 2, the column's front, or else
                    // with key i + 1, its back.
                    if (GameData.Ins.m_gridTempArr[i - 3] != 0)//nof empty
                    {
                        pRedotTou[i] = 0;
                    }
                    else if (GameData.Ins.m_gridTempArr[i] == 0)//empty
                    {
                        pRedotTou[i] = 0;
                    }
                    else if (DataManager.getCheckTeamData().EnemyGrids.ContainsKey(i-2))
                    {
                        pRedotTou[i] = GetIndex(CardList.me.GetSingleCard(GameData.Ins.m_gridTempArr[i]).data.CardProf, DataManager.getCheckTeamData().EnemyGrids[i - 2].data.CardProf);
                    }
                    else if (DataManager.getCheckTeamData().EnemyGrids.ContainsKey(i+1))
                    {
                        pRedotTou[i] = GetIndex(CardList.me.GetSingleCard(GameData.Ins.m_gridTempArr[i]).data.CardProf, DataManager.getCheckTeamData().EnemyGrids[i + 1].data.CardProf);
                    }
                    else
                    {
                        pRedotTou[i] = 0;
                    }

                    // A column's state is taken from the back slot only when its front slot is
                    // empty; otherwise the front slot's value from the first pass stays.
                    if (GameData.Ins.m_gridTempArr[i - 3] == 0)
                        pZhanDou[i - 3] = pRedotTou[i];
                }
            }
            UpdateKeZi(pZhanDou);
        }
        /// <summary>
        /// Converts the factor into the state codes used by UpdateKeZi: above 1 gives 1, below 1
        /// gives 2, and exactly 1 gives 0.
        /// </summary>
        int GetIndex(int attackPro, int DefauPro)
        {
            float f = CalOccFactor(attackPro, DefauPro);
            if (f > 1)
                return 1;
            else if (f < 1)
                return 2;
            else
                return 0;
        }

        /// <summary>
        /// Starts at 1 and adds or subtracts 1500 according to a fixed cycle of professions 1, 2
        /// and 3. For example, 1 against 3 gives 1501, 1 against 2 gives -1499, and equal
        /// professions give 1. A profession of 4 gives 1501 only against another 4. Any other pair
        /// stays at 1.
        /// </summary>
        float CalOccFactor(int attackerCardPro, int defenderCardPro)
        {
            float occFactor = 1f;
            float num = 1500f;

            if (attackerCardPro == 1) //火
            {
                if (defenderCardPro == 3)
                    occFactor += num;
                else if(defenderCardPro == 2)
                    occFactor -= num;
            }
            else if (attackerCardPro == 2)  //水
            {
                if (defenderCardPro == 1)
                    occFactor += num;
                else if(defenderCardPro == 3)
                    occFactor -= num;
            }
            else if (attackerCardPro == 3)  //木
            {
                if (defenderCardPro == 2)
                    occFactor += num;
                else if(defenderCardPro == 1)
                    occFactor -= num;
            }
            else if (attackerCardPro == 4 && defenderCardPro == 4)  //光，暗
            {
                occFactor += num;
            }
            return occFactor;
        }

        //初始化位置
        void FroceInstanceUpGridHeroPos(int[] _embattle, int iCardIndex, int iGuidePos)
        {
            Debuger.Log("FroceInstanceUpGridHeroPos:iCardIndex(" + iCardIndex + "),iGuidePos(" + iGuidePos + ")");
            int iExsitIndex;
            if (getIsExsit(iCardIndex, out iExsitIndex))
            {
                if (iExsitIndex != iGuidePos)
                {
                    _embattle[iExsitIndex] = _embattle[iGuidePos];
                    _embattle[iGuidePos] = iCardIndex;
                }
            }
            else
            {
                // A non-positive entry counts as empty. If the target slot is occupied, its card
                // moves to the first other empty slot and the forced card takes its place. For
                // example, [5,0,...] forced to 0 becomes [1001,5,...]. When no other slot is
                // empty, nothing is placed here.
                if (_embattle[iGuidePos] <= 0)
                {
                    _embattle[iGuidePos] = iCardIndex;
                }
                else
                {
                    for (int j = 0; j < 6; j++)
                    {
                        if (j != iGuidePos && _embattle[j] <= 0)
                        {
                            _embattle[j] = _embattle[iGuidePos];
                            _embattle[iGuidePos] = iCardIndex;
                            break;
                        }
                    }
                }

                // When the formation count is 6 or more after placement, the first occupied slot
                // other than the target is cleared, so the forced card keeps its position.
                int count = GameData.Ins.GetGridArrCardCount();
                if (count >= 6)
                {
                    for (int j = 0; j < 6; j++)
                    {
                        if (_embattle[j] > 0 && j != iGuidePos)
                        {
                            _embattle[j] = 0;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Toggles the KeZhi button, and does nothing when Initimp has not yet found it.
        /// </summary>
        public void ShowKeZhiSprite(bool bShow)
        {
            if (m_objKeZhi != null)
            {
                m_objKeZhi.SetActive(bShow);
            }
        }
    }
}
