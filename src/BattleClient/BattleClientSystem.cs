/*
 * A Unity component that hosts the battle client in the scene. Awake stores the static instance,
 * sets the debug display defaults and starts the floating-effect controller. Update then ticks
 * BattleClient and that controller every frame, but only once BattleClient reports hasInit.
 * InitBattleConfigAndUI sets time scale, speed and play state, and for non-KOF battles also loads
 * that state into the battle panel. onEvent sends the end-of-battle events to OnEventBattleExit,
 * which destroys the panel made by CreateUIDynamicPanel and restores Unity's global time scale.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using BattleInterface;
using UI;
using Client.Data;
using System;

namespace BattleClient
{
    public class BattleClientSystem : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake, so GetInstance returns null until this component has awoken; if a second
        /// copy wakes later, it replaces the first.
        /// </summary>
        static BattleClientSystem instance;
        /// <summary>
        /// Filled by CreateUIDynamicPanel and destroyed in OnEventBattleExit; it stays null if the
        /// prefab failed to load.
        /// </summary>
        public Transform battleDynamicPanelRoot;

        /// <summary>
        /// Awake overwrites DebugUi, FontColor and FontSize, so inspector values for those three
        /// fields do not survive into play mode.
        /// </summary>
        [SerializeField]
        public DebugInfo debugInfo = new DebugInfo();
        /// <summary>
        /// Owned by this component: started in Awake, ticked in Update, cleared in OnDestroy, and
        /// shared through GetUIFloatEffectCtrl.
        /// </summary>
        UIFloatEffectCtrl m_FloatEffectCtrl = new UIFloatEffectCtrl();
        public static BattleClientSystem GetInstance { get { return instance; } }

        void Awake()
        {
            Debug.Log("BelvaVexSystem.Awake:");
            instance = this;
            debugInfo.DebugUi = false;
            debugInfo.FontColor = new Color(0.5f, 1f, 0);
            debugInfo.FontSize = 20;

            m_FloatEffectCtrl.Init();
        }

        void Update()
        {
            // Until BattleClient finishes initialising, neither the battle nor the floating
            // effects advance.
            if (Singleton<BattleClient>.me.hasInit) {
                Singleton<BattleClient>.me.Ticker();
                m_FloatEffectCtrl.Ticker();
            }
        }

        public void onEvent(BattleEvent evt)
        {
            // Succeed and Failed exit without resetting HP bars, while BattleOver resets them
            // first. BanchOver resets bars only, so the battle carries on into the next wave;
            // animal and unknown events are ignored.
            switch (evt.eventType) {
                case BattleEventType.BattleSucceed:
                case BattleEventType.BattleFailed:
                    OnEventBattleExit();
                    break;
                case BattleEventType.BattleOver:
                    UIHpBar.ResetAll();
                    OnEventBattleExit();
                    break;
                case BattleEventType.BanchOver:
                    UIHpBar.ResetAll();
                    break;
                case BattleEventType.AnimalToBattle:
                case BattleEventType.AnimalOffBattle:
                    break;
                default:
                    break;
            }
        }

        //战场系统创建UI界面（战斗）
        public void CreateUIDynamicPanel()
        {
            // The "as" cast yields null when the resource is missing or is not a GameObject; then
            // nothing is created and the root field keeps its previous value.
            GameObject currentPrefab = Resources.Load("UIPrefab/UIBattleDynamicPanel") as GameObject;
            if (currentPrefab != null)
            {
                this.battleDynamicPanelRoot = GameObject.Instantiate(currentPrefab).transform;
                // Assigning parent keeps the world transform, so local position and scale are
                // reset right after to put the panel at the UI root's origin at unit scale.
                this.battleDynamicPanelRoot.parent = UIUtility.GetInstance().rootPanel.transform;
                this.battleDynamicPanelRoot.localPosition = Vector3.zero;
                this.battleDynamicPanelRoot.localScale = Vector3.one;
            }
        }

        //战场客户端初始化配置和ui
        public void InitBattleConfigAndUI(bool isFirstWave = false)
        {
            BattleClient battleClient = Singleton<BattleClient>.me;

            //KOF
            if (Singleton<BattleClient>.me.battleType == BattleType.BattleType_KOF)
            {
                // KOF always runs at accelerate value 1 and ignores the saved speed; this branch
                // never touches the battle panel.
                int accelerateIndex = 1;
                BattleAccelerate currentBattleAccelerate = (BattleAccelerate)accelerateIndex;

                battleClient.SetTimeScale(1.0f);
                battleClient.SetAccelerate(currentBattleAccelerate);
                battleClient.SetPlayPause(BattlePlayPause.Play);
            }
            else
            {
                // Starts at 0 and reads the saved speed only when no BattleClientDebug instance
                // exists, so a debug session always runs at accelerate 0.
                BattleAccelerate currentBattleAccelerate = 0;
                if (BattleClientDebug.GetInstance() == null)
                {

                    currentBattleAccelerate = (BattleAccelerate)(Singleton<PlayerPrefabManager>.me.GetFromLocalInt(PlayerPreName.BattleSpeed, 0));
                }

                battleClient.SetTimeScale(1.0f);
                battleClient.SetAccelerate(currentBattleAccelerate);
                if (BattleClientDebug.GetInstance() == null)
                {
                    // Written back under the same condition as the read, so a debug session leaves
                    // the saved speed untouched.
                    Singleton<PlayerPrefabManager>.me.SetToLocalInt(PlayerPreName.BattleSpeed, (int)currentBattleAccelerate);
                }
                battleClient.SetPlayPause(BattlePlayPause.Play);

                // Used below without a null check, so the battle panel must already be registered
                // under BattlePanelClient.
                UIBelvaVexClient uiBelvaVexClient = PanelManage.me.GetPanel<UIBelvaVexClient>(PanelID.BattlePanelClient);

                ///初始化界面参数：
                if (isFirstWave)
                {
                    // Per-battle setup and the two start prompts happen only on the first wave;
                    // later waves refresh just the state below.
                    uiBelvaVexClient.InitBattleDataWhenBattleStart();
                    bool isGodAni = battleClient.CheckGodAnimalInBattle(0);
                    // Fake or debug battles never show the no-animal prompt. Otherwise it shows
                    // when the player's Instances table lacks key 10210.
                    if (Singleton<BattleClient>.me.IsFakeBattle() || BattleClientDebug.GetInstance() != null)
                    {
                        uiBelvaVexClient.ReadyToShowNoAnimal(false);
                    }
                    else
                    {
                        uiBelvaVexClient.ReadyToShowNoAnimal(!Singleton<UserData>.me.player.Instance.Instances.ContainsKey(10210));

                    }
                    uiBelvaVexClient.ReadyToCollecting(isGodAni);
                }

                // The boss HP bar is re-evaluated on every call, so a wave that brings in a boss
                // gets the bar even after the first wave.
                bool dataForHasBossBar = battleClient.HasBossInBattle();
                uiBelvaVexClient.ShowBossHpBar(dataForHasBossBar);

                // Runs after SetAccelerate and SetPlayPause above, so the buttons show the values
                // that were just applied.
                uiBelvaVexClient.InitBattleAccelerateAndAuto((int)battleClient.currentAccelerate, battleClient.IsAutoBattle);
                uiBelvaVexClient.InitBattlePlayPause((int)battleClient.playpause);

                // Shown one higher than stored: round 0 displays as 1.
                uiBelvaVexClient.SetBattleRound(battleClient.round + 1);
                // Unlike round, banch is shown unshifted: banch 2 of totalWaveCount 3 gives "2/3".
                uiBelvaVexClient.SetBattleWave(battleClient.banch + "/" + Singleton<BattleClient>.me.totalWaveCount);

                // The five listed battle types hide the box and coin counters; every other type
                // shows them.
                switch (battleClient.battleType)
                {
                    case BattleType.BattleType_WorldBoss:
                    case BattleType.BattleType_ArenaOnLine:
                    case BattleType.BattleType_Jiewel_Capture:
                    case BattleType.BattleType_Exped:
                    case BattleType.BattleType_Arena:
                        uiBelvaVexClient.ShowBoxAndCoin(false);
                        break;
                    default:
                        uiBelvaVexClient.ShowBoxAndCoin(true);
                        break;
                }
            }
        }

        public void OnEventBattleExit()
        {
            // The field is not cleared after destruction. Unity's overloaded null check then
            // treats the destroyed object as null, so a later exit skips this block.
            if (battleDynamicPanelRoot != null && this.battleDynamicPanelRoot.gameObject != null)
            {
                NGUITools.SetActive(this.battleDynamicPanelRoot.gameObject, false);
                NGUITools.Destroy(this.battleDynamicPanelRoot.gameObject);
            }

            // Reset even when no panel existed, so leaving a battle always returns the game to
            // normal speed.
            Time.timeScale = 1.0f;
            Debuger.Log("----------BelvaVexSystem Quit battle----------");
        }

        void OnGUI()
        {
        }

        void DrawAllRolsInfo()
        {
            // Draws a role only when debug UI is on, the role is in battle, and either ShowAll is
            // set or its roleIndex equals ShowRoleIndex.
            if (debugInfo.DebugUi && Singleton<BattleClient>.me.hasInit)
            {
                foreach (ClientRole r in Singleton<BattleClient>.me.roles)
                {
                    if (r != null && r.isInBattle)
                    {
                        if (debugInfo.ShowAll || debugInfo.ShowRoleIndex == r.roleIndex)
                        {
                            DrawRoleInfo(r);
                        }
                    }
                }
            }
        }

        void DrawRoleInfo(ClientRole r)
        {
            GUIStyle guiStyle = new GUIStyle();
            guiStyle.normal.textColor = debugInfo.FontColor;
            guiStyle.fontSize = debugInfo.FontSize;

            // Screen space has y growing upward from the bottom, but GUI rects grow downward from
            // the top, hence the flip. Example: height 1080, pos.y 800, OffsetY 0 gives y 280.
            Vector3 pos = Camera.main.WorldToScreenPoint(r.model.transform.position);
            float x = pos.x + debugInfo.OffsetX;
            float y = Screen.height - pos.y + debugInfo.OffsetY;

            // The name uses the default GUI style, not debugInfo's colour and size.
            GUI.Label(new Rect(x, y, 100, 100), r.data.Name);
            y += 20;
            // Dead roles show only their name and "Death"; stats and buffs are skipped.
            if (!r.isAlive)
            {
                GUI.Label(new Rect(x, y, 100, 100), "Death", guiStyle);
                return;
            }

            // Each enabled stat is appended in a fixed order into one label row; rows are spaced
            // 20 pixels apart.
            string content = string.Empty;
            if (debugInfo.Hp)
            {
                content += "  Hp:" + r.data.Hp.ToString();
            }
            if (debugInfo.Mp)
            {
                content += "  Mp:" + r.data.Mp.ToString();
            }
            if (debugInfo.Ap)
            {
                content += "  Ap:" + r.data.Ap.ToString();
            }
            if (debugInfo.Sp)
            {
                content += "  Sp:" + r.data.Sp.ToString();
            }
            if (debugInfo.Dpp)
            {
                content += "  Dpp:" + r.data.Dpp.ToString();
            }
            if (debugInfo.Dmp)
            {
                content += "  Dmp:" + r.data.Dmp.ToString();
            }
            if (debugInfo.Tp)
            {
                content += "  Tp:" + r.data.Tp.ToString();
            }
            if (debugInfo.Dtp)
            {
                content += "  Dtp:" + r.data.Dtp.ToString();
            }
            if (debugInfo.Dcp)
            {
                content += " Dcp:" + r.data.Dcp.ToString();
            }
            if (debugInfo.Cp)
            {
                content += " Cp:" + r.data.Cp.ToString();
            }
            if (debugInfo.MaxHp)
            {
                content += "MaxHp:" + r.data.MaxHp.ToString();
            }
            if (debugInfo.MaxMp)
            {
                content += "MaxMp:" + r.data.MaxMp.ToString();
            }
            GUI.Label(new Rect(x, y, 300, 50), content, guiStyle);
            y += 20;

            if (debugInfo.Buffs)
            {
                // Each non-null buff adds its name plus optional Id, Icon and Type suffixes joined
                // by "_", for example "buffs:Name_5_icon_2  ".
                string buffstr = "buffs:";
                foreach (ClientBuff buff in r.buffs)
                {
                    if (buff != null)
                    {
                        string s = buff.data.Name;
                        if (debugInfo.BuffID)
                        {
                            s += "_" + buff.data.Id;
                        }
                        if (debugInfo.BuffIcon)
                        {
                            s += "_" + buff.data.Icon;
                        }
                        if (debugInfo.BuffStatusType)
                        {
                            s += "_" + buff.data.Type;
                        }
                        buffstr += s + "  ";
                    }
                }
                GUI.Label(new Rect(x, y, 250, 500), buffstr, guiStyle);
                y += 20;
            }
        }
        /* 测试计算位置关系的调用 */
        void TestShowScreenPer()
        {
            BattleClientScene scene = BattleClientScene.GetInstance();
            Vector3 ModelPos = scene.GetPlayerStartCenterPos();

            Vector3 PlayerStartPosToScreenPos = scene.GetBattleCamera().WorldToScreenPoint(ModelPos);
            Vector3 PlayerStartPosToView = scene.GetBattleCamera().WorldToViewportPoint(ModelPos);

            Vector3 ModelPosTop = scene.GetPlayerStartCenterPos();
            ModelPosTop.y += 1.7f;
            Vector3 PlayerStartPosTopToScreenPos = scene.GetBattleCamera().WorldToScreenPoint(ModelPosTop);
            Vector3 PlayerStartPosTopToView = scene.GetBattleCamera().WorldToViewportPoint(ModelPosTop);

            float fScreenLength = Vector3.Distance(PlayerStartPosToScreenPos, PlayerStartPosTopToScreenPos);
            float fViewLength = Vector3.Distance(PlayerStartPosToView, PlayerStartPosTopToView);

            string strInfo = "vecView(" + PlayerStartPosToView.ToString()
                + "),vecScreen(" + PlayerStartPosToScreenPos.ToString() +
                "),fScreenLength(" + fScreenLength + "),fViewLength(" + fViewLength + ")";
            GUI.Label(new Rect(100, 300, 300, 50), strInfo);


            string strInfoTop = "vecViewTop(" + PlayerStartPosTopToView.ToString() +
                "),vecScreenTop(" + PlayerStartPosTopToScreenPos.ToString() + ")";
            // WorldToScreenPoint puts camera depth in z, so fScreenLength mixes pixels with depth;
            // zeroing z leaves a pure on-screen pixel length.
            PlayerStartPosToScreenPos.z = 0.0f;
            PlayerStartPosTopToScreenPos.z = 0.0f;
            float fScreenBaseLength = Vector3.Distance(PlayerStartPosToScreenPos, PlayerStartPosTopToScreenPos);
            strInfoTop += ",fScreenBaseLength(" + fScreenBaseLength + ")";
            GUI.Label(new Rect(100, 400, 300, 50), strInfoTop);
            // Five-pixel markers at the two projected points, with y flipped into GUI coordinates.
            if (GUI.Button(new Rect(PlayerStartPosToScreenPos.x, Screen.height - PlayerStartPosToScreenPos.y, 5.0f, 5.0f), ""))
            {

            }
            if (GUI.Button(new Rect(PlayerStartPosTopToScreenPos.x, Screen.height - PlayerStartPosTopToScreenPos.y, 5.0f, 5.0f), ""))
            {

            }
        }

        void OnDestroy()
        {
            // Clears every effect the controller still holds when this component goes away.
            m_FloatEffectCtrl.RemoveAll();
        }

        public UIFloatEffectCtrl GetUIFloatEffectCtrl()
        {
            return m_FloatEffectCtrl;
        }
    }
}
