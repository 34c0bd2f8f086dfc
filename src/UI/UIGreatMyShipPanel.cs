/*
 * Shows the player's ship before it sails and lets them reroll its quality (1 to 5), request a
 * blessing buff and start the voyage. Each of the five quality slots is wrapped in a Boaticon,
 * which dims or restores its sprite and replays its effect. While shown, the panel listens to the
 * ClientBoat mboat for quality, content and buff changes. Rerolls and blessings send a server
 * request and subscribe a handler to the seaway data's MsgBackDo. After a reroll reply, the
 * UpdateQuality coroutine flashes through the slots before handing the server boat to
 * mboat.CheckBoat. Starting leads to the route selection panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DataMgr;
using Net;
using Net.Data;
using Client.Data;
using Client;
using System;
using Item = Client.Data.Item;

namespace UI
{
    /// <summary>
    /// Wraps one quality slot's ship sprite, text sprite and refresh effect. Resert and SetColor
    /// dim and restore the sprite.
    /// </summary>
    public class Boaticon
    {
        public UISprite boat;
        public UISprite wenzi;
        public GameObject Effect;
        /// <summary>
        /// True while the sprite is dimmed. It keeps Resert and SetColor from applying their change
        /// twice, so repeated calls never stack.
        /// </summary>
        bool ishaveRe=false;
        /// <summary>
        /// Only alpha is nonzero, so subtracting it lowers the sprite's alpha by 0.85, from 1 to
        /// 0.15, and adding it restores the alpha.
        /// </summary>
        Color color = new Color(0f, 0f, 0f, 0.85f);
        public Boaticon(UISprite boat, UISprite wenzi,GameObject effect)
        {
            this.boat = boat;
            this.wenzi = wenzi;
            this.Effect = effect;
        }

      public void Resert()
        {
            if (!ishaveRe)
            {
                boat.color = boat.color - color;
                ishaveRe = true;
            }
        }

      public void SetColor()
        {
            if (ishaveRe)
            {
                boat.color = boat.color + color;
                ishaveRe = false;
            }
        }

      /// <summary>
      /// Turning the effect off and on again restarts it, even if it is already active.
      /// </summary>
      public void PlayEffect()
        {
            Effect.SetActive(false);
            Effect.SetActive(true);
        }

      public void ResEffect()
      {
          Effect.SetActive(false);
      }
    }

    public class UIGreatMyShipPanel : PanelBase
    {
        #region 组件操作
        private const PanelID id = PanelID.GreatMyShip;

        public Boaticon[] boatIcon = new Boaticon[5];
        public GameObject refreshBtn;
        public GameObject startBtn;
        public GameObject ruleBtn;
        GameObject JiangLi;
        GameObject jiangliItem;
        GameObject qifuBtn;
        UILabel BuffShow;

        UIGrid jiangliGrid;

        public UILabel timesShowLab;
        public UILabel baoZangLab;

        public UILabel remainTimes;
        public UILabel refQualityTimes;

        UILabel lblStartBtn;

        public GameObject storeIcon;

        /// <summary>
        /// Starts true, so the first quality change marks the slot without a tween or effect.
        /// OnQualityChanged then clears it, and later changes play both.
        /// </summary>
        bool isOnShow = true;

        public Client.Data.ClientBoat mboat = new ClientBoat();

        /// <summary>
        /// 品质指示texture
        /// </summary>
        UISprite PinZhiIcon;

        /// <summary>
        /// 祈福加成特效
        /// </summary>
        GameObject Effect;

        /// <summary>
        /// Position of the highlighted slot in the UpdateQuality animation. It is reset to 0 before
        /// each roll.
        /// </summary>
        int index;
        /// <summary>
        /// Last quality from OnQualityChanged. At 5, OnRefreshBtnClick refuses to reroll.
        /// </summary>
        int mQuality;

        /// <summary>
        /// 免费次数
        /// </summary>
        int freeTime;

        /// <summary>
        /// Set to false for 1.5 s after a reroll by ChnagState, which blocks both refresh and start
        /// clicks.
        /// </summary>
        bool isCanClick = true;

        /// <summary>
        /// Handle of the running UpdateQuality coroutine. It is set to null when the animation
        /// finishes, so non-null means a roll was interrupted.
        /// </summary>
        Coroutine qualityRoutine;


        UITexture m_tex;

        public UIGreatMyShipPanel()
        {
            
        }

        public override PanelID GetPanelID()
        {
            return PanelID.GreatMyShip;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            // prefabs[1] is the reward item template cloned into the reward grid, so the prefab
            // list must hold at least two entries.
            jiangliItem = prefabs[1];
            m_tex = PanelTools.Find<UITexture>(Root, "Bg/Texture");
            Singleton<ResourceManager>.me.SetTexture(m_tex, "UiTexUseCode/Card/Bg1", "Bg1");
            JiangLi=PanelTools.Find(Root, "JiangLi/Grid");
            jiangliGrid = JiangLi.GetComponent<UIGrid>();

            storeIcon=PanelTools.Find(Root, "ShuaXinZuanShi");

            ruleBtn=PanelTools.Find(Root, "GuiZeButton");
            UIEventListener.Get(ruleBtn).onClick = OnRuleBtnClick;

            m_clostBtn = PanelTools.Find(Root, "AnchorTopLeft/ButtonBack");

             refreshBtn=PanelTools.Find(Root, "ShuaXinButton");
            UIEventListener.Get(refreshBtn).onClick =OnRefreshBtnClick;

            startBtn = PanelTools.Find(Root, "StartButton");
            UIEventListener.Get(startBtn).onClick=OnStartBtnClick;
            lblStartBtn = PanelTools.Find<UILabel>(Root, "StartButton/Label");

            qifuBtn=PanelTools.Find(Root, "QiFu/Button");
            UIEventListener.Get(qifuBtn).onClick = OnQiFuBtnClick;

            BuffShow=PanelTools.Find<UILabel>(Root, "QiFu/XiaoGuo");

            Effect = PanelTools.Find(Root, "QiFu/UI_Effect_GongJiJiaCheng");
            Effect.SetActive(false);

            // Slot objects are named 1 to 5, and slot i - 1 shows quality i. All five start
            // dimmed.
            for (int i = 1; i <= 5; i++)
            {
               boatIcon[i - 1] = new Boaticon(PanelTools.Find<UISprite>(Root,i.ToString()+"/boat"), PanelTools.Find<UISprite>(Root,i.ToString()+"/wenzi"), PanelTools.Find(Root,i.ToString()+"/boat/UI_Effect_ShuaXinChuan"));
               boatIcon[i - 1].Resert();
            }

            PinZhiIcon = PanelTools.Find<UISprite>(Root, "DangQianPinZhi/PinZhi");

            remainTimes=PanelTools.Find<UILabel>(Root, "YunSongCiShu");
            refQualityTimes=PanelTools.Find<UILabel>(Root,"ShuaXinCiShu");
           
            // Gives the reservation tip panel a way to continue to route selection when the start
            // is confirmed there.
            PanelManage.me.GetPanel<UiSeawayYuyueTishi>(PanelID.SeawayYuYueTip).gotoGrid = GoToGrid;
            Root.SetActive(false);
        }

        public override string GetResPath()
        {
            return "UiSeawayCarry.prefab";
        }

        protected override void onShow()
        {
            base.onShow();
            UpdateQualityTimes();
            // These three subscriptions are removed in onHide, and the two must stay paired or
            // handlers pile up across showings.
            mboat.OnQualityChanged += OnQualityChanged;
            mboat.OnContentChanged += OnContentChanged;
            mboat.OnBuffChanged+=OnBuffChanged;
            // If onHide stopped a roll animation, it restarts here from the first slot.
            if (qualityRoutine != null)
            {
                index = 0;
                qualityRoutine = Game.Ins.StartCoroutine(UpdateQuality());
            }
            // Shows SailTimes against a fixed 2, as in "1/2".
            remainTimes.text = Singleton<StringManager>.me.GetById(StringIndex.Name516) + Singleton<UserData>.me.player.Seaway.SailTimes.ToString() + "/" + 2;
            lblStartBtn.text = Singleton<StringManager>.me.GetById(StringIndex.Name1100);
        }

        private void OnQiFuBtnClick(GameObject go)
        {
            // Removing then adding keeps a single msgBackDo on MsgBackDo before the buff request
            // is sent.
            DataManager.getSeawayData().MsgBackDo -= msgBackDo;
            DataManager.getSeawayData().MsgBackDo+=msgBackDo;
            DataManager.getSeawayData().SendBoatBuffMsg();
        }

        /// <summary>
        /// Runs on the blessing reply: it passes the server's boat to mboat.CheckBoat and restarts
        /// the blessing effect.
        /// </summary>
        void msgBackDo()
        {
            mboat.CheckBoat(DataManager.getSeawayData().myBoat.boat);
            Effect.SetActive(false);
            Effect.SetActive(true);
        }
        protected override void onHide()
        {
            base.onHide();
            // The running roll animation is stopped here and started again on the next show.
            if (qualityRoutine != null)
            {
                Game.Ins.StopCoroutine(qualityRoutine);
            }
            // Hides the blessing and slot effects so none are still playing on the next showing.
            Effect.SetActive(false);
            ResEffect();
            mboat.OnQualityChanged -= OnQualityChanged;
            mboat.OnContentChanged-=OnContentChanged;
            mboat.OnBuffChanged-=OnBuffChanged;
        }

        //当跑商品质改变时
        void OnQualityChanged(Boat newboat)
        {
            // Feeds the mQuality check in OnRefreshBtnClick. The quality also picks the sprite, so
            // quality 3 becomes "Word/Hai/PinZhi003".
            mQuality = newboat.Quality;
            PinZhiIcon.spriteName = "Word/Hai/PinZhi00" + newboat.Quality;

            for (int i = 0; i < 5; i++)
            {
               // Only the slot whose index + 1 equals the quality is restored. The other four are
               // dimmed.
               if(newboat.Quality==i+1)
               {
                   boatIcon[i].SetColor();

                   if (isOnShow)
                   {
                       isOnShow = !isOnShow;
                   }
                   else
                   {
                       boatIcon[i].boat.GetComponent<UITweener>().PlayForward();
                       //播放特效
                       boatIcon[i].PlayEffect();
                   }
               }
               else
               {
                   boatIcon[i].Resert();
               }
            }
        }

        protected override void OnCloseBtnClick(GameObject go)
        {
            base.OnCloseBtnClick(go);
        }

        public void OnRuleBtnClick(GameObject go)
        {
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GreatBoatRule, null, true);
        }

        public void OnRefreshBtnClick(GameObject go)
        {
            if (!isCanClick)
            {
                return;
            }
            // Quality 5 is the top, so a tip is shown and no reroll request is sent.
            if (mQuality == 5)
            {
                PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name517),ErrorID.Def);
                return;
            }

            ResEffect();
            index = 0;
            // UpdateUI starts the roll animation when the server reply fires MsgBackDo. Removing
            // first keeps it from being subscribed twice.
            DataManager.getSeawayData().MsgBackDo -= UpdateUI;
            DataManager.getSeawayData().MsgBackDo+=UpdateUI;
            DataManager.getSeawayData().SendRollQualityMsg();

            // Starts the 1.5 s click lock at once, while the request is still in flight.
            Game.Ins.StartCoroutine(ChnagState());
        }

        void ResEffect()
        {
            for (int i = 0; i < boatIcon.Length; i++)
            {
                boatIcon[i].ResEffect();
            }
        }

        IEnumerator ChnagState()
        {
            isCanClick = false;
            yield return new WaitForSeconds(1.5f);
            isCanClick = true;
        }

        void UpdateUI()
        {
            qualityRoutine = Game.Ins.StartCoroutine(UpdateQuality());
        }

        /// <summary>
        /// Ten 0.1 s steps. index runs 0 to 4, is reset at step 5, then runs 0 to 4 again, so the
        /// highlight sweeps all five slots twice, with a tick sound each step.
        /// </summary>
        IEnumerator UpdateQuality()
        {
            for (int i = 0; i < 10; i++)
            {
                if (i == 5)
                {
                    index = 0;
                }

                for (int j = 0; j < 5; j++)
                {
                   if(j==index)
                   {
                       boatIcon[j].SetColor();
                   }
                   else
                   {
                       boatIcon[j].Resert();
                   }
                }

                SingletonMonoBehaviour<AudioManager>.me.Play("Audios/ui/U_0036", AudioManager.ChannelName.Sound, false, false);

                yield return new WaitForSeconds(0.1f);

                index += 1;
                // After the tenth step it clears the cached quality, passes the server's boat to
                // CheckBoat, refreshes the cost label and plays the finish sound.
                if (i + 1 == 10)
                {
                    mboat.boat.Quality = 0;
                    mboat.CheckBoat(DataManager.getSeawayData().myBoat.boat);
                    UpdateQualityTimes();

                    SingletonMonoBehaviour<AudioManager>.me.Play("Audios/ui/U_0042", AudioManager.ChannelName.Sound, false, false);
                    qualityRoutine = null;
                    Game.Ins.StopCoroutine(UpdateQuality());
                }
            }
        }

        /// <summary>
        /// 表格读取免费次数，然后对目前的免费次数进行加工
        /// </summary>
        void getFreeTime()
        {
            // Counts the zero-cost entries in the refresh cost table only while freeTime is 0. For
            // NeedMoney {0,0,10,20}, freeTime becomes 2.
            if (freeTime == 0)
            {
                int[] needMoney = Singleton<Table<SystemRefreshCostData>>.me.GetById((int)RefreshCostType.Seaway).NeedMoney;
                for (int i = 0; i < needMoney.Length; i++)
                {
                    if (needMoney[i] == 0)
                    {
                        freeTime += 1;
                    }
                }
            }
        }

        void UpdateQualityTimes()
        {
            getFreeTime();
            SystemRefreshCostData sysInfo = Singleton<Table<SystemRefreshCostData>>.me.GetById((int)RefreshCostType.Seaway);
            // RollBoatTimes is clamped to the last table entry. With {0,0,10,20}: 1 roll costs 0,
            // 2 rolls cost 10, and 5 rolls cost 20.
            int cost = Singleton<UserData>.me.player.Seaway.RollBoatTimes >= sysInfo.NeedMoney.Length ? sysInfo.NeedMoney[sysInfo.NeedMoney.Length - 1] : sysInfo.NeedMoney[Singleton<UserData>.me.player.Seaway.RollBoatTimes];
            // A free reroll shows the remaining free count instead of the diamond cost. With
            // freeTime 2 and RollBoatTimes 1, it shows 1.
            if (cost == 0)
            {
                storeIcon.SetActive(false);
                refQualityTimes.gameObject.SetActive(true);
                refQualityTimes.text = Singleton<StringManager>.me.GetById(StringIndex.Name518) + (freeTime - Singleton<UserData>.me.player.Seaway.RollBoatTimes).ToString() + Singleton<StringManager>.me.GetById(StringIndex.Name297);
            }
            else
            {
                refQualityTimes.gameObject.SetActive(false);
                storeIcon.SetActive(true);
                PanelTools.FindChild<UILabel>(storeIcon, "Label").text = cost.ToString();
            }
        }

        void OnBuffChanged(Boat Newboat)
        {
            // Colours the buff text by value band: (0,1000] green, (1000,2000] blue, (2000,4000]
            // purple, (4000,6000] gold, anything else white. For example, 1500 is blue.
            if(Newboat.Buff.Value<=1000&&Newboat.Buff.Value>0)
            {
                BuffShow.color = SetColor(2);
            }
            else if (Newboat.Buff.Value <= 2000 && Newboat.Buff.Value > 1000)
            {
                BuffShow.color = SetColor(3);
            }
            else if (Newboat.Buff.Value <= 4000 && Newboat.Buff.Value > 2000)
            {
                BuffShow.color = SetColor(4);
            }
            else if (Newboat.Buff.Value <= 6000 && Newboat.Buff.Value > 4000)
            {
                BuffShow.color = SetColor(5);
            }
            else
            {
                BuffShow.color = SetColor(1);
            }

            switch (Newboat.Buff.Type)
            {
                case 1:
                    // Value / 100 gives the percentage, so 1500 shows as 15%. Types 1 to 4 each
                    // pick a label, and any other type shows the no-buff text.
                    BuffShow.text = Singleton<StringManager>.me.GetById(StringIndex.Name751) + (Newboat.Buff.Value / 100).ToString("0") + "%";
                    break;
                case 2:
                    BuffShow.text = Singleton<StringManager>.me.GetById(StringIndex.Name752) + (Newboat.Buff.Value / 100).ToString("0") + "%";
                    break;
                case 3:
                    BuffShow.text = Singleton<StringManager>.me.GetById(StringIndex.Name753) + (Newboat.Buff.Value / 100).ToString("0") + "%";
                    break;
                case 4:
                    BuffShow.text = Singleton<StringManager>.me.GetById(StringIndex.Name754) + (Newboat.Buff.Value / 100).ToString("0") + "%";
                    break;
                default:
                    BuffShow.text =Singleton<StringManager>.me.GetById(StringIndex.Name755);
                    break;
            }
        }

        /// <summary>
        /// Maps quality 2 to 5 onto the same colours as the buff bands, and any other value onto
        /// white.
        /// </summary>
        Color SetColor(int quality)
        {
            Color color;
            switch (quality)
            {
                case 2:
                    color = new Color(36 / 255.0f, 174 / 255.0f, 66 / 255.0f, 1);
                    break;
                case 3:
                    color = new Color(28 / 255.0f, 85 / 255.0f, 221 / 255.0f, 1);
                    break;
                case 4:
                    color = new Color(183 / 255.0f, 37 / 255.0f, 170 / 255.0f, 1);
                    break;
                case 5:
                    color = new Color(234 / 255.0f, 173 / 255.0f, 12 / 255.0f, 1);
                    break;
                default:
                    color = Color.white;
                    break;
            }
            return color;
        }

        void OnContentChanged(Boat newBoat)
        {
            PanelTools.DestroyGameObject(JiangLi);

            // Content is read by position: 0 is item 100005, 1 is 100002, 2 is 100007 and 3 is
            // 100001. Zero amounts and positions beyond 3 add no icon.
            int[] contains = newBoat.Content;

            for (int i = 0; i < contains.Length; i++)
            {
                Item idata=new Item();
                bool isTrue = false;
                if (i == 3 && contains[i] != 0)
                {
                    idata = Utils.CreateClientItem(contains[i], 100001, Singleton<StringManager>.me.GetById(StringIndex.Name578), "ZuanShi01", 10001,true,1);
                    isTrue = true;
                }

                if (i == 1 && contains[i] != 0)
                {
                    idata = Utils.CreateClientItem(contains[i], 100002, Singleton<StringManager>.me.GetById(StringIndex.Name577), "JinBi01", 10000,true,1);
                    isTrue = true;
                }

                if (i == 0 && contains[i] != 0)
                {
                    idata = Utils.CreateClientItem(contains[i], 100005, Singleton<StringManager>.me.GetById(StringIndex.Name580), "100001", 10000, true, 1);
                    isTrue = true;
                }

                if (i == 2 && contains[i] != 0)
                {
                    idata = Utils.CreateClientItem(contains[i], 100007, Singleton<StringManager>.me.GetById(StringIndex.Name583), "HangHaiBi01", 10000, true, 1);
                    isTrue = true;
                }

                // Only a matched, nonzero entry adds an icon. Each icon is scaled to 0.8 and shows
                // its tip on press.
                if (isTrue)
                {
                    GameObject icon = PanelTools.AddChild(JiangLi, jiangliItem);
                    UIEventListener.Get(icon).onPress =onPressTips;
                    icon.transform.localScale = Vector3.one * 0.8f;
                    idata.ShowName = false;
                    icon.GetComponent<BagItem>().InitShow(idata, true);
                }
            }
            // Reposition runs after a 0.01 s delay rather than in this call, which gives the new
            // children time to appear first.
            Game.Ins.StartCoroutine(UpdateGrid());
        }

        private void onPressTips(GameObject go, bool b)
        {
            UiItemTips tips = PanelManage.me.GetPanel<UiItemTips>(PanelID.ItemTips);
            // Pressing shows the item tip with the bag count, or 0 when the item is not in the
            // bag. Releasing hides it.
            if (b)
            {
                Item item = go.GetComponent<BagItem>().ItemData;
                int num = 0;
                if (Singleton<UserData>.me.player.Bag.Item.ContainsKey(item.item.Id))
                    num = Singleton<UserData>.me.player.Bag.Item[item.item.Id];
                tips.Display(num, item.item, go, 0, 40, false);
            }
            else
                tips.Hide();
        }

        IEnumerator UpdateGrid()
        {
            yield return new WaitForSeconds(0.01f);
            jiangliGrid.Reposition();
        }

        /// <summary>
        /// 出海
        /// </summary>
        /// <param name="go"></param>
        public void OnStartBtnClick(GameObject go)
        {
            // Starting is blocked during the roll lock.
            if (!isCanClick)
            {
                return;
            }
            // When IsOpenDouble is true, the panel goes straight to route selection. Otherwise the
            // reservation tip opens, and it can call GoToGrid through the gotoGrid hook set in
            // Initimp.
            if (DataManager.getSeawayData().IsOpenDouble())
            {
                GoToGrid();
            }
            else
            {
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.SeawayYuYueTip, null, true);
            }

        }
        /// <summary>
        /// 进入路线选择界面
        /// </summary>
        void GoToGrid()
        {
            // Clears the back-jump state, records route selection as the current panel, hides this
            // panel and switches.
            Game.Ins.BackJumpInitNull();
            DataManager.getSeawayData().showPanelID = PanelID.GreatLuXian;

            SetVisible(false);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GreatLuXian, null, true);
        }
        #endregion
    }
}
