/*
 * Shows the mine map panel: a header with mine level progress and income bonuses, two tabs that
 * switch between two cave regions, a horizontal scroll view of cave items placed over anchors of a
 * 3D mine model, and a set of utility buttons. onShow fetches the shared mine data and model,
 * builds the items once, then refreshes every part in order. The per-frame update keeps the model
 * camera in step with the scroll offset and lets MineUtilsButton count down to its next data
 * request. UpdateItem pairs the config rows of the selected region with server cave data, filling
 * items by a running index and hiding the rest.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Net.Data;
using UI;
using EnumType;
using Client.Data;
using DataMgr;

namespace UI
{

    public class UiMineMain : PanelBase
    {
        /// <summary>
        /// Inset used for both scroll markers, so they sit 10 units inside the computed edges.
        /// </summary>
        private const int START_END_HALF_WIDTH = 10;
        /// <summary>
        /// Added to the last item's x so the end marker lies past that item's right side rather
        /// than at its centre.
        /// </summary>
        private const int ITEM_HALF_WIDTH = 150;

        /// <summary>
        /// Scroll x that maps to the model's start position in getNewPosX.
        /// </summary>
        private float mineItemStartX = 4;
        /// <summary>
        /// Scroll distance treated as one step of camera movement on the model.
        /// </summary>
        private float mineItemWidth = 1137.778f;
        /// <summary>
        /// Camera movement per mineItemWidth of scroll; the negative sign makes the camera move
        /// opposite to the scroll offset.
        /// </summary>
        private float mineModelWidth = -17.7778f;
        /// <summary>
        /// Not assigned in this class, so it holds 0 and getNewPosX adds no offset.
        /// </summary>
        private float mineModelStartX;
        /// <summary>
        /// Scroll position last sent to the model camera; update compares against it to skip
        /// recomputing when the view has not moved.
        /// </summary>
        private Vector3 viewPos;

        //底部按钮部分
        private MineUtilsButton utilsPart;

        /// <summary>
        /// UI
        /// </summary>
        #region UI
        
        //顶部头像部分
        private GameObject mineLevelTips;
        private GameObject levelParent;
        private UILabel mineLevel;
        private UISlider levelSlider;
        private GameObject checkBtn;

        //刷新增益部分
        private GameObject additionParent;
        private UILabel addCoinNum;     //金币增量
        private UILabel addMineCoinNum; //妖晶核增量

        //更改矿场类型按钮
        private GameObject typeBtnParent;
        private GameObject highMineBtn;
        private GameObject normalMineBtn;
        private GameObject[] highObjects;
        private GameObject[] normalObjects;

        //矿脉部分
        private UIScrollView view;
        private GameObject startPos;
        private GameObject endPos;
        private List<MineItem> itemList;

        #endregion

        /// <summary>
        /// Shared 3D model supplying item anchor positions, cave icons and the camera anchor; taken
        /// from mineData on each show.
        /// </summary>
        private MineModelMgr mineModel;
        private UiMineData mineData;
        /// <summary>
        /// Selected region; UpdateItem casts it to int and matches it against each config row's
        /// CaveRegion.
        /// </summary>
        private MineType m_type;

        private const PanelID id = PanelID.MineMainPanel;
        /// <summary>
        /// Template cloned once per model anchor in InitItems.
        /// </summary>
        private GameObject itemPrefab;
        #region override function

        public override string GetResPath()
        {
            return "UiMine/UiMineMain.prefab";
        }


        public override PanelID GetPanelID()
        {
            return id;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            // Index 1 of the loaded prefab list is the cave item template; Initimp relies on that
            // order.
            itemPrefab = prefabs[1];
            highObjects = new GameObject[2];
            normalObjects = new GameObject[2];
            // The panel opens on the high mine tab, and m_type keeps its value across later hides
            // and shows.
            m_type = MineType.HighMine;
            // Passing Close lets the shop callback and the defend button hide this panel.
            utilsPart = new MineUtilsButton(Root, new System.Action(Close), MinePanelType.Main);
            mineLevelTips       = PanelTools.Find(Root, "BattleGroundTips");
            levelParent         = PanelTools.Find(mineLevelTips, "Lv");
            mineLevel           = PanelTools.Find<UILabel>(levelParent, "Lv");
            levelSlider         = PanelTools.Find<UISlider>(levelParent, "Exp");
            checkBtn            = PanelTools.Find(levelParent, "Check");

            additionParent      = PanelTools.Find(mineLevelTips, "Addition");
            addCoinNum          = PanelTools.Find<UILabel>(additionParent, "Coin/Num");
            addMineCoinNum      = PanelTools.Find<UILabel>(additionParent, "MainCoin/Num");

            typeBtnParent       = PanelTools.Find(Root, "BottonLeft");
            highMineBtn         = PanelTools.Find(typeBtnParent, "GaoJi");
            normalMineBtn       = PanelTools.Find(typeBtnParent, "PuTong");
            // Index 0 is the selected look and index 1 the unselected look; UpdateTabShow depends
            // on this order for both arrays.
            highObjects[0]      = PanelTools.Find(highMineBtn, "XuanZhong");
            highObjects[1]      = PanelTools.Find(highMineBtn, "WeiXuanZhong");
            normalObjects[0]    = PanelTools.Find(normalMineBtn, "XuanZhong");
            normalObjects[1]    = PanelTools.Find(normalMineBtn, "WeiXuanZhong");

            view                = PanelTools.Find<UIScrollView>(Root, "Kuang/Scroll View");
            startPos            = PanelTools.Find(view.gameObject, "StartPos");
            endPos              = PanelTools.Find(view.gameObject, "EndPos");

            UIEventListener.Get(checkBtn).onClick = OnCheckClick;
            UIEventListener.Get(highMineBtn).onClick = OnHighMineClick;
            UIEventListener.Get(normalMineBtn).onClick = OnNormalMineClick;

            m_clostBtn = PanelTools.Find(Root, "BackButton");
            // Starts hidden; onShow does the data work when the panel is opened.
            SetVisible(false);
        }

        private void Close()
        {
            SetVisible(false);
        }

        private void OnCheckClick(GameObject go)
        {
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.MineChapTipPanel, null, true);
        }

        private void OnHighMineClick(GameObject go)
        {
            ChangeMineType(MineType.HighMine);
        }

        private void OnNormalMineClick(GameObject go)
        {
            ChangeMineType(MineType.NormalMine);
        }

        /// <summary>
        /// The full refresh runs only when the tab really changes, but the scroll is always reset,
        /// so clicking the current tab snaps the view back to its start.
        /// </summary>
        private void ChangeMineType(MineType type)
        {
            if (m_type != type)
            {
                m_type = type;
                UpdateShow();
            }
            ResetPosition();
        }

        /// <summary>
        /// Resetting the scroll moves its local position; the model camera is synced here at once
        /// instead of waiting for the next update.
        /// </summary>
        private void ResetPosition()
        {
            view.ResetPosition();
            UpdateModelPos();
        }

        /// <summary>
        /// Linear map from scroll x to camera x. Example: x = 4 gives 0; x = 4 − 1137.778 gives
        /// (−1)·(−17.7778) = 17.7778. It also stores targetPos in viewPos, which is what stops
        /// update from repeating the call.
        /// </summary>
        private float getNewPosX(Vector3 targetPos)
        {
            viewPos = targetPos;
            return ((targetPos.x - mineItemStartX) / mineItemWidth) * mineModelWidth + mineModelStartX;
        }

        private void UpdateModelPos()
        {
            mineModel.SetCameraAnchor(getNewPosX(view.transform.localPosition));
        }

        /// <summary>
        /// Only a moved scroll view triggers a camera update; the utilities part then refreshes its
        /// occupy timer and data-request countdown.
        /// </summary>
        public override void update()
        {
            if (view.transform.localPosition != viewPos)
            {
                UpdateModelPos();
            }

            if (utilsPart != null)
            {
                utilsPart.UpdateTime();
                utilsPart.Update(Time.deltaTime);
            }
        }

        /// <summary>
        /// Order matters: mineData and mineModel must be set before InitItems reads the anchors,
        /// items must exist before UpdateShow indexes itemList, and ResetPosition runs after
        /// UpdateItem has placed the end marker.
        /// </summary>
        protected override void onShow()
        {
            base.onShow();
            mineData = DataManager.getMineData();
            mineModel = mineData.GetMineModel();
            InitItems();
            SetModelType();
            UpdateShow();
            ResetPosition();
            UpdateDepth();
            Singleton<GuideManager>.me.ActivityTextTips();
        }

        /// <summary>
        /// mineData is null if the panel is hidden before its first show, so the model is hidden
        /// only when data was fetched.
        /// </summary>
        protected override void onHide()
        {
            if (mineData != null)
            {
                mineData.HideMineModel();
            }
            base.onHide();
        }

        private void SetModelType()
        {
            mineModel.SetPanelType(MinePanelType.Main);
        }


        /// <summary>
        /// Refreshes header, tabs, cave items and utilities; ChangeMineType calls it on a tab
        /// switch, as does onShow.
        /// </summary>
        public void UpdateShow()
        {
            UpdateLevel();
            UpdateTabShow();
            UpdateItem();
            utilsPart.UpdateShow();
        }

        /// <summary>
        /// A negative slider value hides the slider and replaces the level text with another fixed
        /// string; otherwise the text is a prefix plus the level number.
        /// </summary>
        private void UpdateLevel()
        {
            string lvStr = Singleton<StringManager>.me.GetById(StringIndex.Name0) + mineData.GetLevel();
            float value = mineData.GetLevelSliderValue();
            levelSlider.gameObject.SetActive(value >= 0);
            if (value >= 0)
            {
                levelSlider.value = value;
            }
            else
            {
                lvStr = Singleton<StringManager>.me.GetById(StringIndex.Name664);
            }
            mineLevel.text = lvStr;

            MineCaveLevelData ld = mineData.GetLevelData(false);
            // Stored amounts are divided by 100 before display, e.g. CoinNum 250 becomes 2.5, and
            // both values use the same format string.
            float coinNum = (float)ld.CoinNum / 100;
            float mineCoinNum = (float)ld.CaveMoneyNum / 100;
            string str = Singleton<StringManager>.me.GetById(StringIndex.Name1521);
            addCoinNum.text = string.Format(str, coinNum);
            addMineCoinNum.text = string.Format(str, mineCoinNum);
        }

        /// <summary>
        /// For the two known types exactly one look per button is active: high selected with normal
        /// unselected, or the reverse.
        /// </summary>
        private void UpdateTabShow()
        {
            highObjects[0].SetActive(m_type == MineType.HighMine);
            normalObjects[1].SetActive(m_type == MineType.HighMine);
            highObjects[1].SetActive(m_type == MineType.NormalMine);
            normalObjects[0].SetActive(m_type == MineType.NormalMine);
        }

        /// <summary>
        /// Items are built once for the panel's life, one per model anchor; later shows reuse them.
        /// A region therefore must not have more config rows than anchors, since UpdateItem indexes
        /// itemList by the count of matching rows.
        /// </summary>
        private void InitItems()
        {
            if (itemList != null)
            {
                return;
            }
            itemList = new List<MineItem>();
            Transform[] anchors = mineModel.trItemAnchor;
            for (int i = 0; i < anchors.Length; i++)
            {
                Vector3 pos = mineModel.GetItemUIPos(i);
                GameObject item = PanelTools.AddChild(view.gameObject, itemPrefab);
                // Sets the world position, so the UI item lines up over the model anchor reported
                // by GetItemUIPos.
                item.transform.position = pos;
                MineItem mineItem = new MineItem(item);
                itemList.Add(mineItem);
            }
        }

        private void UpdateItem()
        {
            // Icons from the previous region are cleared before the matching caves set new ones.
            mineModel.ClearCaveIcon();
            Dictionary<int, MineCave> dic = mineData.GetMineDic();
            MineCaveConfigData[] data = Singleton<Table<MineCaveConfigData>>.me.datas;
            int regionIndex = (int)m_type;
            // Counts only rows of the selected region, so items fill in order without gaps.
            // Example: rows with regions 1, 2, 1 and a selected value of 1 put rows 0 and 2 into
            // items 0 and 1.
            int index = 0;
            for (int i = 0; i < data.Length; i++)
            {
                MineCaveConfigData configData = data[i];
                if (regionIndex != configData.CaveRegion)
                {
                    continue;
                }
                MineItem itemUi = itemList[index];
                // Activating first also returns any effect left from the last refresh, before
                // SetMineData may create a new one.
                itemUi.SetActive(true);
                MineCave netData = null;
                bool isSelf = false;
                // A cave counts as the player's own when any mine in its MineList has an owner Pid
                // equal to the current player's Pid; a missing cave entry leaves netData null and
                // isSelf false.
                if (dic != null)
                {
                    dic.TryGetValue(configData.Id, out netData);
                    if (netData != null && netData.MineList != null)
                    {
                        foreach (var single in netData.MineList)
                        {
                            if (single.Value.MineOwner.Pid == Singleton<UserData>.me.player.User.Pid)
                            {
                                isSelf = true;
                            }
                        }
                    }
                }
                itemUi.SetMineData(configData, netData, index, isSelf);
                mineModel.SetIcon(index, configData.CaveQuality);
                index++;
            }
            // Items beyond the used count are hidden and their model icon is set to 0.
            if (index < itemList.Count)   //若元素多余实际显示数量，隐藏掉
            {
                for (int i = index; i < itemList.Count; i++)
                {
                    itemList[i].SetActive(false);
                    mineModel.SetIcon(i, 0);
                }
            }
            UpdateStartEndPos(index);
        }

        /// <summary>
        /// The start marker goes to the left edge of the panel minus the inset, e.g. width 1136
        /// gives x = −558. The end marker uses the last used item's x plus 150 minus 10. With zero
        /// used items the index passed is −1, so this expects the region to have at least one cave.
        /// </summary>
        private void UpdateStartEndPos(int useItemCount)
        {
            Vector3 pos = mineModel.GetItemUIPos(useItemCount - 1);
            float width = view.panel.width;
            float half = width / 2;
            startPos.transform.localPosition = Vector3.left * (half - START_END_HALF_WIDTH);
            endPos.transform.localPosition = Vector3.right * (pos.x + ITEM_HALF_WIDTH - START_END_HALF_WIDTH);
        }

        /// <summary>
        /// 更改按钮深度接口
        /// </summary>
        public void UpdateDepth()
        {
        }

        #endregion




    }

    /// <summary>
    /// 底部按钮UI部分
    /// </summary>
    class MineUtilsButton
    {
        #region UI
        //右上角按钮部分
        private GameObject buttonsTopRight;
        private GameObject btnGoldPick;
        private GameObject redGoldPick;
        private GameObject btnReward;
        private GameObject redReward;
        private GameObject btnShop;
        private GameObject redShop;
        private GameObject btnRank;
        private GameObject btnHelp;

        //防守阵容
        private GameObject defendParent;
        private UILabel defendGridFp;
        private GameObject defendGrid;
        private GameObject defendRed;

        //一键寻找按钮
        private Action close;
        private GameObject oneKeyFind;
        //剩余次数部分
        private GameObject overplusParent;
        private UILabel overplusCount;
        private GameObject overplusBtn;

        //现在占领显示部分
        private GameObject occupyParent;
        private GameObject nowDesc;             //正在描述部分
        private GameObject unOccupy;            //无占领显示
        private GameObject isOccupyParent;            //已占领显示
        private UISprite occupyIcon;             //矿脉图标
        private Vector3 iconScale;
        private UILabel occupyTime;             //已占领时间
        private GameObject occupyGotoBtn;       //已占领前往按钮
        #endregion
        private UiMineData mineData;
        /// <summary>
        /// Countdown in milliseconds until the next mine data request; starting at 0, the first
        /// Update sends at once.
        /// </summary>
        private float refreshTime;

        private MinePanelType m_Type;

        private GameObject Root;

        /// <summary>
        /// Cached reward panel, looked up on first use of MineReward.
        /// </summary>
        UiMineReward _mineReward  = null;

        #region  接口
        /// <summary>
        /// 底部按钮（包括进度部分，左下部分，右下部分，防守阵容）
        /// </summary>
        /// <param name="go">挂载相关娃娃</param>
        public MineUtilsButton(GameObject go, System.Action closeAction, MinePanelType type)
        {
            // Used both by the main panel and by another mine panel type; m_Type picks the panel
            // id used for the power tween.
            Root = go;
            close = closeAction;
            m_Type = type;
            buttonsTopRight = PanelTools.Find(Root, "ButtonRegion");
            btnGoldPick = PanelTools.Find(buttonsTopRight, "Sweep");
            // The gold pick button is hidden here, and UpdateRedShow keeps its red point off.
            btnGoldPick.SetActive(false);
            redGoldPick = PanelTools.Find(btnGoldPick, "RedPoint");

            btnReward = PanelTools.Find(buttonsTopRight, "ChapterReset");
            redReward = PanelTools.Find(btnReward, "RedPoint");

            btnShop = PanelTools.Find(buttonsTopRight, "Shop");
            redShop = PanelTools.Find(btnShop, "RedPoint");

            btnRank = PanelTools.Find(buttonsTopRight, "Rank");
            btnHelp = PanelTools.Find(buttonsTopRight, "Help");

            defendParent = PanelTools.Find(Root, "FangShouZhenRong");
            defendGridFp = PanelTools.Find<UILabel>(defendParent, "ZhanDouLiZhi");
            defendGrid = PanelTools.Find(defendParent, "TiaoZheng");
            defendRed = PanelTools.Find(defendGrid, "Red");

            oneKeyFind = PanelTools.Find(Root, "BottonRight/OneKeySearch");
            overplusParent = PanelTools.Find(Root, "Overplus");
            overplusCount = PanelTools.Find<UILabel>(overplusParent, "Num");
            overplusBtn = PanelTools.Find(overplusParent, "Add");

            occupyParent = PanelTools.Find(Root, "NewOccupy");
            nowDesc = PanelTools.Find(occupyParent, "New");
            unOccupy = PanelTools.Find(occupyParent, "WeiZhanLing");
            isOccupyParent = PanelTools.Find(occupyParent, "YiZhanLing");
            occupyIcon = PanelTools.Find<UISprite>(isOccupyParent, "Mine");
            // Layout scale recorded here so UpdateSelfMine can restore it after MakePixelPerfect
            // resizes the sprite.
            iconScale = occupyIcon.transform.localScale;
            occupyTime = PanelTools.Find<UILabel>(isOccupyParent, "Time");
            occupyGotoBtn = PanelTools.Find(occupyParent, "GoTo");


            UIEventListener.Get(btnGoldPick).onClick = OnGoldPickClick;
            UIEventListener.Get(btnReward).onClick = OnRewardClick;
            UIEventListener.Get(btnShop).onClick = OnShopClick;
            UIEventListener.Get(btnRank).onClick = OnRankClick;
            UIEventListener.Get(btnHelp).onClick = OnHelpClick;
            UIEventListener.Get(defendGrid).onClick = OnDefendGridClick;
            UIEventListener.Get(oneKeyFind).onClick = OnOneKeyFindClick;
            UIEventListener.Get(overplusBtn).onClick = OnOverplusClick;
            UIEventListener.Get(occupyGotoBtn).onClick = OnOccupyGoToClick;

        }

        #region 按钮相关
        //右上角按钮部分
        private void OnGoldPickClick(GameObject go)
        {
            Debuger.Log("OnGoldPickClick");
        }

        private void OnRewardClick(GameObject go)
        {
            // mineData is assigned by UpdateShow or by the MineData property; click handlers
            // assume one of them has run.
            mineData.CheckReward();
        }

        private void OnShopClick(GameObject go)
        {
            // The callback is registered before the shop opens; when it fires it closes the host
            // panel through close.
            DataManager.getShopDataManager().SetOpenBack(OpenShopBack);
            DataManager.getShopDataManager().OpenShop(Client.Data.NewShopType.NGem);
        }

        private void OpenShopBack()
        {
            close();
        }

        private void OnRankClick(GameObject go)
        {
            DataMgr.DataManager.getRankingData().SetRankOpenType(Client.Data.UiRankingPanelData.RankingType.JewHoledRank);
            
        }

        private void OnHelpClick(GameObject go)
        {
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.MineRulePanel, null, true);
        }

        //一键寻找按钮
        private void OnOneKeyFindClick(GameObject go)
        {
            mineData.OneKeyFind();
        }

        //剩余次数部分
        private void OnOverplusClick(GameObject go)
        {
            mineData.Overplus(false);
        }

        //现在占领显示部分
        private void OnOccupyGoToClick(GameObject go)
        {
            mineData.OccupyGoTo();
        }

        //防守阵容
        private void OnDefendGridClick(GameObject go)
        {
            // The host is closed, then the scene type and grid type are set before the defend grid
            // panel is opened, so both values are in place when it starts.
            close();
            GameData.Ins.SceneTypeEnum = SceneTypeEnum.Battle_Result_To_Mine;
            DataManager.getGridData().m_gridType = GridType.MineDefenceGrid;
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GridMineDefendGrid, null, true);
        }

        #endregion

        #endregion

        #region 更新部分
        /// <summary>
        /// 总体刷新显示
        /// </summary>
        public void UpdateShow()
        {
            // mineData is refetched first because the three refresh steps below all read it.
            mineData = DataManager.getMineData();
            UpdateSelfMine();           //刷新已自身占领
            UpdateDefendFp();           //防守队志力
            UpdateRedShow();
        }

        /// <summary>
        /// 刷新红点
        /// </summary>
        private void UpdateRedShow()
        {
            redReward.SetActive(DataManager.getMineData().IsShowRewardRed());
            redGoldPick.SetActive(false);
            redShop.SetActive(DataManager.getMineData().IsShowShopRed());
            defendRed.SetActive(DataManager.getMineData().IsShowGridRed());
        }

        //刷新已自身矿占领
        private void UpdateSelfMine()
        {
            // IsHaveMine calls GetMineConfigData on each read; a null config shows the empty state
            // and hides the icon and go-to button.
            unOccupy.SetActive(!IsHaveMine);
            isOccupyParent.SetActive(IsHaveMine);
            occupyGotoBtn.SetActive(IsHaveMine);
            if (IsHaveMine)
            {
                ParameterDef.SetMineAtlasAndIcon(occupyIcon, Utils.GetMineSprite(MineData.MineQuality));
                // MakePixelPerfect resizes the icon to its sprite; restoring iconScale afterwards
                // keeps its layout size.
                occupyIcon.MakePixelPerfect();
                occupyIcon.transform.localScale = iconScale;
            }
            UpdateTime();
            // Remaining attack count is shown after a fixed prefix string.
            overplusCount.text = Singleton<StringManager>.me.GetById(StringIndex.Name1520) + mineData.GetOverplusTimes(MineTimesType.Attack);
        }

        #endregion

        /// <summary>
        /// Fetches mineData lazily, so IsHaveMine and UpdateTime work even before UpdateShow has
        /// run.
        /// </summary>
        private MineConfigData MineData
        {
            get
            {
                if (mineData == null)
                {
                    mineData = DataManager.getMineData();
                }
                return mineData.GetMineConfigData();
            }
        }

        private bool IsHaveMine
        {
            get
            {
                return MineData != null;
            }
        }

        /// <summary>
        /// Runs from the host's update and from UpdateSelfMine; without an occupied mine the time
        /// label is left unchanged.
        /// </summary>
        public void UpdateTime()
        {
            if (IsHaveMine)
            {
                occupyTime.text = mineData.GetMineSecondStr();
            }
        }

        /// <summary>
        /// Lazy lookup by panel id; Update reads IsVisible on it, so the panel must be obtainable.
        /// </summary>
        public UiMineReward MineReward
        {
            get
            {
                if (_mineReward == null)
                {
                    _mineReward = PanelManage.me.GetPanel<UiMineReward>(PanelID.MineRewardPanel);        
                }

                return _mineReward;
            }

        }
        /// <summary>
        /// deltaTime is in seconds and refreshTime in milliseconds, hence the factor 1000. Example:
        /// an interval of 5000 triggers after about five seconds of updates. While the reward panel
        /// is visible the request is skipped, but the timer still reloads, so the next attempt
        /// waits a full interval.
        /// </summary>
        public void Update(float deltaTime)
        {
            if( refreshTime <= 0 )
            {
                if(!MineReward.IsVisible())
                {
                    mineData.SendGetMineData(false);
                }
                refreshTime = Singleton<MetaConfigManager>.me.GetItemById<int>(MetaConfigIndex.Name1003);
            }
            else
            {
                refreshTime -= deltaTime * 1000;
            }
        }

        /// <summary>
        /// Power tweens are keyed by panel id, so each panel type tweens its own value.
        /// </summary>
        private PanelID GetPanelID() 
        {
            if (m_Type == MinePanelType.Main)
            {
                return PanelID.MineMainPanel;
            }
            else
            {
                return PanelID.MineAfterMainPanel;
            }
        } 

        private void UpdateDefendFp()
        {
            // The self power of the defence lineup is computed and handed to the tween manager
            // with this label.
            Net.Data.EmbattleBase embattle = mineData.GetDefendGrid();    
            long fp = CardUtils.GetSelfEmbattleFp(embattle);
            Singleton<UtilsFpTweenManager>.me.SetFp(GetPanelID(), fp, defendGridFp, true);
        }


    }
    /// <summary>
    /// 矿脉Item
    /// </summary>
    class MineItem
    {
        #region UI
        private UILabel name;           //矿脉名字
        private UILabel labourName;       //劳工名字
        private GameObject addBtn;
        private UISprite addIcon;
        private UILabel addNum;
        private GameObject caveBg;
        private GameObject labourBg;
        #endregion
        private MineCaveConfigData m_data;
        private MineCave m_netData;
        private int m_index;
        private bool m_isSelf;
        private GameObject effectGo;
        private const string CAVE_EFFECT = "UI_Effect_Mine";
        private GameObject Root;
        /// <summary>
        /// The whole item is clickable, and the click opens the cave stored by the last SetMineData
        /// call.
        /// </summary>
        public MineItem(GameObject go)
        {
            Root = go;
            name        = PanelTools.Find<UILabel>(Root, "CaveName");
            labourName  = PanelTools.Find<UILabel>(Root, "LabourName");
            addBtn      = PanelTools.Find(Root, "Add");
            addIcon     = PanelTools.Find<UISprite>(addBtn, "Sprite");
            addNum      = PanelTools.Find<UILabel>(addBtn, "Label");

            caveBg      = PanelTools.Find(Root, "Bg/CaveBg");
            labourBg    = PanelTools.Find(Root, "Bg/LabourBg");

            UIEventListener.Get(Root).onClick = GotoMineAfterClick;
        }

        private void GotoMineAfterClick(GameObject go)
        {
            DataMgr.DataManager.getMineData().GotoMineCave(m_data.Id, 1, true);
        }

        /// <summary>
        /// Stores the config row, server data, slot index and ownership flag, then redraws the item
        /// at once.
        /// </summary>
        public void SetMineData(MineCaveConfigData data, MineCave netData, int index, bool isSelf)
        {
            m_data = data;
            m_netData = netData;
            m_index = index;
            m_isSelf = isSelf;
            UpdateShow();
        }

        private void UpdateShow()
        {
            // An effect is created for the player's own cave; because SetActive returns the
            // previous effect before each refresh, an item holds at most one effect.
            if (m_isSelf)
            {
                effectGo = Singleton<ObjectsPoolMgr>.me.CreateEffectObject("Effects/Ui_Effects/", CAVE_EFFECT, false);
                effectGo.transform.parent = Root.transform;
                Utils.ResetTransform(effectGo);
                effectGo.transform.localPosition = new Vector3(0, -45, 0);
            }
            int num = 0;
            bool showAdd = false;
            string desc = null;
            if (m_netData != null)
            {
                num = m_netData.PlayerNum;
                int memNum = m_netData.MemberNum;
                // Only region 2 caves with at least three members show the add badge, with an icon
                // chosen by member count and the count plus a suffix.
                if (m_data.CaveRegion == 2 && memNum >= 3)
                {
                    showAdd = true;
                    ParameterDef.SetIconAtlasAndIcon(addIcon, DataMgr.DataManager.getMineData().GetAddIcon(memNum), false);
                    addNum.text = memNum + Singleton<StringManager>.me.GetById(StringIndex.Name1558);
                }
                desc = m_netData.LabourName;
            }
            // A null or empty labour name counts as no labour: the cave background is shown and a
            // default text replaces the name.
            bool hadLabour = !string.IsNullOrEmpty(desc);
            caveBg.SetActive(!hadLabour);
            labourBg.SetActive(hadLabour);
            if (!hadLabour)
            {
                desc = Singleton<StringManager>.me.GetById(StringIndex.Name1522);
            }
            // The caption is formatted with player count and cave capacity, e.g. 2 and 5, and
            // appended to the cave name after two spaces.
            string str = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name1523), num, m_data.CaveCount);
            name.text = m_data.CaveName + "  " + str;
            addBtn.SetActive(showAdd);
            labourName.text = desc;
        }

        /// <summary>
        /// The effect is returned to the pool on every call, even when activating; UpdateShow
        /// creates it again when needed.
        /// </summary>
        public void SetActive(bool isActive)
        {
            if (effectGo != null)
            {
                Singleton<ObjectsPoolMgr>.me.ProcessEffectObjectDead(effectGo, "Effects/Ui_Effects/", false, false);
                effectGo = null;
            }
            Root.SetActive(isActive);
        }
    }
}
