/*
 * Drives the on-screen display of a round-based battle between two sides, left and right. Each
 * side has HP and MP bars, three portrait slots and five buff icons, and there is a countdown
 * label plus timed overlay animations shown between rounds. A round end comes in through
 * OnEventKOFRoundOverStart, which stores which sides gained or lost and calls SetKO to show a KO,
 * time-over or draw overlay and report a display time. update then chains the overlays by polling
 * timers, ending in a transition that restores the content, shows the next round banner and
 * rotates the portraits. InitBattleKOF must run first, because it fills the role lists that the
 * later steps read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Client;
using BattleClient;
using Client.Data;
using BattleInterface;

namespace UI
{
    public class UIBattleKOFClient : PanelBase
    {
        const PanelID id = PanelID.BattleKOFPanelClient;
        /// <summary>
        /// Parent of the normal battle display; it is hidden while the transition overlay plays and
        /// shown again when the transition ends.
        /// </summary>
        private GameObject pContentObj;
        //倒计时
        private UILabel m_countDown;

        //左边Hp/Mp/Buff图片
        private UISlider leftHpSl;
        private UISlider rightHpSl;
        /// <summary>
        /// The "Di" sliders sit under the HP bars and tween to the new value over one second, while
        /// the front bars jump at once, so a trailing bar shows recent damage.
        /// </summary>
        private UISlider leftHpSlDi;
        private UISlider rightHpSlDi;
        private UISlider leftMpSl;
        private UISlider rightMpSl;
        private GameObject leftMpEffect;    //左MP满
        private GameObject rightMpEffect;   //右MP满
        /// <summary>
        /// Each side has three portrait slots; each slot holds an icon, a quality frame (Kuang) and
        /// a death marker (Cha), all at the same index.
        /// </summary>
        private UISprite[] leftIcons = new UISprite[3];
        private UISprite[] rightIcons = new UISprite[3];
        private UISprite[] leftKuangs = new UISprite[3];
        private UISprite[] rightKuangs = new UISprite[3];
        private GameObject[] leftChas = new GameObject[3];
        private GameObject[] rightChas = new GameObject[3];
        private UISprite[] leftBuffSprites = new UISprite[5];
        private UISprite[] rightBuffSprites = new UISprite[5];
        /// <summary>
        /// Per-side roster filled by InitIconAndKuang; SetIconAndKuang rotates it, so index 0 is
        /// always the role shown in the first slot.
        /// </summary>
        private List<ClientRole> m_listLeftRoledatas = new List<ClientRole>();
        private List<ClientRole> m_listRightRoledatas = new List<ClientRole>();
        /// <summary>
        /// Scratch list reused by RefreshBuff to skip buffs whose icon is already shown.
        /// </summary>
        private List<string> buffIconList = new List<string>();

        private GameObject pChaoShi;
        private GameObject pPingJu;
        private GameObject pRound;
        private UISprite pRoundNum;
        private GameObject pKO;
        private GameObject pGuoChang;
        private GameObject pleftWin;
        private GameObject prightWin;
        /// <summary>
        /// Set by OnEventKOFRoundOverStart for each round end; they pick the overlay in SetKO, the
        /// winner banner in SetWin and which roster rotates in SetIconAndKuang.
        /// </summary>
        private bool isleftAdd;
        private bool isrightAdd;
        private bool isOver;
        private bool m_bIsLeftSub = false;
        private bool m_bIsRightSub = false;

        private GameObject pPauseObj;
        private BattleClient.BattlePlayPause currentPlayPause;
        private GameObject pauseBattle;
        /// <summary>
        /// Lets the round-1 banner appear only once per battle; InitBattleKOF clears it.
        /// </summary>
        private bool hasShowFirst;

        /// <summary>
        /// Public callback that InitBattleKOF resets to null at the start of each battle.
        /// </summary>
        public Action SingleKOFBack;

        #region //KO特效
        /// <summary>
        /// Each TimePoint below is armed with Reset when its overlay is shown, and update hides the
        /// overlay once the timer reports it has elapsed.
        /// </summary>
        private const float fKOTime = 2.001f;
        private TimePoint timeKO = new TimePoint();
        private TimePoint timeChaoShi = new TimePoint();
        private TimePoint timePingJu = new TimePoint();
        private TimePoint timeRound = new TimePoint();
        private TimePoint timeGuoChang = new TimePoint();
        private TimePoint timeWin = new TimePoint();
        private const float fChaoShiTime = 3.0f;
        private const float fPingJuTime = 3.0f;
        private const float fRoundTime = 2.25f;
        private const float fGuoChangTime = 3.0f;
        private const float fWinTime = 2.25f;
        #endregion
        public override string GetResPath()
        {
            return "UiKOFBattle.prefab";
        }

        /// <summary>
        /// Polled every frame, and this is the only place the overlays advance. The chain runs KO,
        /// then the winner banner, then the transition. Time-over and draw skip straight to the
        /// transition. The round banner simply hides when its timer ends.
        /// </summary>
        public override void update()
        {
            base.update();
            //KO
            if (timeKO.Try())
            {
                pKO.SetActive(false);
                // The win and lose flags go to the battle client before the winner banner is
                // shown.
                Singleton<BattleClient.BattleClient>.me.KOBack(isleftAdd, isrightAdd);
                SetWin();
            }
            if (timeChaoShi.Try())
            {
                pChaoShi.SetActive(false);
                SetGuoChangShow();
            }
            if (timePingJu.Try())
            {
                pPingJu.SetActive(false);
                SetGuoChangShow();
            }
            if (timeRound.Try())
            {
                pRound.SetActive(false);
            }
            if (timeWin.Try())
            {
                pleftWin.SetActive(false);
                prightWin.SetActive(false);
                SetGuoChangShow();
            }

            // When the transition ends, the content comes back with a full countdown and the
            // banner for the current round number. ProcessKOFRoundDatas is called before
            // SetIconAndKuang, so the portraits are redrawn from the rosters after the battle
            // client has processed the round.
            if (timeGuoChang.Try())
            {
                pGuoChang.SetActive(false);
                pContentObj.SetActive(true);
                SetStepCount(10);
                SetRoundStart(Singleton<BattleClient.BattleClient>.me.m_iKOFRound);
                Singleton<BattleClient.BattleClient>.me.ProcessKOFRoundDatas();
                SetIconAndKuang();
            }
        }
        public override PanelID GetPanelID()
        {
            return PanelID.BattleKOFPanelClient;
        }

        /// <summary>
        /// Looks up every widget by its path under Root, wires the two buttons and hides the panel.
        /// The paths for the portraits and buffs use the slot number, with portrait folders 1 to 3
        /// and buff names buff0 to buff4.
        /// </summary>
        protected override void Initimp(List<GameObject> prefabs)
        {
            pContentObj = PanelTools.Find(Root, "Content");
            m_countDown = PanelTools.Find<UILabel>(Root, "Content/HuiHeShu/Num");

            leftHpSl = PanelTools.Find<UISlider>(Root, "Content/AnchorTopLeft/GongFang/HpContent");
            rightHpSl = PanelTools.Find<UISlider>(Root, "Content/AnchorTopRight/ShouFang/HpContent");
            leftHpSlDi = PanelTools.Find<UISlider>(Root, "Content/AnchorTopLeft/GongFang/HpContentDi");
            rightHpSlDi = PanelTools.Find<UISlider>(Root, "Content/AnchorTopRight/ShouFang/HpContentDi");
            leftMpSl = PanelTools.Find<UISlider>(Root, "Content/AnchorTopLeft/GongFang/MpContent");
            rightMpSl = PanelTools.Find<UISlider>(Root, "Content/AnchorTopRight/ShouFang/MpContent");
            leftMpEffect = PanelTools.Find(Root, "Content/AnchorTopLeft/GongFang/MpContent/MpEffect");
            rightMpEffect = PanelTools.Find(Root, "Content/AnchorTopRight/ShouFang/MpContent/MpEffect");

            pChaoShi = PanelTools.Find(Root, "Content/UiKOFBattle_ChaoShi_Animator");
            pPingJu = PanelTools.Find(Root, "Content/UiKOFBattle_PingJu_Animator");
            pRound = PanelTools.Find(Root, "Content/UiKOFBattle_Round_Animator");
            pRoundNum = PanelTools.Find<UISprite>(Root, "Content/UiKOFBattle_Round_Animator/Round/Num");
            pKO = PanelTools.Find(Root, "Content/UiKOFBattle_KO_Animator");
            pGuoChang = PanelTools.Find(Root, "UiKOFBattle_GuoChang_Animator");
            pleftWin = PanelTools.Find(Root, "Content/AnchorTopLeft/GongFang/UiKOFBattle_Winner_Animator_Left");
            prightWin = PanelTools.Find(Root, "Content/AnchorTopRight/ShouFang/UiKOFBattle_Winner_Animator_Right");

            pauseBattle = PanelTools.FindChild(Root, "UiBattlePause");
            pPauseObj = PanelTools.FindChild(Root, "ZhanTing");
            UIEventListener.Get(PanelTools.FindChild(Root, "ZhanTing")).onClick = OnButtonPause;
            UIEventListener.Get(PanelTools.FindChild(Root, "TiGuo")).onClick = OnButtonSkip;

            for (int i = 0; i < 3; i++)
            {
                leftIcons[i] = PanelTools.Find<UISprite>(Root, "Content/AnchorTopLeft/GongFang/TouXiang/" + (i + 1) + "/Icon");
                rightIcons[i] = PanelTools.Find<UISprite>(Root, "Content/AnchorTopRight/ShouFang/TouXiang/" + (i + 1) + "/Icon");
                leftKuangs[i] = PanelTools.Find<UISprite>(Root, "Content/AnchorTopLeft/GongFang/TouXiang/" + (i + 1) + "/Kuang");
                rightKuangs[i] = PanelTools.Find<UISprite>(Root, "Content/AnchorTopRight/ShouFang/TouXiang/" + (i + 1) + "/Kuang");
                leftChas[i] = PanelTools.Find(Root, "Content/AnchorTopLeft/GongFang/TouXiang/" + (i + 1) + "/Cha");
                rightChas[i] = PanelTools.Find(Root, "Content/AnchorTopRight/ShouFang/TouXiang/" + (i + 1) + "/Cha");
            }
            for (int i = 0; i < 5; i++)
            {
                leftBuffSprites[i] = PanelTools.Find<UISprite>(Root, "Content/AnchorTopLeft/GongFang/Buff/buff" + i);
                rightBuffSprites[i] = PanelTools.Find<UISprite>(Root, "Content/AnchorTopRight/ShouFang/Buff/buff" + i);
            }
            // All overlay animators run at half speed, so each clip takes twice its authored
            // length.
            pRound.GetComponent<Animator>().speed = 0.5f;
            pKO.GetComponent<Animator>().speed = 0.5f;
            pGuoChang.GetComponent<Animator>().speed = 0.5f;
            pleftWin.GetComponent<Animator>().speed = 0.5f;
            prightWin.GetComponent<Animator>().speed = 0.5f;
            pChaoShi.GetComponent<Animator>().speed = 0.5f;
            pPingJu.GetComponent<Animator>().speed = 0.5f;

            pPauseObj.SetActive(false);
            SetVisible(false);
        }

        /// <summary>
        /// 跳过战斗
        /// </summary>
        /// <param name="go"></param>
        private void OnButtonSkip(GameObject go)
        {
            // Skipping is allowed when any one of these holds: VIP level 4 or above, more than 5
            // turns played, or past the first round. Otherwise a tip is shown and the battle goes
            // on.
            if (Singleton<UserData>.me.player.Vip >= 4 || Singleton<BattleClient.BattleClient>.me.round > 5 || Singleton<BattleClient.BattleClient>.me.m_iKOFRound > 1)
            {
                BattleManageController.Instance.EndBattle(BattleResultType.BattleSkip);
            }
            else
            {
                GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name699), 2);
            }
        }

        /// <summary>
        /// The pause button ends the battle through the same skip result as OnButtonSkip, with no
        /// conditions.
        /// </summary>
        private void OnButtonPause(GameObject go)
        {
            BattleClient.BattleManageController.Instance.EndBattle(BattleClient.BattleResultType.BattleSkip);
        }

        /// <summary>
        /// MP-full effects and the pause overlay start hidden every time the panel is shown.
        /// </summary>
        protected override void onShow()
        {
            base.onShow();

            leftMpEffect.SetActive(false);
            rightMpEffect.SetActive(false);

            pauseBattle.gameObject.SetActive(false);
        }
        /// <summary>
        /// 初始化战斗框
        /// </summary>
        /// <param name="battledata"></param>
        public void InitBattleKOF(BattleData battledata)
        {
            ResetHpAndMp();
            InitIconAndKuang(battledata);
            SetStepCount(10);
            pChaoShi.SetActive(false);
            pPingJu.SetActive(false);
            pRound.SetActive(false);
            pKO.SetActive(false);
            pleftWin.SetActive(false);
            prightWin.SetActive(false);
            ResetBuffsShow();
            pContentObj.SetActive(true);
            pGuoChang.SetActive(false);
            SingleKOFBack = null;
            hasShowFirst = false;
        }

        /// <summary>
        /// Starts the transition, which update ends after fGuoChangTime seconds by restoring the
        /// content and starting the next round.
        /// </summary>
        public void SetGuoChangShow()
        {
            pContentObj.SetActive(false);
            pGuoChang.SetActive(true);
            timeGuoChang.Reset(fGuoChangTime);
        }

        /// <summary>
        /// 设置回合开始显示
        /// </summary>
        /// <param name="index"></param>
        public void SetRoundStart(int index)
        {
            if (index == 1)
            {
                if (!hasShowFirst)
                {
                    hasShowFirst = true;
                }
                else
                {
                    return;
                }
            }

            // 声音添加
            SingletonMonoBehaviour<AudioManager>.me.Play("Audios/ui_kof/k_round" + index, AudioManager.ChannelName.KOF, false, false);

            pRound.SetActive(true);
            // The literal 2.25 is the same value as fRoundTime.
            timeRound.Reset(2.25f);
            pRoundNum.spriteName = "KOF/HuiHe0" + index;
        }
        /// <summary>
        /// Hides the winner, KO, time-over and round overlays, but leaves the draw and transition
        /// overlays as they are.
        /// </summary>
        private void OnFinishHandle()
        {
            prightWin.SetActive(false);
            pleftWin.SetActive(false);
            pKO.SetActive(false);
            pChaoShi.SetActive(false);
            pRound.SetActive(false);
        }

        /// <summary>
        /// 初始化头像和框
        /// </summary>
        public void SetIconAndKuang()
        {
            if (isleftAdd || (!isleftAdd && isOver))
            {
                ClientRole data = m_listLeftRoledatas[0];
                // Remove deletes the first matching entry, which is this same index-0 reference,
                // so the pair works as a rotate.
                m_listLeftRoledatas.Remove(data);
                m_listLeftRoledatas.Add(data);
                for (int i = 0; i < 3; i++)
                {
                    RoleData _data = m_listLeftRoledatas[i].data;
                    leftIcons[i].spriteName = _data.Icon;
                    leftKuangs[i].spriteName = CardUtils.getQualityBoxName(_data.Quality);
                    if (m_listLeftRoledatas[i].hasDeath)
                    {
                        leftChas[i].SetActive(true);
                    }
                    else
                    {
                        leftChas[i].SetActive(false);
                    }
                }
            }
            if (isrightAdd || (!isrightAdd && isOver))
            {
                ClientRole data = m_listRightRoledatas[0];
                m_listRightRoledatas.Remove(data);
                m_listRightRoledatas.Add(data);
                for (int i = 0; i < 3; i++)
                {
                    RoleData _data = m_listRightRoledatas[i].data;
                    rightIcons[i].spriteName = _data.Icon;
                    rightKuangs[i].spriteName = CardUtils.getQualityBoxName(_data.Quality);
                    if (m_listRightRoledatas[i].hasDeath)
                    {
                        rightChas[i].SetActive(true);
                    }
                    else
                    {
                        rightChas[i].SetActive(false);
                    }
                }
            }

        }
        public void ResetHpAndMp()
        {
            leftHpSl.value = 1;
            rightHpSl.value = 1;
            leftMpSl.value = 0;
            rightMpSl.value = 0;

            leftHpSlDi.value = 1;
            rightHpSlDi.value = 1;
        }
        public void SetHpAndMp(ClientRole role)
        {
            // campIndex 0 is the left side and any other value is the right side.
            bool isLeft = role.camp.campIndex == 0;
            if (isLeft)
            {
                // For example, Hp 450 with MaxHp 900 gives 0.5; the front bar jumps to 0.5 and the
                // under bar tweens there.
                float hpvalue = (float)role.data.Hp / role.data.MaxHp;
                leftHpSl.value = hpvalue;
                TweenSliderValue.TweenToTargetValue(leftHpSlDi.gameObject, hpvalue, 1f);
                leftMpSl.value = (float)role.data.Mp / role.data.MaxMp;
                // The MP-full effect shows only when the ratio is exactly 1; at 0.99 it stays off.
                if (leftMpSl.value == 1)
                {
                    leftMpEffect.SetActive(true);
                }
                else
                {
                    leftMpEffect.SetActive(false);
                }
            }
            else
            {
                float hpvalue = (float)role.data.Hp / role.data.MaxHp;
                rightHpSl.value = hpvalue;
                TweenSliderValue.TweenToTargetValue(rightHpSlDi.gameObject, hpvalue, 1f);
                rightMpSl.value = (float)role.data.Mp / role.data.MaxMp;
                if (rightMpSl.value == 1)
                {
                    rightMpEffect.SetActive(true);
                }
                else
                {
                    rightMpEffect.SetActive(false);
                }
            }
        }
        /// <summary>
        /// Roles at slots 0 to 5 of the battle client's array form the left roster and slots 9 to
        /// 14 form the right; null slots are skipped. The three portrait slots then read indices 0
        /// to 2 of each list, so each side needs at least three roles.
        /// </summary>
        private void InitIconAndKuang(BattleData battledata)
        {
            m_listLeftRoledatas.Clear();
            m_listRightRoledatas.Clear();
            for (int i = 0; i < 6; i++)//对于队伍来说[0,5]是一队，[9,14]是一队
            {
                int index = 9 + i;
                ClientRole role = Singleton<BattleClient.BattleClient>.me.roles[index];
                if (role != null)
                {
                    m_listRightRoledatas.Add(role);
                }
                index = i;
                ClientRole role2 = Singleton<BattleClient.BattleClient>.me.roles[index];
                if (role2 != null)
                {
                    m_listLeftRoledatas.Add(role2);
                }
            }
            Debuger.Log("m_listLeftRoledatas(" + m_listLeftRoledatas.Count + "),m_listRightRoledatas(" + m_listRightRoledatas.Count + ")");

            for (int i = 0; i < 3; i++)
            {
                RoleData _data = m_listLeftRoledatas[i].data;
                leftIcons[i].spriteName = _data.Icon;
                leftKuangs[i].spriteName = CardUtils.getQualityBoxName(_data.Quality);
                leftChas[i].SetActive(false);

                RoleData _data2 = m_listRightRoledatas[i].data;
                rightIcons[i].spriteName = _data2.Icon;
                rightKuangs[i].spriteName = CardUtils.getQualityBoxName(_data2.Quality);
                rightChas[i].SetActive(false);

            }

        }
        /// <summary>
        /// For 0 to 9 this pads to two digits, so 7 shows as "07"; 10 is written as is.
        /// </summary>
        public void SetStepCount(int p)
        {
            if (p == 10)
            {
                m_countDown.text = "10";
            }
            else
            {
                m_countDown.text = "0" + p;
            }
        }
        public void ResetBuffsShow()
        {
            for (int i = 0; i < leftBuffSprites.Length; i++)
            {
                leftBuffSprites[i].gameObject.SetActive(false);
                rightBuffSprites[i].gameObject.SetActive(false);
            }
        }
        /// <summary>
        /// A station value below 8 goes to the left buff row and anything else to the right.
        /// </summary>
        public void SetBuff(ClientRole role)
        {
            if ((int)role.statioin < 8) //左边
            {
                RefreshBuff(role, leftBuffSprites);
            }
            else
            {
                RefreshBuff(role, rightBuffSprites);
            }
        }
        /// <summary>
        /// Fills the row in buff order. Null buffs and buffs with no icon are skipped, as is any
        /// icon already placed. Placement stops once the row is full, and the leftover slots are
        /// hidden. For example, icons [a, a, b] show two slots and hide three.
        /// </summary>
        private void RefreshBuff(ClientRole role, UISprite[] sprites)
        {
            if (role == null)
            {
                return;
            }

            int count = 0;
            buffIconList.Clear();
            for (int i = 0; i < role.buffs.Count; i++)
            {
                if (role.buffs[i] == null || role.buffs[i].data.Icon == null) continue;
                if (buffIconList.Contains(role.buffs[i].data.Icon)) continue;

                sprites[count].gameObject.SetActive(true);
                // When a BattleClientDebug instance exists, the slot is still switched on and
                // counted, but its atlas and sprite name are left unchanged.
                if (BattleClientDebug.GetInstance() == null)
                {
                    // The atlas and the sprite name prefix depend on the buff's IconGallery value.
                    if (role.buffs[i].data.IconGallery.Equals("Icon2"))
                    {
                        sprites[count].atlas = Game.Ins.m_atlasALlPrefab.atlasIcon2;
                        sprites[count].spriteName = "Buff2/" + role.buffs[i].data.Icon;
                    }
                    else
                    {
                        sprites[count].atlas = Game.Ins.m_atlasALlPrefab.atlasWord2;
                        sprites[count].spriteName = "Icon2/Buff2/" + role.buffs[i].data.Icon;
                    }
                }
                buffIconList.Add(role.buffs[i].data.Icon);

                count++;
                if (count >= sprites.Length)
                {
                    break;
                }
            }

            if (count != sprites.Length)
            {
                for (int i = count; i < sprites.Length; i++)
                {
                    sprites[i].gameObject.SetActive(false);
                }
            }
        }
        /// <summary>
        /// Picks the round-end overlay and returns how long the UI needs for it. A draw-like
        /// outcome shows time-over when the turn count has reached 10 and a draw otherwise,
        /// returning 3 + 5.5 = 8.5. Any other outcome shows KO, returning 2.001 + 2.25 + 5.5 =
        /// 9.751.
        /// </summary>
        public float SetKO()
        {
            float dTime = 0;
            // A draw-like outcome is any of these: both sides gained, isOver is set, or both sides
            // lost.
            if ((isleftAdd && isrightAdd) || isOver || (m_bIsLeftSub && m_bIsRightSub))
            {
                if (10 - Singleton<BattleClient.BattleClient>.me.round <= 0)
                {
                    // 声音添加
                    SingletonMonoBehaviour<AudioManager>.me.Play("Audios/ui_kof/k_timeover", AudioManager.ChannelName.KOF, false, false);

                    pChaoShi.SetActive(true);
                    timeChaoShi.Reset(fChaoShiTime);
                    dTime += fChaoShiTime;
                }
                else
                {
                    pPingJu.SetActive(true);
                    timePingJu.Reset(fPingJuTime);
                    dTime += fPingJuTime;
                }
            }
            else
            {
                // 声音添加 //
                SingletonMonoBehaviour<AudioManager>.me.Play("Audios/ui_kof/k_ko", AudioManager.ChannelName.KOF, false, false);

                pKO.SetActive(true);
                timeKO.Reset(fKOTime);
                // The extra 2.25 equals fWinTime, the winner banner that update shows after KO
                // ends.
                dTime += fKOTime + 2.25f;
            }
            dTime += 5.5f;
            return dTime;
        }

        /// <summary>
        /// The banner choice is inverted: when the left side gained, the right winner animation is
        /// shown, and otherwise the left one.
        /// </summary>
        public void SetWin()
        {
            // 声音添加
            SingletonMonoBehaviour<AudioManager>.me.Play("Audios/ui_kof/k_winner", AudioManager.ChannelName.KOF, false, false);

            if (isleftAdd)
            {
                prightWin.SetActive(true);
            }
            else
            {
                pleftWin.SetActive(true);
            }
            timeWin.Reset(fWinTime);
        }
        public void onEvent(BattleEvent evt)
        {
        }

        /// <summary>
        /// Entry point for a round end. It stores all four flags before SetKO reads them and
        /// returns the display time to the caller through fUIShowTime.
        /// </summary>
        public void OnEventKOFRoundOverStart(bool bIsLeftAdd, bool bIsRightAdd, bool bIsLeftSub, bool bIsRightSub, ref float fUIShowTime)
        {
            isleftAdd = bIsLeftAdd;
            isrightAdd = bIsRightAdd;
            m_bIsLeftSub = bIsLeftSub;
            m_bIsRightSub = bIsRightSub;
            fUIShowTime = SetKO();
            Debuger.LogWarning("OnEventKOFRoundOverStart:bIsLeftAdd(" + bIsLeftAdd + "),bIsRightAdd(" + bIsRightAdd + "),m_bIsLeftSub(" + m_bIsLeftSub + ")m_bIsRightSub(" + m_bIsRightSub + "),fUIShowTime(" + fUIShowTime + ")");
        }
    }
}
