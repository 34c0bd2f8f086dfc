/*
 * Runs the reward-reveal screen for card and item draws. A draw button checks the player's items
 * or diamonds for the selected draw option, sends a "card/roll" request with a type and a count,
 * and passes the reply to the shared call-reward data before showing the panel again. On show, the
 * dropped items are laid out and animated one at a time: ExecAnimation starts the tweens,
 * OnAnimationBack adds quality or talent effects, and DelayExec moves to the next item or
 * finishes. The type-2, 60-draw mode reveals rewards in rows of six and keeps a merged log of
 * drops, which the pass button can fill in all at once.
 */
using Client.Data;
using DataMgr;
using Net;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// Panel driven by PanelBase; Initimp binds prefabs and children once, and onShow and onHide
    /// run on each show and hide.
    /// </summary>
    public class UiCallReward : PanelBase
    {
        #region UI参数定义

        /// <summary>
        /// Confirm button, shown only when a reveal finishes and repositioned by DelayExec or
        /// GuideBackExec.
        /// </summary>
        public GameObject m_okBtn;
        private GameObject m_callBtn;
        private GameObject m_passBtn;
        /// <summary>
        /// Reward cell prefab (prefabs[1]) that is cloned under mItemParent for each shown drop.
        /// </summary>
        private GameObject mItem;
        private GameObject mItemParent;
        private UILabel mBtnLbl;
        public UILabel mCoinLbl;
        /// <summary>
        /// Pool of reward cells, indexed like _tempDropItem; cells are only ever added and are
        /// reused by GetPoolObject on later draws.
        /// </summary>
        private List<GameObject> items = new List<GameObject>();
        /// <summary>
        /// Landing position for each reward cell, rebuilt in ShowReward and read by index
        /// m_indexLoop during the animation chain.
        /// </summary>
        private List<Vector3> TargetPos = new List<Vector3>();
        /// <summary>
        /// Six fixed slots for the mSelectId 4 layout; cell i uses slot i % 6, so cells 0 and 6
        /// share a position.
        /// </summary>
        private Vector3[] m_vipCallPos =
        {
            new Vector3(-7f,334f,0f), new Vector3(122f,273f,0f), new Vector3(128f,121f,0f), new Vector3(9f,43f,0f), new Vector3(-121f,106f,0f), new Vector3(-128f,257f,0f),
        };
        /// <summary>
        /// Single glow effect created lazily in onShow and moved onto each high-quality reward as
        /// it lands.
        /// </summary>
        private GameObject m_glowGo;
        private UISprite m_Icontype;
        /// <summary>
        /// Index of the reward currently animating; ShowReward sets it to 0, DelayExec advances it
        /// and OnPassHandle jumps it.
        /// </summary>
        private int m_indexLoop;

        private GameObject m_effectBlue;
        private GameObject m_effectPurple;
        private GameObject m_effectOrange;
        private GameObject m_effectBlueStartAnimation;
        /// <summary>
        /// Merged drop log for the 60-draw mode, keyed by item Id: the first Item seen for an Id is
        /// kept here and the summed counts are kept in diDropCounts.
        /// </summary>
        private Dictionary<int, Item> diDropItems = new Dictionary<int, Item>();
        private Dictionary<int, int> diDropCounts = new Dictionary<int, int>();
        public GameObject XiaoXiGo;
        private UILabel xiaoxiDes;
        public GameObject m_BiaoTiObj;
        public GameObject m_BiaoTIObj2;
        public UILabel m_ShikongTimesXIanshi;

        public int m_times;    //调用哪个type
        public int m_type;     //什么类型的调用类型type
        private GameObject m_vipCallPanel;

        private const PanelID id = PanelID.CallRewardPanel;
        /// <summary>
        /// Effect instances spawned during a reveal, hidden by SetEffectsHide per row and destroyed
        /// on the next onShow rebuild.
        /// </summary>
        private List<GameObject> m_effectes = new List<GameObject>();
        private UIScrollView scroll;

        /// <summary>
        /// True after a card reward hides the panel for its card effect, so the next onShow skips
        /// rebuilding and the current reveal is not restarted.
        /// </summary>
        private bool isClose = false;
        /// <summary>
        /// Guards the roll request so a second tap cannot send "card/roll" again before
        /// OnRollCardBack clears it.
        /// </summary>
        private bool m_bIsStartCardRoll = false;
        /// <summary>
        /// Number of six-reward rows already cleared in the 60-draw mode, used to pick which cells
        /// to hide and which round number to show.
        /// </summary>
        private int shiCount = 0;

        #endregion

        public UiCallReward()
        { }

        public override string GetResPath()
        {
            return "UiCallReward.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.CallRewardPanel;
        }

        /// <summary>
        /// Binds prefab slots 1 to 5 and the named child objects, wires the three buttons to their
        /// handlers and starts hidden; the message log and the mSelectId 4 backdrop also start
        /// inactive.
        /// </summary>
        protected override void Initimp(List<GameObject> prefabs)
        {
            #region 自动对UI参数进行赋值

            mItem = prefabs[1];
            m_effectBlue = prefabs[2];
            m_effectPurple = prefabs[3];
            m_effectOrange = prefabs[4];
            m_effectBlueStartAnimation = prefabs[5];
            m_vipCallPanel = PanelTools.FindChild(Root, "DiTu");
            XiaoXiGo = PanelTools.Find(Root, "AnchorRight/XiaoXi");

            xiaoxiDes = PanelTools.Find<UILabel>(XiaoXiGo, "ScrollViewBody/ScrollView/Log");
            scroll = PanelTools.Find<UIScrollView>(XiaoXiGo, "ScrollViewBody/ScrollView");

            m_ShikongTimesXIanshi = PanelTools.Find<UILabel>(Root, "BiaoTi2/Label");
            XiaoXiGo.SetActive(false);
            m_vipCallPanel.SetActive(false);
            items.Clear();
            TargetPos.Clear();
            
            m_effectes.Clear();

            mItemParent = PanelTools.FindChild(Root, "Items");
            m_Icontype = PanelTools.Find<UISprite>(Root, "Label/IconTepy");
            mBtnLbl = PanelTools.Find(Root, "Acbuttons/ZhaoHuan/Label").GetComponent<UILabel>();
            mCoinLbl = PanelTools.Find(Root, "Label").GetComponent<UILabel>();

            m_okBtn = PanelTools.Find(Root, "Acbuttons/QueDing");
            m_callBtn = PanelTools.Find(Root, "Acbuttons/ZhaoHuan");
            m_passBtn = PanelTools.Find(Root, "Acbuttons/PassButton");

            m_BiaoTiObj = PanelTools.FindChild(Root, "BiaoTi");
            m_BiaoTIObj2 = PanelTools.FindChild(Root, "BiaoTi2");
            UIEventListener.Get(m_okBtn).onClick = OnButtonQueDing;
            UIEventListener.Get(m_callBtn).onClick = OnButtonZhaoHuan;
            UIEventListener.Get(m_passBtn).onClick = OnPassHandle;

            this.SetVisible(false);

            #endregion
        }

        /// <summary>
        /// Each show resets the roll guard; unless isClose is set it hides old cells, title, coin
        /// label and buttons, destroys the previous effects and rebuilds the reveal through
        /// onAimationFinish.
        /// </summary>
        protected override void onShow()
        {
            base.onShow();
            this.mDepthCount++;

            // Passes the log scroll view to the UI manager's panel-depth setup.
            Singleton<Common.GameUIManager>.me.SetUIPanelDepth(scroll.gameObject);

            m_bIsStartCardRoll = false;

            if (!isClose)
            {
                for (int i = 0; i < items.Count; i++)
                {
                    items[i].SetActive(false);
                }
                
                m_BiaoTiObj.SetActive(false);
                mCoinLbl.gameObject.SetActive(false);
                m_okBtn.SetActive(false);
                m_callBtn.SetActive(false);


                PanelTools.DestroyGameObject(m_effectes);
                m_effectes.Clear();
                // The pass button is offered only for the type-2, 60-draw mode; DelayExec hides it
                // once the reveal ends.
                if (this.m_times == 60 && m_type == 2)
                {
                    m_passBtn.SetActive(true);
                }

                this.onAimationFinish();
            }
            // The glow is created once under mItemParent and kept for later shows; it stays hidden
            // until OnAnimationBack places it.
            if (m_glowGo == null)
            { 
                m_glowGo = PanelTools.AddChild(mItemParent, m_effectBlueStartAnimation);
            }

            m_glowGo.SetActive(false);
        }

        /// <summary>
        /// Sets isClose; OnAnimationBack sets it true before hiding for a card effect, and the draw
        /// and confirm buttons clear it.
        /// </summary>
        public void setState(bool b)
        {
            isClose = b;

        }


        /// <summary>
        /// Rebuilds rewards, then shows the first title only for the type-2, 6-draw mode.
        /// </summary>
        private void onAimationFinish()
        {
            this.initReward();
            if (m_type==2 && m_times==6)
            {
                m_BiaoTiObj.SetActive(true);
            }
            else
            {
                m_BiaoTiObj.SetActive(false);
            }
        }


        /// <summary>
        /// Maps the selected draw option to a request of (type, count) after checking cost: 0 and 1
        /// need one or ten of item 201, 2 and 3 need item 202 or 300 or 2700 diamonds, 5 to 8 need
        /// diamonds only, and 4 depends on the last draw count.
        /// </summary>
        private void OnButtonZhaoHuan(GameObject go)
        {
            setState(false);

            switch (DataManager.getCallRewardData().mSelectId)
            {
                case 0://刷符
                    if (Singleton<UiBagData>.me.GetDrugCountById(201) > 0)
                    {
                        this.SetVisible(false);
                        this.ProcessSendMsg(1, 1);
                    }
                    else
                    {
                        // Too few of item 201 opens the gain panel for that item instead of a tip.
                        onItemClickHandle(201);
                    }
                    break;

                case 1:
                    if (Singleton<UiBagData>.me.GetDrugCountById(201) >= 10)
                    {
                        this.SetVisible(false);
                        this.ProcessSendMsg(1, 10);
                    }
                    else
                    {
                        onItemClickHandle(201);
                    }
                    break;
                    
                case 2:
                    if (Singleton<UiBagData>.me.GetDrugCountById(202) > 0 || Singleton<UserData>.me.player.Diamond >= 300)
                    {
                        this.SetVisible(false);
                        this.ProcessSendMsg(2, 1);
                    }
                    else
                    {
                        GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name17), 2);
                    }
                    break;
                    
                case 3:
                    if (Singleton<UserData>.me.player.Diamond >= 2700 || Singleton<UiBagData>.me.GetDrugCountById(202) >= 10)
                    {
                        this.SetVisible(false);
                        this.ProcessSendMsg(2, 10);
                    }
                    else
                    {
                        GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name17), 2);
                    }
                    break;

                case 4:
                    // m_times still holds the count of the previous request here, so the 6-draw
                    // branch uses the box's NeedDiamond price and any other value goes to the
                    // 60-draw mode.
                    if (this.m_times == 6)
                    {
                        if (Singleton<UserData>.me.player.Diamond >= DataManager.getCallRewardData().m_souBoxData.NeedDiamond)
                        {
                            this.SetVisible(false);
                            this.ProcessSendMsg(2, 6);
                        }
                        else
                        {
                            GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name17), 2);
                        }
                    }
                    else
                    {
                        if (Singleton<UserData>.me.player.Diamond >= 3600)
                        {
                            this.SetVisible(false);
                            m_BiaoTIObj2.SetActive(true);
                            this.XiaoXiGo.SetActive(false);
                            // Resets the round title to round 1 and clears the card list before a
                            // 60-draw starts.
                            this.m_ShikongTimesXIanshi.text = this.m_ShikongTimesXIanshi.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name965), 1);

                            this.ProcessSendMsg(2, 60);
                            DataManager.getCallRewardData().isShiKongShiLian = false;
                            DataManager.getCallRewardData().mCardList.Clear();
                        }
                        else
                        {
                            GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name17), 2);
                        }
                    }
                    break;

                case 5:
                    if (Singleton<UserData>.me.player.Diamond >= 80)
                    {
                        this.SetVisible(false);
                        this.ProcessSendMsg(3, 1);
                    }
                    else
                    {
                        GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name17), 2);
                    }
                    break;

                case 6:
                    if (Singleton<UserData>.me.player.Diamond >= 680)
                    {
                        this.SetVisible(false);
                        this.ProcessSendMsg(3, 10);
                    }
                    else
                    {
                        GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name17), 2);
                    }
                    break;
                case 7:
                    if (Singleton<UserData>.me.player.Diamond >= 100)
                    {
                        this.SetVisible(false);
                        this.ProcessSendMsg(4, 1);
                    }
                    else
                    {
                        GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name17), 2);
                    }
                    break;

                case 8:
                    if (Singleton<UserData>.me.player.Diamond >= 880)
                    {
                        this.SetVisible(false);
                        this.ProcessSendMsg(4, 10);
                    }
                    else
                    {
                        GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name17), 2);
                    }
                    break;
            }

        }


        /// <summary>
        /// Stores type and count for the roll and the later UI checks; the request goes out at once
        /// when OpenBagOverflow returns false, and otherwise OnBagOverFlowHandle is left as the
        /// callback passed to it.
        /// </summary>
        private void ProcessSendMsg(int iType, int iTimes)
        {
            this.m_type = iType;
            this.m_times = iTimes;

            if (PanelManage.me.OpenBagOverflow(OnBagOverFlowHandle) == false)
            {
                this.OnBagOverFlowHandle();
            }
        }

        /// <summary>
        /// Sends "card/roll" with the stored type and times, once per pending request.
        /// </summary>
        private void OnBagOverFlowHandle()
        {
            if (m_bIsStartCardRoll == false)
            {
                SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg("card/roll", OnRollCardBack, false, UrlParam.GenParams("type", m_type), UrlParam.GenParams("times", m_times));
                m_bIsStartCardRoll = true;
            }
        }

        /// <summary>
        /// Clears the card list and routes to the next panel by mode: 60-draw and 6-draw of type 2
        /// go to the VIP draw panel, types 3 and 4 go to the enchant panel with a score tip, and
        /// all else goes to the hero call panel.
        /// </summary>
        public void OnButtonQueDing(GameObject go)
        {
            DataManager.getCallRewardData().mCardList.Clear();
            setState(false);
            this.SetVisible(false);
            if (this.m_times == 60 && m_type == 2)
            {
                DataManager.getCallRewardData().isShiKongShiLian = false;
            }

            if (this.m_times == 60 && m_type == 2 //时空试炼弹出框
                || m_times == 6 && m_type == 2    //宝箱弹出框
                )
            {
                this.XiaoXiGo.SetActive(false);
                this.m_ShikongTimesXIanshi.text = string.Empty;
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.UIVipDrawPanel, null, true);
                
            }
            else if(m_type ==3)
            {
                this.XiaoXiGo.SetActive(false);
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.UIEnchantPanel, null, true);
                PanelManage.me.ShowCommonTips(string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name1354),DataManager.getCallRewardData()._enchantScore[0]), ErrorID.Def);
            }
            else if (m_type == 4)
            {
                this.XiaoXiGo.SetActive(false);
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.UIEnchantPanel, null, true);
                // The artifact score list may be empty, in which case the tip shows 0.
                PanelManage.me.ShowCommonTips(string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name1459),
                (DataManager.getCallRewardData()._artifactScore.Count == 0 ? 0 : DataManager.getCallRewardData()._artifactScore[0])), ErrorID.Def);
            }
            else
            {
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.CallHeroPanel, null, true);
            }
        }

        /// <summary>
        /// Frees the guard, lets the shared data read the reply and shows the panel, which rebuilds
        /// the reveal from the new drops.
        /// </summary>
        private void OnRollCardBack(List<MsgData> jsonData)
        {
            m_bIsStartCardRoll = false;
            DataManager.getCallRewardData().OnGetReward(jsonData);
            this.SetVisible(true);
        }

        /// <summary>
        /// Copies the button caption and cost text from the shared data before laying out the
        /// rewards.
        /// </summary>
        private void initReward()
        {
            mBtnLbl.text = DataManager.getCallRewardData().mButtonName;
            mCoinLbl.text = DataManager.getCallRewardData().mShowCoin;
            this.ShowReward();
        }

        /// <summary>
        /// Runs every frame to keep the cost icon and the cost text in line with current item
        /// counts for the selected option.
        /// </summary>
        public override void update()
        {
            base.update();
            // With integers this range holds only mSelectId 2, the single draw that can use item
            // 202.
            if (DataManager.getCallRewardData().mSelectId > 1 && DataManager.getCallRewardData().mSelectId < 3)
            {
                if (Singleton<UiBagData>.me.GetDrugCountById(202) > 0)
                {
                    this.m_Icontype.spriteName = "common36";   //判断条件是否够
                }
                else
                {
                    this.m_Icontype.spriteName = "common20";
                }
            }
            else if (DataManager.getCallRewardData().mSelectId == 3)
            {
                if (Singleton<UiBagData>.me.GetDrugCountById(202) >= 10)
                {
                    this.m_Icontype.spriteName = "common36";   //判断条件是否够
                }
                else
                {
                    this.m_Icontype.spriteName = "common20";
                }
            }
            else if (DataManager.getCallRewardData().mSelectId == 4)
            {
                this.m_Icontype.spriteName = "common20";
            }
            else if (DataManager.getCallRewardData().mSelectId == 5 || DataManager.getCallRewardData().mSelectId == 6 || DataManager.getCallRewardData().mSelectId == 7 || DataManager.getCallRewardData().mSelectId == 8)
            {
                this.m_Icontype.spriteName = "common20";
            }
            else
            {
                this.m_Icontype.spriteName = "common35";
            }


            // Option 3 shows the item-202 count after spending ten, such as 12 held giving "2/10",
            // or the diamond price when fewer than ten are held.
            if (DataManager.getCallRewardData().mSelectId == 3) //十连抽
            {
                DataManager.getCallRewardData().mShowCoin = GetChallengePropCount(202) >= 10 ? GetChallengePropCount(202) - 10 + "/10" : " 2700";
            }
            else if (DataManager.getCallRewardData().mSelectId == 2)//单抽
            {
                // Only option 2 writes the label here; the other options change mShowCoin, which
                // initReward copies to the label on the next show.
                DataManager.getCallRewardData().mShowCoin = GetChallengePropCount(202) > 0 ? GetChallengePropCount(202) + "/1" : " 300";
                mCoinLbl.text = DataManager.getCallRewardData().mShowCoin;
            }
            if (DataManager.getCallRewardData().mSelectId == 1)
            {
                DataManager.getCallRewardData().mShowCoin = GetChallengePropCount(201) - 10 + "/10";
            }
            else if (DataManager.getCallRewardData().mSelectId == 0)
            {
                // Option 0 shows the count after spending one, floored at zero: 3 held gives "2/1"
                // and 0 held gives "0/1".
                DataManager.getCallRewardData().mShowCoin = Math.Max(GetChallengePropCount(201) - 1, 0) + "/1";
            }
        }

        #region 显示
        public int GetChallengePropCount(int id)
        {
            return Singleton<UiBagData>.me.GetDrugCountById(id);
        }


        /// <summary>
        /// Builds _tempDropItem from the drops without items 201 and 202, chooses a start point and
        /// a parent offset by layout, assigns each cell a target and data, then starts the
        /// animation at index 0.
        /// </summary>
        public void ShowReward()
        {
            TargetPos.Clear();
            this.diDropItems.Clear();
            this.diDropCounts.Clear();
            DataManager.getCallRewardData()._tempDropItem.Clear();
            foreach (Item item in DataManager.getCallRewardData().mDropItem)
            {
                DataManager.getCallRewardData()._tempDropItem.Add(item);
            }
            foreach (Item item in DataManager.getCallRewardData().mDropItem)
            {
                if (item.item != null)
                {
                    if (item.item.Id == 201 || item.item.Id == 202)
                    {
                        DataManager.getCallRewardData()._tempDropItem.Remove(item);
                    }
                }
            }

            Vector3 v3;
            // Option 4 uses the backdrop and the six-slot ring; otherwise a single drop and a
            // multi-drop grid have their own start point and offset.
            if (DataManager.getCallRewardData().mSelectId == 4)
            {
                m_vipCallPanel.SetActive(true);
                v3 = new Vector3(0,190,0);
                mItemParent.transform.localPosition=new Vector3(0,-190,0);
            }
            else
            {
                m_vipCallPanel.SetActive(false);
                if (DataManager.getCallRewardData()._tempDropItem.Count == 1)
                {
                    v3 = new Vector3(0, -153, 0);
                    mItemParent.transform.localPosition = new Vector3(30, 0, 0);
                }
                else
                { 
                    v3 = new Vector3(250,-261,0);
                    mItemParent.transform.localPosition = new Vector3(-250, 100, 0);
                }
            }


            for (int i = 0; i < DataManager.getCallRewardData()._tempDropItem.Count; i++)
            {
                // Reuses the pooled cell at this index, or creates one when the pool is shorter
                // than the drop list.
                GameObject go = this.GetPoolObject(i);

                if (go == null)
                {
                    go = PanelTools.AddChild(this.mItemParent, this.mItem);
                    items.Add(go);
                    items[i].transform.localScale = new Vector3(1.4f, 1.4f, 1);
                }

                go.SetActive(false);
                if (DataManager.getCallRewardData().mSelectId == 4)
                {
                    TargetPos.Add(m_vipCallPos[i%6]);
                }
                else
                {
                    // Grid of five per row spaced 150 across and 190 down: cell 7 lands at x =
                    // 2*150-30 = 270, y = 40-1*190 = -150.
                    TargetPos.Add(new Vector3((i % 5) * 150 - 30, 40 - i / 5 * 190));
                }
                // Every cell starts at the shared point v3 and flies to its own target when its
                // turn comes.
                go.transform.localPosition = v3;
                BagItem item = go.GetComponent<BagItem>();
                go.transform.localScale = new Vector3(1.4f, 1.4f, 1);
                // Cells whose Item has no item data keep the data of the previous use and get no
                // press handler.
                if (DataManager.getCallRewardData()._tempDropItem[i].item != null)
                {
                    UIEventListener.Get(go).onPress = onRewardPressHandle;
                    item.InitShow(DataManager.getCallRewardData()._tempDropItem[i], true);
                }
            }
            this.m_indexLoop = 0;
            this.ExecAnimation();
        }



        /// <summary>
        /// Adds move, rotate and scale tweens to the current cell, aims the move tween at its
        /// target and plays the reveal sound; OnAnimationBack runs when the move tween reports
        /// back.
        /// </summary>
        private void ExecAnimation()
        {
            items[this.m_indexLoop].transform.localScale = new Vector3(1.4f, 1.4f, 1);
            items[this.m_indexLoop].GetComponent<BagItem>().WhiteMask.SetActive(true);

            EffectMoveTween moveTween=items[this.m_indexLoop].AddComponent<EffectMoveTween>();
            items[this.m_indexLoop].AddComponent<EffectRotateTween>();
            items[this.m_indexLoop].AddComponent<EffectScaleTween>();
            // Turns the cell on, since ShowReward left every cell inactive until its turn.
            moveTween.gameObject.SetActive(true);

            moveTween.Onback = this.OnAnimationBack;
            if (this.TargetPos == null)
            {
                moveTween.Init(new Vector3(0, 190, 0));
            }
            else
            {
                moveTween.Init(this.TargetPos[this.m_indexLoop]);
            }

            SingletonMonoBehaviour<AudioManager>.me.Play("Audios/ui/U_0027", AudioManager.ChannelName.TiShi, false, false);
        }


        /// <summary>
        /// Called as each cell lands: qualities 4, 7 and 11 move the glow there and add a blue,
        /// purple or orange effect; a card pauses the chain for the card effect, and anything else
        /// moves on to the next cell.
        /// </summary>
        private void OnAnimationBack(GameObject go)
        {
            BagItem item = go.GetComponent<BagItem>();
            if (item.ItemData.item.Quality == 4)
            {
                m_glowGo.SetActive(false);
                this.m_glowGo.SetActive(true);
                m_glowGo.transform.localPosition = TargetPos[m_indexLoop];
                GameObject ga = PanelTools.AddChild(mItemParent, m_effectBlue);
                ga.transform.localPosition = TargetPos[m_indexLoop];

                ga.SetActive(true);
                // 更改特效深度
                ga.GetComponent<UIWidget>().depth = 1;
                m_effectes.Add(ga);
            }
            if (item.ItemData.item.Quality == 7)
            {
                m_glowGo.SetActive(false);
                this.m_glowGo.SetActive(true);
                m_glowGo.transform.localPosition = TargetPos[m_indexLoop];
                GameObject ga = PanelTools.AddChild(mItemParent, m_effectPurple);
                ga.transform.localPosition = TargetPos[m_indexLoop];

                ga.SetActive(true);
                // 更改特效深度
                ga.GetComponent<UIWidget>().depth = 1;
                m_effectes.Add(ga);
            }
            if (item.ItemData.item.Quality == 11)
            {
                m_glowGo.SetActive(false);
                this.m_glowGo.SetActive(true);
                m_glowGo.transform.localPosition = TargetPos[m_indexLoop];
                GameObject ga = PanelTools.AddChild(mItemParent, m_effectOrange);
                ga.transform.localPosition = TargetPos[m_indexLoop];

                ga.SetActive(true);
                // 更改特效深度
                ga.GetComponent<UIWidget>().depth = 1;
                m_effectes.Add(ga);
            }

            if (item.ItemData.IsCard)
            {
                Debuger.Log(item.ItemData.item.Id);
                CardTableData data = Singleton<Table<CardTableData>>.me.GetById(item.ItemData.item.Id);
                // Marks the panel as closed for the card effect so that showing it again does not
                // restart the reveal.
                setState(true);
                this.SetVisible(false);
                getEffectPrefab(data.Talent[0]);
                
                PanelManage.me.GetPanel<UiCallHero>(PanelID.CallHeroPanel).showGetCardEffect(item.ItemData.item.Id);
            }
            else
            {
                this.DelayExec();
            }
            
        }


        /// <summary>
        /// Adds an effect at the current target by card talent: 1 blue, 2 and 3 purple, 4 and 5
        /// orange; it is tracked in m_effectes so it is hidden and destroyed with the others.
        /// </summary>
        public void getEffectPrefab(int talent)
        {
            GameObject effectObj = null;
            switch (talent)
            {
                case 1:
                    effectObj = PanelTools.AddChild(mItemParent, m_effectBlue);
                    break;
                case 2:
                case 3:
                    effectObj = PanelTools.AddChild(mItemParent, m_effectPurple);
                    break;
                case 4:
                case 5:
                    effectObj = PanelTools.AddChild(mItemParent, m_effectOrange);
                    break;
                default:
                    break;
            }
            effectObj.transform.localPosition = TargetPos[m_indexLoop];

            effectObj.SetActive(true);
            // 更改特效深度
            effectObj.GetComponent<UIWidget>().depth = 1;
            m_effectes.Add(effectObj);
        }

        /// <summary>
        /// Advances to the next cell and animates it; after the last one it shows the coin label
        /// and buttons, logs the final row when needed, tells the guide about steps 2 and 3, and
        /// resets shiCount.
        /// </summary>
        public void DelayExec()
        {
            m_indexLoop++;
            if (m_indexLoop < TargetPos.Count)
            {
                this.ExecAnimation();      //如果不是最后一次消失，那么它会递归调用这个方法

                // In the 60-draw mode the reveal goes in rows of six; when the index reaches 6, 12
                // and so on, the row just finished is hidden and its drops are added to the log.
                if (this.m_times == 60 && m_type == 2)    //弹出时空框一 时空是时空，类型是类型
                {
                    // Index 6 gives index 1, so UpdateLogs logs drops 0 to 5, the row that has
                    // just finished.
                    int index = m_indexLoop/6;
                    if (m_indexLoop % 6 == 0)
                    {
                        //如果是6的倍数，那么就会把之前上一行的试炼
                        for (int i = 0; i < 6; i++)
                        {
                            items[shiCount * 6 + i].SetActive(false);
                        }
                        m_BiaoTiObj.SetActive(false);
                        XiaoXiGo.SetActive(true);
                        this.SetEffectsHide();
                        // The round label shows shiCount+2, so after the first row it reads round
                        // 2.
                        this.m_ShikongTimesXIanshi.text = this.m_ShikongTimesXIanshi.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name965),shiCount+2);
                        shiCount++;
                        if (shiCount >= 9)
                        {
                            m_passBtn.SetActive(false);
                        }
                        UpdateLogs(index);
                    }
                }
            }
            else
            {
                mCoinLbl.gameObject.SetActive(true);
                m_okBtn.SetActive(true);
                Debuger.LogWarning("2---------------------------------");
                this.m_okBtn.transform.localPosition = new Vector3(176, -313, 0);
                m_callBtn.SetActive(true);
                m_passBtn.SetActive(false);
                // The last row (drops 54 to 59) is logged here unless the pass button already
                // logged all ten rows.
                if (this.m_times == 60 && m_type == 2 && !DataManager.getCallRewardData().isShiKongShiLian)
                {
                    UpdateLogs(10);
                }

                if (Singleton<GuideManager>.me.m_curStep == 2)
                {
                    Singleton<GuideManager>.me.callCardFinish();
                }
                if (Singleton<GuideManager>.me.m_curStep == 3)
                {
                    Singleton<GuideManager>.me.callCardFinish2();
                }
                this.shiCount = 0;
            }
        }
        /// <summary>
        /// Alternate finish layout: only the confirm button, moved to another position, with the
        /// draw and pass buttons and the coin label hidden.
        /// </summary>
        public void GuideBackExec()
        {
            Debuger.LogWarning("1---------------------------------");
            mCoinLbl.gameObject.SetActive(false);
            m_okBtn.SetActive(true);
            this.m_okBtn.transform.localPosition = new Vector3(-29.64f,-313f, 0);
            m_callBtn.SetActive(false);
            m_passBtn.SetActive(false);
        }
        /// <summary>
        /// Skips ahead in the 60-draw mode: marks the pass, hides every cell except the last five
        /// and jumps the index so that DelayExec goes on from index 54.
        /// </summary>
        private void OnPassHandle(GameObject go)
        {
            DataManager.getCallRewardData().isShiKongShiLian = true;
            this.m_indexLoop = 53;
            for (int i = 0; i < this.items.Count-5; i++)
            {
                this.items[i].SetActive(false);
            }
            this.DelayExec();                //结束调用到下一个new步骤
            // Shows round 10 as the final round.
            this.m_ShikongTimesXIanshi.text = this.m_ShikongTimesXIanshi.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name965), 10);
            // The log is rebuilt from rows 1 to 10 after clearing, so drops counted by the
            // DelayExec call above are not counted twice.
            diDropItems.Clear();
            diDropCounts.Clear();
            for (int i = 1; i < 11; i++)
            {
                UpdateLogs(i);
            }
            XiaoXiGo.SetActive(true);
            m_passBtn.SetActive(false);
        }
        /// <summary>
        /// Adds row count (1-based, six drops each) to the running merge and rewrites the log:
        /// count 3 covers drops 12 to 17, and totals build up across calls until the maps are
        /// cleared.
        /// </summary>
        private void UpdateLogs(int count)
        {
            for (int i = 6 * count - 6; i < 6 * count; i++)
            {
                // Merges by item Id. The first Item of an Id is stored itself, and the summed
                // counts are kept apart in diDropCounts.
                if (diDropItems.ContainsKey(DataManager.getCallRewardData()._tempDropItem[i].item.Id))
                {
                    diDropCounts[DataManager.getCallRewardData()._tempDropItem[i].item.Id] += DataManager.getCallRewardData()._tempDropItem[i].count;
                }
                else
                { 
                    diDropItems[DataManager.getCallRewardData()._tempDropItem[i].item.Id] = DataManager.getCallRewardData()._tempDropItem[i];
                    diDropCounts[DataManager.getCallRewardData()._tempDropItem[i].item.Id] = DataManager.getCallRewardData()._tempDropItem[i].count;
                }
            }
            string log = string.Empty;
            List<Item> dropItem = new List<Item>(diDropItems.Values);
            // The merged list is sorted by CompareDropItem before the log text is built.
            dropItem.Sort(CompareDropItem);
            for (int i = 0; i < dropItem.Count; i++)
            {
                // Each line is the prefix text, a quality color tag, the name closed by NGUI's
                // "[-]" and the merged count.
                log += (i == 0 ? Singleton<StringManager>.me.GetById(StringIndex.Name964) : "\n" + Singleton<StringManager>.me.GetById(StringIndex.Name964)) +
                    GetColorStr(dropItem[i].item.Quality) + "  " +
                    dropItem[i].item.Name + "[-]  *  " +
                    diDropCounts[dropItem[i].item.Id];
            }
            xiaoxiDes.text = log;
            // Resets the scroll view and its drag amount after the text changes.
            scroll.ResetPosition();
            scroll.SetDragAmount(0, 0, false);
        }

        //点击冒出每个的物品信息并且做指引1
        private void onItemClickHandle(int id)
        {
            // Sets up the gain panel for the given id, taking the hero path for ItemType 1 and the
            // item path for any other type, then switches to it.
            UIHeroGain panel = PanelManage.me.GetPanel<UIHeroGain>(PanelID.GainPanel);
            DataManager.getGainData().SetType(PanelFromType.Bag, UiCardData.Tab.PropertyShowArea, PanelID.Null);
            switch (Singleton<Table<ItemData>>.me.GetById(id).ItemType)
            {
                case 1:
                    panel.m_GainTypeNum = 0;
                    panel.m_GainHeroid = id;
                    break;

                case 101:
                    panel.m_GainTypeNum = 1;
                    panel.m_GainItemId = id;
                    break;

                default:
                    panel.m_GainTypeNum = 1;
                    panel.m_GainItemId = id;
                    break;
            }
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GainPanel, null, true);
        }
        /// <summary>
        /// Maps quality 0 to 5 to an NGUI color tag; any other quality gets the final fallback tag.
        /// </summary>
        string GetColorStr(int quality)
        {
            if (quality == 0)
                return "[000fff]";
            else if (quality == 1)
                return "[ffffff]";
            else if (quality == 2)
                return "[20ff00]";
            else if (quality == 3)
                return "[2020ff]";
            else if (quality == 4)
                return "[6000a0]";
            else if (quality == 5)
                return "[ff8000]";

            return "[bbbaaa]";
        }

        /// <summary>
        /// Orders cards before other items, then ItemType 1 before other types; any pair that both
        /// rules leave level returns 1.
        /// </summary>
        int CompareDropItem(Item x, Item y)
        {
            if (x.IsCard && !y.IsCard)
            {
                return -1;
            }
            if (!x.IsCard && y.IsCard)
            {
                return 1;
            }
            if (x.item.ItemType == 1 && y.item.ItemType != 1)
            {
                return -1;
            }
            if (x.item.ItemType != 1 && y.item.ItemType == 1)
            {
                return 1;
            }

            return 1;
        }

        void RefreshDes()
        {
        }

        #endregion

        /// <summary>
        /// Hides the spawned effects without destroying them; they stay in m_effectes until the
        /// next onShow rebuild.
        /// </summary>
        private void SetEffectsHide()
        {
            foreach (GameObject e in m_effectes)
            {
                e.SetActive(false);
            }
        }

        /// <summary>
        /// Press shows a tooltip and release hides it; a single card shows the card tip at its
        /// table level, and everything else shows the item tip.
        /// </summary>
        private void onRewardPressHandle(GameObject go, bool b)
        {
            BagItem bagItem = go.GetComponent<BagItem>();
            if (bagItem.ItemData.IsCard && bagItem.ItemData.count == 1)
            {
                UiHeadTips headTips = PanelManage.me.GetPanel<UiHeadTips>(PanelID.HeadTips);
                if (b)
                {
                    CardTableData cardData = Singleton<Table<CardTableData>>.me.GetById(bagItem.ItemData.item.Id);
                    headTips.Display(cardData, cardData.Level, go, 120);
                }
                else
                {
                    headTips.Hide();
                }
            }
            else
            {
                UiItemTips itemTips = PanelManage.me.GetPanel<UiItemTips>(PanelID.ItemTips);
                if (b)
                {
                    int quality = bagItem.ItemData.item.Quality;
                    // Shows what the player held before this reward: 15 in the bag and a reward of
                    // 5 gives 10, and an item not in the bag gives 0.
                    int haveCount = Singleton<UserData>.me.player.Bag.Item.ContainsKey(bagItem.ItemData.item.Id) ?
                        Singleton<UserData>.me.player.Bag.Item[bagItem.ItemData.item.Id] - bagItem.ItemData.count : 0;
                    itemTips.Display(haveCount, bagItem.ItemData.item, go, 0, 40, false);
                }
                else
                {
                    itemTips.Hide();
                }
            }
        }

        /// <summary>
        /// Returns the pooled cell at index, or null when the pool has fewer cells, so ShowReward
        /// knows to create one.
        /// </summary>
        public GameObject GetPoolObject(int index)
        {
            if (index < this.items.Count)
                return this.items[index];
            return null;
        }

        /// <summary>
        /// Hides the item tips and removes tween components still on the cells, so that
        /// ExecAnimation can add fresh ones on the next reveal.
        /// </summary>
        protected override void onHide()
        {
            base.onHide();
            PanelManage.me.getPanelById(PanelID.ItemTips).SetVisible(false);

            for (int i = 0; i < this.items.Count; i++)
            {
                EffectMoveTween moveTween = this.items[i].GetComponent<EffectMoveTween>();
                if (moveTween != null)
                {
                    moveTween.DestroySelf();
                }

                EffectRotateTween rotateTween = this.items[i].GetComponent<EffectRotateTween>();
                if (rotateTween != null)
                {
                    rotateTween.DestroySelf();
                }

                EffectScaleTween scaleTween = this.items[i].GetComponent<EffectScaleTween>();
                if (scaleTween != null)
                {
                    scaleTween.DestroySelf();
                }
            }
        }
    }

    /// <summary>
    /// Spins its object about the local z axis for 0.3 seconds using iTween's RotateBy, which
    /// counts the amount in full turns, so 3 means three turns; it then restores zero rotation and
    /// removes itself.
    /// </summary>
    class EffectRotateTween : MonoBehaviour
    {
        void Start()
        {
            Hashtable param = new Hashtable();
            param.Add("time", 0.3f);
            param.Add("z", 3);
            param.Add("islocal", true);
            param.Add("oncomplete", new Action<object>(AnimationEnd));
            param.Add("oncompleteparams", "end");
            param.Add("oncompletetarget", this.gameObject);
            iTween.RotateBy(gameObject, param);
        }

        private void AnimationEnd(object o)
        {
            // Resets rotation so that the cell lands upright before the component is destroyed.
            this.gameObject.transform.localRotation = Quaternion.identity;
            this.DestroySelf();
        }

        public void DestroySelf()
        {
            GameObject.Destroy(this);
        }
    }
}
