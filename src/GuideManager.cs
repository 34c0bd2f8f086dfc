/*
 * Runs the tutorial: a forced sequence of numbered steps tracked by the stepCount pointer, battle
 * hints that pause play, and one-off prompts guarded by numbered flags in Utils. Most prompts
 * fetch a panel, turn its target into a world position with uiPositionTranslate, and hand
 * position, object and tap callback to the shared UIGuidePanel; the callback hides the panel and
 * forwards the tap. StartGuide advances stepCount before running a step, and ReGuideMain and
 * ReGuideInstance pull it back to a section start after a break-off. SendToSeverSave posts the
 * pointer and guide values, so a change must come before it to be saved; DataeyeStep keeps
 * analytics steps in PlayerPrefs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DataMgr;
using UI;
using Net;
using Client.Data;
using BattleClient;
using BattleInterface;

/// <summary>
/// Drives the forced tutorial through the stepCount pointer and also runs one-off hints guarded by
/// Utils guide flags. Progress is saved to the server with SendToSeverSave.
/// </summary>
public class GuideManager : Singleton<GuideManager> {

    /// <summary>
    /// Shared highlight panel used by every prompt. Most entry points fetch it when it is still
    /// null. Methods that use it without that check, such as NickChangeFinish, callCardFinish,
    /// StartEquipGuide and ActivityTextTips, depend on an earlier call having fetched it.
    /// </summary>
    private UIGuidePanel guidePanel = null;
    /// <summary>
    /// Instance ids tested against GameData.Ins.currentInsanceId and against the keys of the
    /// player's Instances dictionary. The step checks treat a key that is present as an instance
    /// already cleared.
    /// </summary>
    private int instanceId2 = 10102;
    private int instanceId3 = 10103;
    private int instanceId4 = 10104;
    public int instanceId5 = 10105;
    private int instanceId6 = 10106;
	private int instanceId7 = 10107;
    private int instanceId8 = 10108;
	/// <summary>
	/// Used only by FirstChapterInto, which shows its chapter tip while this instance is not yet in
	/// Instances.
	/// </summary>
	private int instanceId2_1 = 10201;

    public int instanceId2_2 = 10202;
    
    private int instanceId2_8 = 10208;
    /// <summary>
    /// Read by the InstanceBack6 step, which checks only that this key is present in Instances.
    /// </summary>
    private int instanceId2_10 = 10210;
    /// <summary>
    /// Read by the InstanceElite step, which needs this instance to be both present in Instances
    /// and current.
    /// </summary>
    private int instanceId3_10 = 10310;

    /// <summary>
    /// True while StartBattleGuide's dialogs are running.
    /// </summary>
    private bool hasGuideShown = false;

    /// <summary>
    /// State handed from StartBattleGuide to its dialog callbacks. Each accepted call overwrites
    /// all three, and a call refused because hasGuideShown is set leaves them unchanged.
    /// </summary>
    private System.Action mBattleCb;
    private string[] mTips;
    private UnityEngine.GameObject mGo;

    /// <summary>
    /// Set to true whenever StartGuide accepts a step.
    /// </summary>
    public bool m_isGuideStating = false;
    /// <summary>
    /// The current tutorial step. It is sent to the server on every save.
    /// </summary>
    public ulong stepCount = 1000;
    /// <summary>
    /// Holds the pointer value of the step StartGuide accepted last, taken before the increment.
    /// For example, after step 20 is accepted it holds 20 while stepCount holds 21.
    /// </summary>
    public ulong m_curStep = 0;

    /// <summary>
    /// Optional guides keyed by GuideNotForced. Init fills it and GetGuideNotForced reads it, and
    /// ReGuideMain walks seven of the keys in a fixed order.
    /// </summary>
    private Dictionary<GuideNotForced , GuideBase> m_mapGuideNotForcedMgr = new Dictionary<GuideNotForced , GuideBase>();

    /// <summary>
    /// Registers the optional guides by key. Dictionary.Add throws on a duplicate key, so this must
    /// run only once.
    /// </summary>
    public void Init() {
        Debuger.Log("GuideManager.Init:");
        // Each guide object is built with the same key it is stored under. ReGuideMain tries seven
        // of these keys. AidHeroOne and AidHeroTwo are registered but are not among the ones it
        // tries.
        m_mapGuideNotForcedMgr.Add(GuideNotForced.Guide16, new GuideCallFirstDiamondNoSpend(GuideNotForced.Guide16));
        m_mapGuideNotForcedMgr.Add(GuideNotForced.Guide17, new GuideMainTask(GuideNotForced.Guide17));
        m_mapGuideNotForcedMgr.Add(GuideNotForced.GuideUpSkill, new GuideUpSkill(GuideNotForced.GuideUpSkill));
        m_mapGuideNotForcedMgr.Add(GuideNotForced.GuidePeiYang, new GuidePeiYang(GuideNotForced.GuidePeiYang));
        m_mapGuideNotForcedMgr.Add(GuideNotForced.GuideEnchant, new GuideCardEnchant(GuideNotForced.GuideEnchant));
        m_mapGuideNotForcedMgr.Add(GuideNotForced.GodUpSkill, new GuideUpGodSkill(GuideNotForced.GodUpSkill));
        m_mapGuideNotForcedMgr.Add(GuideNotForced.GodUpStar, new GuideGodUpStar(GuideNotForced.GodUpStar));
        m_mapGuideNotForcedMgr.Add(GuideNotForced.AidHeroOne, new GuideAidCardOne(GuideNotForced.AidHeroOne));
        m_mapGuideNotForcedMgr.Add(GuideNotForced.AidHeroTwo, new GuideAidCardTwo(GuideNotForced.AidHeroTwo));
    }

    public void HidePanel() {
    }

    //战斗教学
    public bool StartBattleGuide(GuideType2 type, GameObject go, Action cb = null, params string[] tips) {
        Debuger.LogWarning("StartBattleGuide:type(" + type + ")");

        // Fetched on first use and kept for later calls.
        if (guidePanel == null) {
            guidePanel = PanelManage.me.GetPanel<UIGuidePanel>(PanelID.GuidePanel);
        }

        // hasGuideShown is set below and cleared in onBattleDialog2 and onBattleDialog3, so a
        // second call during a running guide returns false. The fields are assigned only after
        // this check.
        if (hasGuideShown) {  
            return false;
        }

        // Stored for the dialog callbacks, which run later when the player taps.
        mTips = tips;
        mGo = go;
        mBattleCb = cb;

        // The battle is only paused here. Resuming play is left to the callback passed in as cb.
        Singleton<BattleClient.BattleClient>.me.SetPlayPause(BattlePlayPause.Pause);

        guidePanel.SetVisible(false);
        hasGuideShown = true;

        guidePanel.SetVisible(true);
        // Stops every coroutine running on the Game instance before the dialog starts, so anything
        // that instance was running as a coroutine is cut off at this point.
        Game.Ins.StopAllCoroutines();

        // Routes by tip count. With no tips, the highlight on go appears at once. With one or more
        // tips, the first tip is shown as a dialog and onBattleDialog1 runs on tap; both non-empty
        // branches make the same call, and onBattleDialog1 tells them apart. For tips {"a","b"}:
        // "a" shows, a tap shows "b", a tap highlights go, and a tap on go hides the panel and
        // runs cb. Tips after index 1 are not shown.
        if (tips == null || tips.Length == 0) {
            onBattleDialog2();
        }
        else if (tips.Length == 1) {
            guidePanel.updatePosAlphaGuid(Vector3.zero, null, onBattleDialog1, false, false, tips[0]);
        }
        else {
            guidePanel.updatePosAlphaGuid(Vector3.zero, null, onBattleDialog1, false, false, tips[0]);
        }

        return true;
    }

    /// <summary>
    /// Reached only through a tap on the first tip, so mTips is non-empty here. A single tip goes
    /// straight to the highlight; otherwise the second tip is shown first.
    /// </summary>
    private void onBattleDialog1() {
        if (mTips.Length == 1) {
            onBattleDialog2();
        }
        else {
            guidePanel.updatePosAlphaGuid(Vector3.zero, null, onBattleDialog2, false, false, mTips[1]);
        }
    }

    /// <summary>
    /// Clears hasGuideShown as soon as the highlight appears, before it is tapped. From this point
    /// a new StartBattleGuide call is accepted again and replaces mTips, mGo and mBattleCb.
    /// </summary>
    private void onBattleDialog2() {
        hasGuideShown = false;
        // uiPositionTranslate1 reads go.transform directly, so mGo must be non-null by this point.
        guidePanel.updatePosAlpha(uiPositionTranslate1(mGo), mGo, onBattleDialog3, string.Empty);
    }

    /// <summary>
    /// Last handler in the chain. It hides the panel, then runs the callback stored by
    /// StartBattleGuide, if there is one.
    /// </summary>
    private void onBattleDialog3() {
        guidePanel.SetVisible(false);
        hasGuideShown = false;

        if (mBattleCb != null) {
            mBattleCb();
        }
    }

    /// <summary>
    /// Outside instance 10301 the second-battle hint is marked done and saved, so StartBattleGuide3
    /// then never shows it.
    /// </summary>
    public void CheckBattleGuide3() {
        // The flag is tested first, so once flag 15 is set later calls do nothing and send no
        // further save.
        if (GameData.Ins.currentInsanceId != 10301 && !Utils.getGuideValue(15)) {
            Utils.setGuideValue(15);
            SendToSeverSave();
        }
    }

    //第二次战斗
    public bool StartBattleGuide3(GameObject go, Action cb = null, Action cb2 = null) {
        // Flag 15 is set only when the highlight is tapped. If the player leaves before tapping,
        // the hint appears again in the next battle.
        if (!Utils.getGuideValue(15)) {
            if (guidePanel == null) {
                guidePanel = PanelManage.me.GetPanel<UIGuidePanel>(PanelID.GuidePanel);
            }

            // Returns false while any guide is on screen, so two highlights never stack and the
            // battle is not paused twice.
            if (guidePanel.IsVisible()) {
                return false;
            }

            // The battle is paused only after both checks pass, so a refused call leaves it
            // running.
            Singleton<BattleClient.BattleClient>.me.SetPlayPause(BattlePlayPause.Pause);

            guidePanel.SetVisible(true);
            guidePanel.updatePosAlpha(uiPositionTranslate1(go), go,
                delegate(){
		        // On tap the flag is set and saved first. Then the panel hides and cb runs, and
		        // play resumes last, after cb.
		        Utils.setGuideValue(15);
                SendToSeverSave();
		        guidePanel.SetVisible(false);

		        if(cb != null) {
		       	cb();
		        }

		        Singleton<BattleClient.BattleClient>.me.SetPlayPause(BattlePlayPause.Play);
            }, Singleton<StringManager>.me.GetById(StringIndex.Name617));
            guidePanel.AdjsutTipsAndRolePosition(new Vector2(-62, 51), false);
            guidePanel.IsSendSave = true;

            return true;
        }
        // Returned once flag 15 is set. Callers therefore get false both for a finished hint and,
        // above, for a busy panel.
        return false;
    }

    /// <summary>
    /// Has no guide flag, so the hint appears on every call made while the guide panel is hidden;
    /// false means another guide is on screen. On tap the panel hides and play resumes before cb
    /// runs.
    /// </summary>
    public bool StartBattleGuide4(GameObject go, string prompt, Action cb = null) {
        if (guidePanel == null) {
            guidePanel = PanelManage.me.GetPanel<UIGuidePanel>(PanelID.GuidePanel);
        }

        if (guidePanel.IsVisible()) {
            return false;
        }

        Singleton<BattleClient.BattleClient>.me.SetPlayPause(BattlePlayPause.Pause);

        guidePanel.SetVisible(true);
        guidePanel.updatePosAlpha(uiPositionTranslate1(go), go,
            delegate () {
                guidePanel.SetVisible(false);

                Singleton<BattleClient.BattleClient>.me.SetPlayPause(BattlePlayPause.Play);

                if (cb != null) {
                    cb();
                }
            }, prompt);
        guidePanel.AdjsutTipsAndRolePosition(new Vector2(-62, 51), false);
        guidePanel.IsSendSave = true;

        return true;
    }

    /// <summary>
    /// Shows prompt as a dialog rather than a highlight on an object, and flag 17 is set only after
    /// the tap. Returns true both when the dialog opens and when flag 17 was already set. It
    /// returns false only while another guide is visible.
    /// </summary>
    public bool StartBattleGuide5(GameObject go, string prompt, Action cb = null) {
        if (!Utils.getGuideValue(17)) {
            if (guidePanel == null) {
                guidePanel = PanelManage.me.GetPanel<UIGuidePanel>(PanelID.GuidePanel);
            }

            if (guidePanel.IsVisible()) {
                return false;
            }

            Singleton<BattleClient.BattleClient>.me.SetPlayPause(BattlePlayPause.Pause);

            guidePanel.SetVisible(true);
            // On tap the panel hides, cb runs and play resumes, and only then is flag 17 set and
            // saved.
            guidePanel.updatePosAlphaGuid(Vector3.zero, null, delegate () {
                    guidePanel.SetVisible(false);

                    if (cb != null) {
                        cb();
                    }

                    Singleton<BattleClient.BattleClient>.me.SetPlayPause(BattlePlayPause.Play);

                    Utils.setGuideValue(17);
                    guidePanel.IsSendSave = true;
                    SendToSeverSave();
                }, false, false, prompt);
            guidePanel.AdjsutTipsAndRolePosition(new Vector2(-62, 51), false);
            guidePanel.IsSendSave = true;
        }

        return true;
    }

    public bool StartBattleFail(GameObject go, string prompt, Action cb = null) {
        // Flag 25 is set only when the highlight is tapped. When the card skill system is still
        // locked, false is returned and nothing is shown.
        if (!Utils.getGuideValue(25)) {
            if (!SystemUnlockShowData.me.CanOpen(SystemUnlockType.CardSkill)) {
                return false;
            }

            // The fail panel buttons are locked first and unlocked after the 0.5 second delay,
            // when the highlight appears.
            var btf = PanelManage.me.GetPanel<UIBattleFail>(PanelID.BattleFailPanel);
            btf.BtnClcik(true);

            if (guidePanel == null) {
                guidePanel = PanelManage.me.GetPanel<UIGuidePanel>(PanelID.GuidePanel);
            }

            // The highlight is drawn after a 0.5 second delay through Game.Ins.InvokeFun. go must
            // still exist when the delayed call runs, because uiPositionTranslate1 reads its
            // transform.
            Game.Ins.InvokeFun(delegate() {
                guidePanel.SetVisible(true);
                btf.BtnClcik(false);
                guidePanel.updatePosAlpha(uiPositionTranslate1(go), go,
                    delegate () {
                        // On tap cb runs first, then flag 25 is set and saved. This callback does
                        // not hide the panel or change the battle pause state.
                        if (cb != null) {
                            cb();
                        }
                        Utils.setGuideValue(25);
                        SendToSeverSave();
                    }, prompt);
                guidePanel.IsSendSave = true;
            }, 0.5f);
        }

        // True is returned both when the hint is scheduled and when flag 25 is already set. Only a
        // locked card skill system gives false.
        return true;
    }

    /// <summary>
    /// Unlike StartBattleGuide3 to 5, this method does not test IsVisible, so it pauses and draws
    /// even while another guide is on screen. It returns true whether or not flag 23 was already
    /// set.
    /// </summary>
    public bool StartBattleGuide6(GameObject go, string prompt, Action cb = null) {
        if (!Utils.getGuideValue(23)) {
            if (guidePanel == null) {
                guidePanel = PanelManage.me.GetPanel<UIGuidePanel>(PanelID.GuidePanel);
            }

            Singleton<BattleClient.BattleClient>.me.SetPlayPause(BattlePlayPause.Pause);

            guidePanel.SetVisible(true);
            guidePanel.updatePosAlpha(uiPositionTranslate1(go), go,
                delegate () {
                    // On tap play resumes before cb runs. Then flag 23 is set and saved, and the
                    // panel is closed with Hide rather than SetVisible(false).
                    Singleton<BattleClient.BattleClient>.me.SetPlayPause(BattlePlayPause.Play);
                    if (cb != null) {
                        cb();
                    }
                    Utils.setGuideValue(23);
                    SendToSeverSave();
                    guidePanel.Hide();
                }, prompt);
            guidePanel.IsSendSave = true;
        }

        return true;
    }

    /// <summary>
    /// Same shape as StartBattleGuide6, using flag 24, except that the tap handler below can leave
    /// the hint unfinished.
    /// </summary>
    public bool StartBattleGuide7(GameObject go, string prompt, Action cb = null) {
        if (!Utils.getGuideValue(24)) {
            if (guidePanel == null) {
                guidePanel = PanelManage.me.GetPanel<UIGuidePanel>(PanelID.GuidePanel);
            }

            Singleton<BattleClient.BattleClient>.me.SetPlayPause(BattlePlayPause.Pause);

            guidePanel.SetVisible(true);
            guidePanel.updatePosAlpha(uiPositionTranslate1(go), go,
                delegate () {
                    // 出现三倍速点这  隐藏三倍速, 跳过
                    if (PanelManage.me.GetPanel<UIBelvaVexClient>(PanelID.BattlePanelClient).IsOpenBattleAccelerateTriple() == 0) {
                        if (cb != null) {
                            cb();
                        }
                    } else {
                        Singleton<BattleClient.BattleClient>.me.SetPlayPause(BattlePlayPause.Play);
                        if (cb != null) {
                            cb();
                        }
                        Utils.setGuideValue(24);
                        SendToSeverSave();
                        guidePanel.Hide();
                    }
                }, prompt);
            guidePanel.IsSendSave = true;
        }
        return true;
    }

    #region 模拟战斗
    /// <summary>
    /// End callback of the scripted battle started in OnStory0Finish. The result data is not read,
    /// and control passes straight to OnFakeBattleSubtitleOver.
    /// </summary>
    void OnFalseBattleBackClient(BattleClient.BattleResultData result) {
        OnFakeBattleSubtitleOver();
    }

    /// <summary>
    /// Returns to the main scene after the scripted opening battle. onLoadComplete runs once the
    /// scene has loaded and clears its own hook.
    /// </summary>
    public void OnFakeBattleSubtitleOver() {
        // All panels are hidden first, so nothing from the battle stays on screen during the scene
        // switch.
        PanelManage.me.HideAll();
        // The hook has to be set before SwitchPanel starts the load, so that it is in place when
        // the load completes.
        Game.Ins.m_SceneLoadCompleteAct = onLoadComplete;
        Game.Ins.SwitchPanel(SwitchPanelType.SwitchSceneAndPanel, PanelID.MainPanel, GameData.MainSceneName);

        // Saves the current pointer to the server while the main scene is still loading.
        Singleton<GuideManager>.me.SendToSeverSave();
    }
    
    /// <summary>
    /// Scene-load hook set by OnFakeBattleSubtitleOver. Clearing it first stops later scene loads
    /// from running this again. It then shows the first post-battle dialog, and a tap on that
    /// dialog runs onMainBefore.
    /// </summary>
    public void onLoadComplete() {
        Game.Ins.m_SceneLoadCompleteAct = null;
        if (guidePanel == null) {
            guidePanel = PanelManage.me.GetPanel<UIGuidePanel>(PanelID.GuidePanel);
        }

        guidePanel.SetVisible(true);

        guidePanel.updatePosAlphaGuid(Vector3.zero, null, onMainBefore, false, false, Singleton<StringManager>.me.GetById(StringIndex.Name618));
    }

    /// <summary>
    /// Second post-battle dialog. The skip button is turned off, the dialog is drawn with no tap
    /// callback, and the role select panel is opened in the same call.
    /// </summary>
    void onMainBefore() {
        PanelManage.me.GetPanel<UiDialogCommon>(PanelID.DialogPanel).passBtn.SetActive(false);
        guidePanel.updatePosAlphaGuid(Vector3.zero, null, null, false, false, Singleton<StringManager>.me.GetById(StringIndex.Name619));
        
        // Switches to the role select panel right after the second dialog is shown, which has no
        // tap callback.
        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.LoginSelectRolePanel);
    }

    void LoadBattleSceneOver() {
        PanelManage.me.HideAll();
    }

    //战斗
    public void OnStory0Finish() {
        // The opening battle chain runs from the ShowCard step to the Story1 dialog and then this
        // method. It continues through the scripted battle, OnFalseBattleBackClient,
        // OnFakeBattleSubtitleOver, the main scene load and onLoadComplete, and ends with
        // onMainBefore, which opens role select. Only battleType is set on the start data here.
        BattleStartData battleStartData = new BattleStartData();
        battleStartData.battleType = BattleType.BattleType_FakeBattle;
        PanelManage.me.GetPanel<UiDialogCommon>(PanelID.DialogPanel).passBtn.SetActive(false);

        BattleManageController.Instance.StartBattle(battleStartData, OnFalseBattleBackClient);
    }
    #endregion

    /// <summary>
    /// Uses guidePanel without the null check, so it relies on the panel having been fetched
    /// earlier. mbackAction runs when the dialog is tapped.
    /// </summary>
    public void NickChangeFinish(Action mbackAction) {
        guidePanel.updatePosAlphaGuid(Vector3.zero, null, mbackAction, false, false, Singleton<StringManager>.me.GetById(StringIndex.Name620));
    }

    /// <summary>
    /// Runs one tutorial step, and only when the requested step equals stepCount, the shared
    /// pointer that is also sent to the server. Any other request returns false and changes
    /// nothing, so callers can ask for their step at every screen and only the current one fires.
    /// </summary>
    public bool StartGuide(GuideType curNeedDoStep, Action mbackAction = null, GameObject go = null) {
        // While the skip setting is on, every call resets the pointer to 100 and refuses the step.
        // That value is not saved here; it reaches the server only with the next SendToSeverSave.
        if (Game.Ins.isSkipGuid) {
            stepCount = 100;
            return false;
        }
        Debuger.LogWarning(" stepCount= " + (GuideType)stepCount);
        // Only the exact current step passes. For example, with stepCount at 12, a request for
        // step 11 or 13 returns false and leaves the pointer at 12.
        if (curNeedDoStep != (GuideType)stepCount) {
            return false;
        }

        Debuger.LogWarning("StartGuide:curNeedDoStep(" + curNeedDoStep + "),stepCount(" + (GuideType)stepCount + ")");

        m_curStep = stepCount;
        m_isGuideStating = true;

        if (guidePanel == null) {
            guidePanel = PanelManage.me.GetPanel<UIGuidePanel>(PanelID.GuidePanel);
        }

        // The pointer is advanced before the step runs, and the switch below works on stepCount -
        // 1. For example, with stepCount at 20, a request for step 20 raises it to 21 and runs
        // case 20, so the next call must ask for 21.
        stepCount++;
        // After the increment this is true for every step except 0, so from step 1 on the first
        // skip button is hidden and the second one shown.
        if (Singleton<GuideManager>.me.stepCount - 1 > 0) {
            PanelManage.me.GetPanel<UiDialogCommon>(PanelID.DialogPanel).passBtn.SetActive(false);
            PanelManage.me.GetPanel<UiDialogCommon>(PanelID.DialogPanel).passBtn2.SetActive(true);
        }
        // Both hide calls run for every accepted step, before the case below draws its own prompt.
        guidePanel.HideBuZhenTip();
        guidePanel.HideJianTou();

        // A step value with no case below is still accepted: the pointer stays advanced and true
        // is returned with nothing drawn. Cases that set stepCount directly, such as GuideStep46,
        // GuideStep52, InstanceBack5 and Talk3, replace the increment.
        switch (stepCount - 1) {
            case (int)GuideType.ShowCard:
                // Only starts the intro dialog. The rest of the opening runs through the callback
                // chain that begins at OnStory0Finish.
                SingletonMonoBehaviour<Story1>.me.BeginDialog(OnStory0Finish);
                break;
            case (int)GuideType.MainCallCard:
                guidePanel.SetVisible(true);
                GotoMainCallBtn(Singleton<StringManager>.me.GetById(StringIndex.Name621));

                // The sound channel is stopped when the summon prompt appears.
                SingletonMonoBehaviour<AudioManager>.me.StopChannel(AudioManager.ChannelName.Sound);
                break;
            case (int)GuideType.CallCardCoin:
                guidePanel.SetVisible(true);
                // The tap runs the coin summon and logs analytics step V11. It does not call
                // StartGuide, so the following step waits for a StartGuide call from elsewhere.
                UiCallHero _call2 = PanelManage.me.GetPanel<UiCallHero>(PanelID.CallHeroPanel);
                _call2.HideTiShiLabel(false);

                guidePanel.updatePosAlpha(uiPositionTranslate(_call2.m_callCoinBtn), _call2.m_callCoinBtn,
                    delegate () {
                        guidePanel.SetVisible(false);

                        _call2.OnButtonJinBiZhaoHuan(null);
                        Singleton<GuideManager>.me.DataeyeStep(GuideTypeData.V11);
                    }, Singleton<StringManager>.me.GetById(StringIndex.Name372));

                break;
            case (int)GuideType.CallCardDiamond:
                guidePanel.SetVisible(true);

                UiCallHero _callDiamond = PanelManage.me.GetPanel<UiCallHero>(PanelID.CallHeroPanel);
                _callDiamond.HideTiShiLabel(false);
                guidePanel.updatePosAlpha(uiPositionTranslate(_callDiamond.m_calldiamondBtn), _callDiamond.m_calldiamondBtn,
                    delegate () {
                        guidePanel.SetVisible(false);

                        _callDiamond.OnButtonZuanShiZhaoHuan(null);
                        Singleton<GuideManager>.me.DataeyeStep(GuideTypeData.V12);
                    }, Singleton<StringManager>.me.GetById(StringIndex.Name373));
                break;
            case (int)GuideType.MainInstance:
                guidePanel.SetVisible(true);
                GotoMainInstanceBtn(Singleton<StringManager>.me.GetById(StringIndex.Name374));
                break;
            case (int)GuideType.InstanceIntoPass:
                guidePanel.SetVisible(true);
                // The pass item is highlighted with no text, and HideEffect is called after the
                // prompt is drawn.
                GoToInstancePassItem(string.Empty);
                guidePanel.HideEffect();
                break;
            case (int)GuideType.InstanceDesc:
                guidePanel.SetVisible(true);
                GoToInstanceDescStartBtn();
                break;
            case (int)GuideType.GridSelectCard1:
                guidePanel.SetVisible(true);

                int iCardID = 1031;
                if(IsExsitCardIDFromGrid(iCardID)) {
                    // The pointer was already advanced, so this nested call matches the next step
                    // and skips the card-picking prompt when card 1031 is already on the grid.
                    this.StartGuide(GuideType.GridSelectCard2, null, null);
                } else {
                    GoToGrid1InstanceGuideItem(iCardID, Singleton<StringManager>.me.GetById(StringIndex.Name377));
                }
                break;

            case (int)GuideType.GridSelectCard2:
                // Logged before the card check, so V16 is recorded even when card 1001 is already
                // placed and this step is passed through.
                Singleton<GuideManager>.me.DataeyeStep(GuideTypeData.V16);

                // iCardID is the local declared in the GridSelectCard1 case. All switch sections
                // share one scope, so here it is only reassigned. With 1001 already placed, the
                // nested call asks for GridStartBattle, which the advanced pointer now matches.
                iCardID = 1001;
                if (IsExsitCardIDFromGrid(iCardID)) {
                    this.StartGuide(GuideType.GridStartBattle, null, null);
                } else {
                    guidePanel.SetVisible(true);
                    GoToGrid1InstanceGuideItem(iCardID, string.Empty);
                }
                break;

            case (int)GuideType.GridStartBattle:
                guidePanel.SetVisible(true);
                GoToGrid1InstanceCloseBtn();
                break;

            case (int)GuideType.GridRealStartBattle:
                guidePanel.SetVisible(true);
                GoToCheckTeamBattleBtn();
                break;

            // The save below sends the pointer already advanced past WinBack, so a resume from the
            // server starts at the step after it.
            case (int)GuideType.WinBack:
                Singleton<GuideManager>.me.DataeyeStep(GuideTypeData.V20);
                guidePanel.SetVisible(true);
                GoToWinNextBtn();
                guidePanel.IsSendSave = true;
                SendToSeverSave();
                break;

            case (int)GuideType.InstanceBack1:
                Singleton<GuideManager>.me.DataeyeStep(GuideTypeData.V22);
                guidePanel.SetVisible(true);

                GoToInstancePassItem(string.Empty);
                break;
            case (int)GuideType.InstanceDesc2:
                Singleton<GuideManager>.me.DataeyeStep(GuideTypeData.V23);
                guidePanel.SetVisible(true);
                GoToInstanceDescStartBtn();
                break;
            case (int)GuideType.GridStartBattle2:
                Singleton<GuideManager>.me.DataeyeStep(GuideTypeData.V24);
                guidePanel.SetVisible(true);
                GoToGrid1InstanceCloseBtn();
                break;
            case (int)GuideType.GridGuide2:
                // A step before the win needs this instance to be the current one and not yet in
                // the player's Instances. The win step further down needs it to be present. That
                // split is what tells the steps before and after the battle apart in the same
                // instance.
                if (!Singleton<UserData>.me.player.Instance.Instances.ContainsKey(instanceId2) &&
                    GameData.Ins.currentInsanceId == instanceId2) {
                    Singleton<GuideManager>.me.DataeyeStep(GuideTypeData.V25);
                    guidePanel.SetVisible(true);
                    // The tap is handled by backFun, which hides the panel and asks the enemy
                    // check panel to refresh its guide.
                    guidePanel.updatePosAlphaGuid(Vector3.zero, null, backFun, false, false, 
                        Singleton<StringManager>.me.GetById(StringIndex.Name623));
                    guidePanel.IsSendSave = true;
                } else {
                    // When the player is not in this instance, or has already cleared it, the
                    // pointer goes back to the step just requested and false is returned. The same
                    // step then matches again on a later call. Every stepCount-- branch below
                    // follows this rule.
                    stepCount--;
                    return false;
                }
                break;
            case (int)GuideType.GridGuide21_25:
                if (!Singleton<UserData>.me.player.Instance.Instances.ContainsKey(instanceId2)
                    && GameData.Ins.currentInsanceId == instanceId2) {
                    guidePanel.SetVisible(true);
                    guidePanel.updatePosAlphaGuid(Vector3.zero, null, backFun, false, false, 
                        Singleton<StringManager>.me.GetById(StringIndex.Name1196));
                    guidePanel.IsSendSave = true;
                } else {
                    stepCount--;
                    return false;
                }
                break;
            case (int)GuideType.GridGuide21_26:
                if (!Singleton<UserData>.me.player.Instance.Instances.ContainsKey(instanceId2)
                    && GameData.Ins.currentInsanceId == instanceId2) {
                    guidePanel.SetVisible(true);
                    guidePanel.updatePosAlphaGuid(Vector3.zero, null, backFun, false, false, 
                        Singleton<StringManager>.me.GetById(StringIndex.Name1198));
                    guidePanel.IsSendSave = true;
                } else {
                    stepCount--;
                    return false;
                }
                break;
            case (int)GuideType.GridGuide21_30:
                if (!Singleton<UserData>.me.player.Instance.Instances.ContainsKey(instanceId2)
                    && GameData.Ins.currentInsanceId == instanceId2) {
                    guidePanel.SetVisible(true);
                    guidePanel.HideDuiWeiGongJi();

                    UiCheckTeam enemy = PanelManage.me.GetPanel<UiCheckTeam>(PanelID.GridEnemyCheck);
                    // Points from enemy grid card 0 to grid card 2 with no tap callback and no
                    // text, and shows the separate tip below. UpGridCard must have at least three
                    // entries.
                    guidePanel.updateFromeGotoGo(uiPositionTranslate(enemy.UpGridCard[0]), enemy.UpGridCard[0],
                        uiPositionTranslate(enemy.UpGridCard[2]), enemy.UpGridCard[2],
                        null, string.Empty);

                    guidePanel.ShowBuZhenTip(Singleton<StringManager>.me.GetById(StringIndex.Name1199));
                    guidePanel.HideEffect();
                    guidePanel.IsSendSave = true;
                } else {
                    stepCount--;
                    return false;
                }
                break;
            case (int)GuideType.GridGuide5:
                if (!Singleton<UserData>.me.player.Instance.Instances.ContainsKey(instanceId2)
                    && GameData.Ins.currentInsanceId == instanceId2) {
                    guidePanel.SetVisible(true);
                    guidePanel.updatePosAlphaGuid(Vector3.zero, null, backFun, false, false, 
                        Singleton<StringManager>.me.GetById(StringIndex.Name1200));
                    guidePanel.IsSendSave = true;
                } else {
                    stepCount--;
                    return false;
                }
                break;
            case (int)GuideType.GridGuide6:
                if (!Singleton<UserData>.me.player.Instance.Instances.ContainsKey(instanceId2)
                    && GameData.Ins.currentInsanceId == instanceId2) {
                    Singleton<GuideManager>.me.DataeyeStep(GuideTypeData.V26);
                    guidePanel.SetVisible(true);
                    GoToCheckTeamBattleBtn();
                } else {
                    stepCount--;
                    return false;
                }
                break;

            case (int)GuideType.WinBack1:
                if (Singleton<UserData>.me.player.Instance.Instances.ContainsKey(instanceId2)
                    && GameData.Ins.currentInsanceId == instanceId2) {
                    Singleton<GuideManager>.me.DataeyeStep(GuideTypeData.V27);
                    guidePanel.SetVisible(true);
                    GoToWinNextBtn();
                    guidePanel.IsSendSave = true;
                    SendToSeverSave();
                } else {
                    stepCount--;
                    return false;
                }
                break;

            case (int)GuideType.GuideStep34:
                guidePanel.SetVisible(true);
                // Card 1001 is set as the guide target through GoToQuickCardBtn, and the advanced
                // pointer is saved while the prompt is on screen.
                GoToQuickCardBtn(1001, Singleton<StringManager>.me.GetById(StringIndex.Name1300));
                SendToSeverSave();
                break;

            case (int)GuideType.GuideStep35:
                guidePanel.SetVisible(true);
                GoToListheroAppointHero(1001);
                SendToSeverSave();
                break;

            case (int)GuideType.GuideStep36:
                guidePanel.SetVisible(true);
                // Index 0 selects which object of the card quality panel is highlighted and which
                // GuideDo action the tap runs.
                GoToCardAdvancePanel(0, Singleton<StringManager>.me.GetById(StringIndex.Name1301));
                SendToSeverSave();
                break;

            case (int)GuideType.GuideStep37:
                guidePanel.SetVisible(true);
                ClickTuPoBtnClick();
                break;

            case (int)GuideType.GuideStep38:
                guidePanel.SetVisible(true);
                // The value 2 is passed through to GuideClosePanel on tap. GuideStep53 passes 0
                // and GuideStep86 passes 2.
                FromCardAdcancePanelBacktoInstance(2);
                SendToSeverSave();
                break;

            case (int)GuideType.GuideStep39:
                Singleton<GuideManager>.me.DataeyeStep(GuideTypeData.V29);
                guidePanel.SetVisible(true);
                GoToInstancePassItem(Singleton<StringManager>.me.GetById(StringIndex.Name371));
                SendToSeverSave();
                break;

            case (int)GuideType.InstanceDesc3:
                Singleton<GuideManager>.me.DataeyeStep(GuideTypeData.V30);
                guidePanel.SetVisible(true);
                GoToInstanceDescStartBtn();
                break;
            case (int)GuideType.GridStartBattle3:
                Singleton<GuideManager>.me.DataeyeStep(GuideTypeData.V31);
                guidePanel.SetVisible(true);
                GoToGrid1InstanceCloseBtn();
                break;
            case (int)GuideType.GridRealStartBattle3:
                // Instance 3 must be current and not yet cleared. After the win, WinBack2 below
                // needs it to be present in Instances.
                if (!Singleton<UserData>.me.player.Instance.Instances.ContainsKey(instanceId3)
                    && GameData.Ins.currentInsanceId == instanceId3) {
                    Singleton<GuideManager>.me.DataeyeStep(GuideTypeData.V32);
                    guidePanel.SetVisible(true);
                    GoToCheckTeamBattleBtn();
                } else {
                    stepCount--;
                    return false;
                }
                break;
            case (int)GuideType.WinBack2:
                if (Singleton<UserData>.me.player.Instance.Instances.ContainsKey(instanceId3)
                    && GameData.Ins.currentInsanceId == instanceId3) {
                    Singleton<GuideManager>.me.DataeyeStep(GuideTypeData.V33);
                    guidePanel.SetVisible(true);

                    GoToWinNextBtn();
                    guidePanel.IsSendSave = true;
                    SendToSeverSave();
                } else {
                    stepCount--;
                    return false;
                }
                break;

            case (int)GuideType.InstanceBack2:
                guidePanel.SetVisible(true);
                // Same quick-card prompt as GuideStep34 for card 1001, with a different text.
                GoToQuickCardBtn(1001, Singleton<StringManager>.me.GetById(StringIndex.Name1302));
                SendToSeverSave();
                break;

            case (int)GuideType.HeroList1:
                Singleton<GuideManager>.me.DataeyeStep(GuideTypeData.V36);
                guidePanel.SetVisible(true);

                GoToListheroAppointHero(1001);
                break;

            /* 添加判断条件 当前要突破的特征是否已满  */
            case (int)GuideType.GuideStep46:
                guidePanel.SetVisible(true);
                if (!TupoData.isCanTuPo(UiCardData.me.card)) {
                    int advancedIndex = UiCardData.me.getGuideAdvancedIndex();
                    // Jumps the pointer to the step that matches the advanced feature still to be
                    // raised. Index 2, for example, maps to 37, so the next StartGuide must ask
                    // for step 37.
                    stepCount = getCardAdcancedType(advancedIndex);
                    GoToCardAdvancePanel(advancedIndex, Singleton<StringManager>.me.GetById(StringIndex.Name1301));
                    guidePanel.IsSendSave = true;
                }
                else {
                    UI.UiCard _cardQuality = PanelManage.me.GetPanel<UI.UiCard>(PanelID.CardPanel);
                    guidePanel.updatePosAlpha(uiPositionTranslate(_cardQuality.m_cardQualityPanel.getTuPoObj()),
                        _cardQuality.m_cardQualityPanel.getTuPoObj(), delegate {
                            guidePanel.SetVisible(false);
                            _cardQuality.m_cardQualityPanel.OnBtnClicck(null);
                        }, null);
                    // When the card can already break through, the pointer jumps straight to 40
                    // and the intermediate advancement steps are skipped.
                    stepCount = 40;
                }
                break;

            // Three steps share one handler, and each highlights the breakthrough button of the
            // advanced panel.
            case (int)GuideType.GuideStep47:
            case (int)GuideType.GuideStep49:
            case (int)GuideType.GuideStep51:
                guidePanel.SetVisible(true);
                ClickTuPoBtnClick();
                break;

            case (int)GuideType.GuideStep48:
                guidePanel.SetVisible(true);
                // ClickTianFuItem indexes advItems directly, so index 2 here and index 3 in
                // GuideStep50 need at least three and four items.
                ClickTianFuItem(2);
                break;

            case (int)GuideType.GuideStep50:
                guidePanel.SetVisible(true);
                ClickTianFuItem(3);
                break;
            
            case (int)GuideType.GuideStep52:
                guidePanel.SetVisible(true);
                if (PanelManage.me.IsVisiblePanelById(PanelID.CardPanel)) {
                    UiCardTuPoTiShiPanel adcancePanel = PanelManage.me.GetPanel<UiCardTuPoTiShiPanel>(PanelID.UiCardAdvanceTiShiPanel);
                    guidePanel.updatePosAlpha(uiPositionTranslate(adcancePanel.qualityBtn), adcancePanel.qualityBtn,
                        delegate
                        {
                            adcancePanel.OnBtnClick(null);
                            backCardFun();
                        }, null);
                    // Sets the pointer to 42 so the flow continues from the card panel. When the
                    // card panel is not visible, the pointer is left as the increment set it.
                    stepCount = 42;
                }
                else {
                    // When the card panel is not visible, the quality button of the advanced panel
                    // is highlighted instead, and the pointer keeps the value set by the
                    // increment.
                    ClickCardUpQualityBtn();
                }
                break;
                
            case (int)GuideType.GuideStep53:
                guidePanel.SetVisible(true);
                FromCardAdcancePanelBacktoInstance(0);
                SendToSeverSave();
                guidePanel.IsSendSave = true;
                break;

            case (int)GuideType.GuideStep57:
                guidePanel.SetVisible(true);

                // Passes 1 to closeViewByGuide on tap. CardQualityupBackListHero passes 0.
                GoToUiCardBackBtn(string.Empty, 1);
                SendToSeverSave();
                guidePanel.IsSendSave = true;
                break;

            case (int)GuideType.GuideStepInstance4:
                guidePanel.SetVisible(true);
                GoToInstancePassItem(null);
                guidePanel.IsSendSave = true;
                break;

            case (int)GuideType.GuideStepInstance4Desc:
                guidePanel.SetVisible(true);
                GoToInstanceDescStartBtn();
                guidePanel.IsSendSave = true;
                break;
            case (int)GuideType.GridStartBattle4Next:
                guidePanel.SetVisible(true);
                GoToGrid1InstanceCloseBtn();
                guidePanel.IsSendSave = true;
                break;
            case (int)GuideType.GridStartBattle4Star:
                guidePanel.SetVisible(true);
                GoToCheckTeamBattleBtn();
                break;
            case (int)GuideType.InstanceBack4:
                // Needs instance 4 to be both cleared and current. Card 1010 becomes the
                // quick-card target, and V47 is logged only on this path.
                if (Singleton<UserData>.me.player.Instance.Instances.ContainsKey(instanceId4)
                    && GameData.Ins.currentInsanceId == instanceId4) {
                    guidePanel.SetVisible(true);
                    GoToQuickCardBtn(1010, Singleton<StringManager>.me.GetById(StringIndex.Name370));
                    Singleton<GuideManager>.me.DataeyeStep(GuideTypeData.V47);
                } else {
                    stepCount--;
                    return false;
                }
                break;

            case (int)GuideType.QuickMenuHeroList3:
                guidePanel.SetVisible(true);
                GoToListheroAppointHero(1010);
                Singleton<GuideManager>.me.DataeyeStep(GuideTypeData.V48);
                break;

            case (int)GuideType.HeroLevel2:
                guidePanel.SetVisible(true);
                Singleton<GuideManager>.me.DataeyeStep(GuideTypeData.V49);

                // The level-up button of the card panel is highlighted. On tap the pointer is
                // saved first, then the panel hides and BackUpCardLevel runs the level-up and
                // refreshes the card panel guide.
                UiCardMain uicard = PanelManage.me.GetPanel<UiCard>(PanelID.CardPanel).uiCardMain;
                guidePanel.updatePosAlpha(uiPositionTranslate(uicard.btnUpgradLevel.gameObject), uicard.btnUpgradLevel.gameObject, 
                    delegate () {
                        SendToSeverSave();
                        guidePanel.SetVisible(false);
                        BackUpCardLevel(uicard);
                    }, string.Empty);
                guidePanel.IsSendSave = true;
                break;
            case (int)GuideType.CardQualityupBackListHero:
                guidePanel.SetVisible(true);
                GoToUiCardBackBtn(string.Empty, 0);
                Singleton<GuideManager>.me.DataeyeStep(GuideTypeData.V50);
                break;

            case (int)GuideType.CardQualityupBackInstance:
                guidePanel.SetVisible(true);
                GoToListheroCloseBtn();
                break;

            case (int)GuideType.GridGuide64:
                guidePanel.SetVisible(true);
                GoToInstancePassItem(string.Empty);
                break;

            case (int)GuideType.InstanceDesc4:
                guidePanel.SetVisible(true);
                GoToInstanceDescStartBtn();
                break;

            case (int)GuideType.GridSelectCard3:
                // V52 is logged before the instance test, so it is recorded even when the step is
                // rolled back with stepCount--.
                Singleton<GuideManager>.me.DataeyeStep(GuideTypeData.V52);
                if (!Singleton<UserData>.me.player.Instance.Instances.ContainsKey(instanceId5)
                    && GameData.Ins.currentInsanceId == instanceId5) {
                    guidePanel.SetVisible(true);

                    if(IsExsitCardIDFromGrid(1010)) {
                        this.StartGuide(GuideType.GridStartBattle5, null, null);
                    } else {
                        GoToGrid1InstanceGuideItem(1010, Singleton<StringManager>.me.GetById(StringIndex.Name634));
                    }
                } else {
                    stepCount--;
                    return false;
                }
                break;
            case (int)GuideType.GridStartBattle5:
                Singleton<GuideManager>.me.DataeyeStep(GuideTypeData.V53);
                guidePanel.SetVisible(true);

                GoToGrid1InstanceCloseBtn();
                break;
            case (int)GuideType.GridRealStartBattle5:
                // As with V52, V54 is logged before the instance test and is recorded on the
                // rollback path too.
                Singleton<GuideManager>.me.DataeyeStep(GuideTypeData.V54);
                if (!Singleton<UserData>.me.player.Instance.Instances.ContainsKey(instanceId5)
                    && GameData.Ins.currentInsanceId == instanceId5) {
                    guidePanel.SetVisible(true);
                    GoToCheckTeamBattleBtn();
                    guidePanel.IsSendSave = true;
                } else {
                    stepCount--;
                    return false;
                }
                break;
            case (int)GuideType.Instance5Back:
                if (Singleton<UserData>.me.player.Instance.Instances.ContainsKey(instanceId5)
                    && GameData.Ins.currentInsanceId == instanceId5) {
                    guidePanel.SetVisible(true);
                    GoToWinNextBtn();
                    guidePanel.IsSendSave = true;
                    SendToSeverSave();
                } else {
                    stepCount--;
                    return false;
                }
                break;
            case (int)GuideType.Instance6_74:
                // The pass item prompt is drawn and the pointer is saved in the same call.
                guidePanel.SetVisible(true);
                GoToInstancePassItem(string.Empty);
                SendToSeverSave();
                break;
            case (int)GuideType.GuideStep81:
                guidePanel.SetVisible(true);
                GoToQuickCardBtn(1010, Singleton<StringManager>.me.GetById(StringIndex.Name1303));
                break;

            case (int)GuideType.GuideStep82:
                guidePanel.SetVisible(true);
                GoToListheroAppointHero(1010);
                break;

            case (int)GuideType.GuideStep83:
                guidePanel.SetVisible(true);
                GoToCardAdvancePanel(0, null);
                // The red point is hidden after the prompt is drawn. GuideStep84 to 86 do the same
                // for the advanced panel.
                PanelManage.me.GetPanel<UiCard>(PanelID.CardPanel).m_cardQualityPanel.HideRedPoint();
                break;
            case (int)GuideType.GuideStep84:
                guidePanel.SetVisible(true);
                ClickTianFuStrengthTag();
                PanelManage.me.GetPanel<UiCardAdvancedPanel>(PanelID.UICardAdvancedPanel).HideRedPoint();
                break;

            case (int)GuideType.GuideStep85:
                guidePanel.SetVisible(true);
                ClickTianFuStrength();
                PanelManage.me.GetPanel<UiCardAdvancedPanel>(PanelID.UICardAdvancedPanel).HideRedPoint();
                break;

            case (int)GuideType.GuideStep86:
                guidePanel.SetVisible(true);
                FromCardAdcancePanelBacktoInstance(2);
                PanelManage.me.GetPanel<UiCardAdvancedPanel>(PanelID.UICardAdvancedPanel).HideRedPoint();
                SendToSeverSave();
                guidePanel.IsSendSave = true;
                break;

            case (int)GuideType.Instance6_75:
                if (!Singleton<UserData>.me.player.Instance.Instances.ContainsKey(instanceId6)
                    && GameData.Ins.currentInsanceId == instanceId6) {
                    guidePanel.SetVisible(true);
                    GoToInstanceDescStartBtn();
                } else {
                    stepCount--;
                    return false;
                }
                break;
            case (int)GuideType.Instance6_76:
                if (!Singleton<UserData>.me.player.Instance.Instances.ContainsKey(instanceId6)
                    && GameData.Ins.currentInsanceId == instanceId6) {
                    guidePanel.SetVisible(true);
                    GoToGrid1InstanceCloseBtn();
                } else {
                    stepCount--;
                    return false;
                }
                break;
            case (int)GuideType.Instance6_76_77:
                if (!Singleton<UserData>.me.player.Instance.Instances.ContainsKey(instanceId6) 
                    && GameData.Ins.currentInsanceId == instanceId6) {
                    guidePanel.SetVisible(true);
                    guidePanel.HideDuiWeiGongJi();

                    UiCheckTeam enemy6 = PanelManage.me.GetPanel<UiCheckTeam>(PanelID.GridEnemyCheck);
                    // Points from grid card 0 to grid card 4 of the enemy check panel, so
                    // UpGridCard must have at least five entries here.
                    guidePanel.updateFromeGotoGo(uiPositionTranslate(enemy6.UpGridCard[0]), enemy6.UpGridCard[0],
                        uiPositionTranslate(enemy6.UpGridCard[4]), enemy6.UpGridCard[4],
                        null, Singleton<StringManager>.me.GetById(StringIndex.Name1203));

                    guidePanel.ShowBuZhenTip(Singleton<StringManager>.me.GetById(StringIndex.Name1208));
                    guidePanel.HideEffect();
                    guidePanel.IsSendSave = true;
                } else {
                    stepCount--;
                    return false;
                }
                break;
            case (int)GuideType.Instance6_76_78:
                if (!Singleton<UserData>.me.player.Instance.Instances.ContainsKey(instanceId6)
                    && GameData.Ins.currentInsanceId == instanceId6) {
                    guidePanel.SetVisible(true);
                    GoToCheckTeamBattleBtn();
                } else {
                    stepCount--;
                    return false;
                }
                break;
            case (int)GuideType.WinBack16:
                if (Singleton<UserData>.me.player.Instance.Instances.ContainsKey(instanceId6) && GameData.Ins.currentInsanceId == instanceId6) {
                    guidePanel.SetVisible(true);
                    GoToWinNextBtn();
                    guidePanel.IsSendSave = true;
                    SendToSeverSave();
                } else {
                    stepCount--;
                    return false;
                }
                break;
            case (int)GuideType.InstanceBack5:
                if (Singleton<UserData>.me.player.Instance.Instances.ContainsKey(instanceId8) && GameData.Ins.currentInsanceId == instanceId8) {
                    int icardId = 1001;
                    //用于确定guideNumber=70
                    if (Singleton<UserData>.me.player.Bag.Item.ContainsKey(icardId) && CardList.me.GetSingleCard(icardId).card.Star == 1) {
                        Singleton<GuideManager>.me.DataeyeStep(GuideTypeData.V79);
                        guidePanel.SetVisible(true);
                        GoToQuickCardBtn(icardId, Singleton<StringManager>.me.GetById(StringIndex.Name893));
                    } else {
                        // Without card 1001 at one star, the star-up steps are skipped by jumping
                        // to 75, and that jump is saved to the server at once.
                        stepCount = 75;
                        SendToSeverSave();
                    }
                } else {
                    stepCount--;
                    return false;
                }
                break;
            case (int)GuideType.QuickMenuHeroList4:
                Singleton<GuideManager>.me.DataeyeStep(GuideTypeData.V80);
                guidePanel.SetVisible(true);
                GoToListheroAppointHero(1001);
                break;
            case (int)GuideType.Talk3:
                //确认第一条值为1，id固定为1001
                Client.Data.Card c = CardList.me.GetSingleCard(1001);

                // The star-up prompt appears only while CheckHeroShengXing allows it and card 1001
                // has fewer than two stars. At two stars or more, or when the check fails, the
                // pointer jumps to 75 and is saved.
                if (UiCardData.me.CheckHeroShengXing(c) && c.card.Star < 2) {
                    guidePanel.SetVisible(true);
                    UiCard _cardStar = PanelManage.me.GetPanel<UiCard>(PanelID.CardPanel);
                    guidePanel.updatePosAlpha(uiPositionTranslate(_cardStar.uiCardMain.btnUpgradStar.gameObject), _cardStar.uiCardMain.btnUpgradStar.gameObject,
                        delegate () {
                            guidePanel.SetVisible(false);
                            _cardStar.uiCardMain.OnButtonUpgradeStarClick(null);
                        }, Singleton<StringManager>.me.GetById(StringIndex.Name428));
                    guidePanel.IsSendSave = true;
                    Singleton<GuideManager>.me.DataeyeStep(GuideTypeData.V81);
                } else {
                    stepCount = 75;
                    SendToSeverSave();
                }
                break;
            case (int)GuideType.GuideStep104:
                guidePanel.SetVisible(true);
                ClickCardUpStar();
                break;
            case (int)GuideType.Talk4:
                guidePanel.SetVisible(true);
                // Closing dialog of the star-up section, dismissed by backFunHide. The advanced
                // pointer is saved at once.
                guidePanel.updatePosAlphaGuid(Vector3.zero, null, backFunHide, false, false, Singleton<StringManager>.me.GetById(StringIndex.Name894));
                guidePanel.HideEffect();
                guidePanel.IsSendSave = true;
                SendToSeverSave();
                break;
            case (int)GuideType.InstanceBack6:
                // Unlike the other instance checks, this one tests only that instance 2_10 is in
                // Instances, not that it is the current instance.
                if (Singleton<UserData>.me.player.Instance.Instances.ContainsKey(instanceId2_10)) {
                    guidePanel.SetVisible(true);
                    guidePanel.updatePosAlphaGuid(Vector3.zero, null, backFunHide, false, false, Singleton<StringManager>.me.GetById(StringIndex.Name640));
                } else {
                    stepCount--;
                    return false;
                }
                break;
            case (int)GuideType.GridInstanceSelectGodTab:
                // Stores the current grid layout locally before the player switches tabs.
                PlayerPrefabManager.me.SetToLocalIntArray(PlayerPreName.GridInstancePutongLast, GameData.Ins.m_gridTempArr);

                guidePanel.SetVisible(true);
                UIGrid1Instance _gridTab = PanelManage.me.GetPanel<UIGrid1Instance>(PanelID.GridInstancePanel);
                guidePanel.updatePosAlpha(uiPositionTranslate(_gridTab.m_godTab), _gridTab.m_godTab, delegate () {
                    guidePanel.SetVisible(false);
                    _gridTab.OnTabClick(_gridTab.m_godTab);
                },
                Singleton<StringManager>.me.GetById(StringIndex.Name642));
                break;
            case (int)GuideType.GridInstanceSelectGod:
                guidePanel.SetVisible(true);
                UIGrid1Instance _gridBattle = PanelManage.me.GetPanel<UIGrid1Instance>(PanelID.GridInstancePanel);
                // The object created for id 100001 is highlighted, and its tap selects that card
                // on the grid.
                GameObject btn = _gridBattle.getCreateObj(100001);
                guidePanel.updatePosAlpha(uiPositionTranslate(btn), btn, delegate () {
                    guidePanel.SetVisible(false);
                    btn.GetComponent<UIGrid1Item>().OnClickCard(null);
                    // Tapping the card moves straight on to the battle start step.
                    Singleton<GuideManager>.me.StartGuide(GuideType.GridInstanceBattleStart);
                }, string.Empty);
                break;
            case (int)GuideType.GridInstanceBattleStart:
                guidePanel.SetVisible(true);
                _gridBattle = PanelManage.me.GetPanel<UIGrid1Instance>(PanelID.GridInstancePanel);
                guidePanel.updatePosAlpha(uiPositionTranslate(_gridBattle.m_close_Btn), _gridBattle.m_close_Btn, delegate () {
                    guidePanel.SetVisible(false);
                    _gridBattle.OnBattleHandle(null);
                }, string.Empty);
                guidePanel.AdjsutTipsAndRolePosition(new Vector2(0, 35), false);
                break;
            case (int)GuideType.InstanceElite:
                // Needs instance 3_10 to be cleared and current. The tap opens the elite tab
                // through TriggerInstaceClick.
                if (Singleton<UserData>.me.player.Instance.Instances.ContainsKey(instanceId3_10) && GameData.Ins.currentInsanceId == instanceId3_10) {
                    guidePanel.SetVisible(true);
                    UIInstance _instance6 = PanelManage.me.GetPanel<UIInstance>(PanelID.InstancePanel);
                    guidePanel.updatePosAlpha(uiPositionTranslate(_instance6.JingYingBtn), _instance6.JingYingBtn, delegate () {
                        guidePanel.SetVisible(false);
                        _instance6.TriggerInstaceClick(_instance6.JingYingBtn);
                    }, Singleton<StringManager>.me.GetById(StringIndex.Name643));
                } else {
                    stepCount--;
                    return false;
                }
                break;
            case (int)GuideType.WinBackThird:
                // This step draws nothing and only saves the advanced pointer.
                SendToSeverSave();
                break;
        }

        // Reached by every accepted step, including the ones that jumped the pointer.
        return true;
    }

    /// <summary>
    /// Maps an advanced-feature index from UiCardData to the step it resumes at: 0 gives 40, 1
    /// gives 35, 2 gives 37 and 3 gives 39. Any other index falls back to 35.
    /// </summary>
    private ulong getCardAdcancedType(int index) {
        switch(index) {
            case 0:
                return 40;
            case 1:
                return 35;
            case 2:
                return 37;
            case 3:
                return 39;
            default:
                return 35;
        }
    }

    /// <summary>
    /// Uses guidePanel without the null check. It highlights the OK button of the summon reward
    /// panel; on tap the panel hides and the button's handler runs.
    /// </summary>
    public void callCardFinish() {
        Debuger.Log("--------------------------------- callCardFinish");
        guidePanel.SetVisible(true);
        UiCallReward _callReward = PanelManage.me.GetPanel<UiCallReward>(PanelID.CallRewardPanel);
        guidePanel.updatePosAlpha(uiPositionTranslate(_callReward.m_okBtn), _callReward.m_okBtn, delegate {
            guidePanel.SetVisible(false);
            _callReward.OnButtonQueDing(null);
        }, string.Empty);
        guidePanel.AdjsutTipsAndRolePosition(new Vector2(-171, -58), false);
    }

    /// <summary>
    /// Runs the same highlight as callCardFinish; only its log line differs.
    /// </summary>
    public void callCardFinish2() {
        Debuger.Log("--------------------------------- callCardFinish2");
        guidePanel.SetVisible(true);
        UiCallReward _callRewardDiamond = PanelManage.me.GetPanel<UiCallReward>(PanelID.CallRewardPanel);
        guidePanel.updatePosAlpha(uiPositionTranslate(_callRewardDiamond.m_okBtn), _callRewardDiamond.m_okBtn, delegate {
            guidePanel.SetVisible(false);
            _callRewardDiamond.OnButtonQueDing(null);
        }, string.Empty);
        guidePanel.AdjsutTipsAndRolePosition(new Vector2(-171, -58), false);
    }

    public void callCardBack() {
        Debuger.Log("--------------------------------- callCardBack");
        // The back hint is shown only while the pointer is at 4.
        if (stepCount == 4) {
            guidePanel.SetVisible(true);
            UiCallHero _callBack = PanelManage.me.GetPanel<UiCallHero>(PanelID.CallHeroPanel);
            guidePanel.updatePosAlpha(uiPositionTranslate(_callBack.m_backBtn), _callBack.m_backBtn, delegate {
                guidePanel.SetVisible(false);
                _callBack.onCloseBack();
            }, Singleton<StringManager>.me.GetById(StringIndex.Name644));
        }
    }

    public void CardBackGuide() {
        // Shown only at pointer 32 and only once, because of flag 13. The flag is set and saved as
        // soon as the hint appears, not when it is tapped.
        if ((stepCount == 32) && !Utils.getGuideValue(13)) {
            guidePanel.SetVisible(true);
            UiCard _card = PanelManage.me.GetPanel<UiCard>(PanelID.CardPanel);
            guidePanel.updatePosAlpha(uiPositionTranslate(_card.m_backBtn), _card.m_backBtn, delegate {
                guidePanel.SetVisible(false);
                _card.closeViewByGuide(0);
            }, string.Empty);
            Utils.setGuideValue(13);
            guidePanel.IsSendSave = true;
            SendToSeverSave();
            guidePanel.IsAutoHideSelf = true;
        }
    }

    public void HeroListBackGuide() {
        // Uses the same gate as CardBackGuide, pointer 32, but with its own flag 14, so each of
        // the two back hints can show once at that pointer. Here too the flag is set and saved
        // when the hint appears.
        if ((stepCount == 32) && !Utils.getGuideValue(14)) {
            guidePanel.SetVisible(true);
            GoToListheroCloseBtn();

            Utils.setGuideValue(14);
            guidePanel.IsSendSave = true;
            SendToSeverSave();
            guidePanel.IsAutoHideSelf = true;
        }
    }

    public bool EquipOnGuide() {
        // Needs flag 11 unset and UiCardData reporting that an item can be equipped. The tap opens
        // the hero menu and sets equipStep to 0, which is what lets StartEquipGuide begin.
        if (!Utils.getGuideValue(11) && UiCardData.me.CheckIsCanEquipOn()) {
            if (guidePanel == null) {
                guidePanel = PanelManage.me.GetPanel<UIGuidePanel>(PanelID.GuidePanel);
            }

            guidePanel.SetVisible(true);
            UiMain backGo = PanelManage.me.GetPanel<UiMain>(PanelID.MainPanel);
            guidePanel.updatePosAlpha(uiPositionTranslate(backGo.m_heroBtn), backGo.m_heroBtn, delegate {
                guidePanel.SetVisible(false);
                backGo.OnMenuClickHandle(backGo.m_heroBtn);
                equipStep = 0;
            }, Singleton<StringManager>.me.GetById(StringIndex.Name645));
            return true;
        }
        return false;
    }

    /// <summary>
    /// -1 means the equip guide is idle. EquipOnGuide sets it to 0 when the hero button is tapped,
    /// and every StartEquipGuide call pre-increments it, so the first call runs case 1.
    /// </summary>
    private int equipStep = -1;
    /// <summary>
    /// Each call advances one prompt. If EquipOnGuide's tap has not run, equipStep is still -1, so
    /// the increment gives 0, which hits the default case, resets it to -1 and returns false. After
    /// that tap, successive calls run cases 1 to 5 in order.
    /// </summary>
    public bool StartEquipGuide() {
        UiCard _cardPanel = PanelManage.me.GetPanel<UiCard>(PanelID.CardPanel);
        if (!Utils.getGuideValue(11)) {
            switch (++equipStep) {
                case 1:
                    guidePanel.SetVisible(true);
                    // The first entry of CardList.me.cards is the card highlighted, so the list
                    // must hold at least one card.
                    GoToListheroAppointHero(CardList.me.cards[0].card.Id);
                    guidePanel.IsSendSave = true;
                    break;
                case 2:
                    guidePanel.SetVisible(true);
                    guidePanel.updatePosAlpha(uiPositionTranslate(_cardPanel.uiCardTab.GetGoById(3)),
                        _cardPanel.uiCardTab.GetGoById(3), delegate {
                            guidePanel.SetVisible(false);

                            _cardPanel.uiCardEquip.SetShowType(0);
                            // The equip view is set to show type 0 before tab 3 is clicked, and
                            // the card panel's guide is refreshed afterwards.
                            _cardPanel.uiCardTab.OnTabClick(3);
                            _cardPanel.updateGuide();
                        }, Singleton<StringManager>.me.GetById(StringIndex.Name646));
                    guidePanel.IsSendSave = true;
                    guidePanel.AdjsutTipsAndRolePosition(new Vector2(-8, -3), false);
                    break;
                case 3:
                    guidePanel.SetVisible(true);
                    // GuideUpdateEquip is called before m_guideItem is read for the highlight.
                    _cardPanel.uiCardEquip.GuideUpdateEquip();
                    guidePanel.updatePosAlpha(uiPositionTranslate(_cardPanel.uiCardEquip.m_guideItem),
                        _cardPanel.uiCardEquip.m_guideItem, delegate {
                            guidePanel.SetVisible(false);
                            _cardPanel.uiCardEquip.m_guideItem.GetComponent<uiEquipBagItem>().OnEquipClick();
                        }, string.Empty);
                    guidePanel.IsSendSave = true;
                    break;
                case 4:
                    guidePanel.SetVisible(true);
                    guidePanel.updatePosAlpha(uiPositionTranslate(_cardPanel.uiCardEquipChange.mEquipBackBtn),
                        _cardPanel.uiCardEquipChange.mEquipBackBtn, delegate {
                            guidePanel.SetVisible(false);
                            _cardPanel.uiCardEquipChange.OnChangeEquipBtnClick(null);
                            // Tapping back from the equip change view moves straight on to case 5
                            // by calling the method again.
                            StartEquipGuide();
                        }, Singleton<StringManager>.me.GetById(StringIndex.Name647));
                    guidePanel.IsSendSave = true;
                    break;
                case 5:
                    guidePanel.SetVisible(true);
                    guidePanel.updatePosAlphaGuid(Vector3.zero, null, backFun, false, false, Singleton<StringManager>.me.GetById(StringIndex.Name648));
                    guidePanel.HideEffect();
                    guidePanel.IsSendSave = true;
                    // Flag 11 is set and saved when the last prompt appears. The next call then
                    // returns false from the flag check.
                    Utils.setGuideValue(11);
                    SendToSeverSave();
                    break;
                // Any value past 5 resets the guide to idle and returns false. Case 5 sets flag
                // 11, after which the whole method returns false.
                default:
                    equipStep = -1;
                    return false;
            }
        return true;
        }
        return false;
    }

    /// <summary>
    /// Marks the equip guide done and saves it once. After that, EquipOnGuide and StartEquipGuide
    /// return false.
    /// </summary>
    public void SendEquipGuide() {
        if (!Utils.getGuideValue(11)) {
            Utils.setGuideValue(11);
            SendToSeverSave();
        }
    }

    /// <summary>
    /// Re-offers the card 1001 star-up. If instance 8 is not yet in Instances, the pointer goes to
    /// 70 and false is returned. If the card or its material is short, the pointer goes to 75, so
    /// the star-up section is skipped.
    /// </summary>
    public bool upstarGuideRepeat() {
        if (!Singleton<UserData>.me.player.Instance.Instances.ContainsKey(instanceId8)) {
            // Pointer 70 is where this star-up section begins.
            stepCount = 70;
            return false;
        }
        // Card 1001's data is read before the bag test, so GetSingleCard must return a card for it
        // and its Star array must have at least two entries.
        int iCard = 1001;
        Client.Data.Card carde = CardList.me.GetSingleCard(iCard);
        // The amount of card 1001 needed in the bag is taken from the card's star data at index 1
        // and compared with the bag count below.
        int num = carde.cardStarData.Star[1];
        // Bag.Item is indexed only after ContainsKey succeeds. For example, with Star[1] at 10, a
        // bag count of 8 fails the test and the pointer goes to 75, while a count of 10 with the
        // card at one star shows the prompt.
        if (Singleton<UserData>.me.player.Bag.Item.ContainsKey(iCard) && Singleton<UserData>.me.player.Bag.Item[iCard] >= num &&
                    CardList.me.GetSingleCard(iCard).card.Star == 1) {
            if (guidePanel == null) {
                guidePanel = PanelManage.me.GetPanel<UIGuidePanel>(PanelID.GuidePanel);
            }
            guidePanel.SetVisible(true);
            // Sets the pointer before the hero list opens, so a later resume lands in this
            // section.
            stepCount = 71;//设置指针，避免出现没有登录下一条
            UiMain _main1 = PanelManage.me.GetPanel<UiMain>(PanelID.MainPanel);
            guidePanel.updatePosAlpha(uiPositionTranslate(_main1.m_heroBtn), _main1.m_heroBtn, delegate {
                guidePanel.SetVisible(false);
                UiListHeroData.me.FromGuideId = iCard;
                _main1.OnMenuClickHandle(_main1.m_heroBtn);
            }, Singleton<StringManager>.me.GetById(StringIndex.Name893));
            guidePanel.IsSendSave = true;
            return true;
        } else {
            // The jump to 75 is not saved here; it is sent with the next SendToSeverSave.
            stepCount = 75;
            return false;
        }
        
        
    }

    /// <summary>
    /// Starts at 0 and is pre-incremented on every call. Once it passes 5 it is reset to 0 and
    /// the call returns false.
    /// </summary>
    private int upStarStep = 0;
    /// <summary>
    /// A separate five-prompt star-up chain for card 1035, advanced by one prompt per call and
    /// finished by flag 26 in case 5. Once flag 26 is set, every call returns true and draws
    /// nothing. False comes only from the reset on a sixth call.
    /// </summary>
    public bool upStarGuideProgress() {
        if (!Utils.getGuideValue(26)) {
            switch (++upStarStep) {
                case 1:
                    guidePanel.SetVisible(true);
                    UIQuickMenu _quick = PanelManage.me.GetPanel<UIQuickMenu>(PanelID.QuickMenu);
                    guidePanel.updatePosAlpha(uiPositionTranslate(_quick.mMenuBtn), _quick.mMenuBtn, delegate {
                        guidePanel.SetVisible(false);
                        _quick.OnMenuClick(null);
                    }, string.Empty);
                    guidePanel.IsSendSave = true;
                    break;
                case 2:
                    guidePanel.SetVisible(true);
                    // Card 1035 is set as the guide target before the quick menu card button opens
                    // the hero list.
                    GoToQuickCardBtn(1035, string.Empty);
                    guidePanel.IsSendSave = true;
                    break;
                case 3:
                    guidePanel.SetVisible(true);
                    GoToListheroAppointHero(1035);
                    guidePanel.IsSendSave = true;
                    break;
                case 4:
                    guidePanel.SetVisible(true);
                    UiCard _cardStar = PanelManage.me.GetPanel<UiCard>(PanelID.CardPanel);
                    guidePanel.updatePosAlpha(uiPositionTranslate(_cardStar.uiCardMain.btnUpgradStar.gameObject), _cardStar.uiCardMain.btnUpgradStar.gameObject, delegate {
                        guidePanel.SetVisible(false);
                        _cardStar.uiCardMain.OnButtonUpgradeStarClick(null);
                    }, Singleton<StringManager>.me.GetById(StringIndex.Name428));
                    guidePanel.IsSendSave = true;
                    guidePanel.AdjsutTipsAndRolePosition(new Vector2(-58, 80), true);
                    break;
                case 5:
                    guidePanel.SetVisible(true);
                    guidePanel.updatePosAlphaGuid(Vector3.zero, null, backFunHide, false, false, Singleton<StringManager>.me.GetById(StringIndex.Name894));
                    guidePanel.HideEffect();
                    guidePanel.IsSendSave = true;
                    // Flag 26 is set and saved when the closing dialog appears, not when it is
                    // tapped.
                    Utils.setGuideValue(26);
                    SendToSeverSave();
                    break;
                default:
                    upStarStep = 0;
                    return false;
            }
        }
        return true;
    }

    /// <summary>
    /// -1 means no activity prompt is pending. Only one id can be held at a time: ActivityOpenGuide
    /// fills it and ActivityTextTips clears it.
    /// </summary>
    public int m_curCanOpenId = -1;
    public bool ActivityOpenGuide(int id) {
        // A second call while an id is pending returns false and keeps the first id.
        if(m_curCanOpenId == -1) {
            m_curCanOpenId = id;

            if (guidePanel == null) {
                guidePanel = PanelManage.me.GetPanel<UIGuidePanel>(PanelID.GuidePanel);
            }
            guidePanel.SetVisible(true);
            UiMain _callBack = PanelManage.me.GetPanel<UiMain>(PanelID.MainPanel);
            string content = string.Empty;

            // An id outside 0 to 10 leaves the prompt text empty while the highlight is still
            // shown.
            switch(m_curCanOpenId) {
                case 0:
                    content = Singleton<StringManager>.me.GetById(StringIndex.Name650);
                    break;
                case 1:
                    content = Singleton<StringManager>.me.GetById(StringIndex.Name651);
                    break;
                case 2:
                    content = Singleton<StringManager>.me.GetById(StringIndex.Name652);
                    break;
                case 3:
                    content = Singleton<StringManager>.me.GetById(StringIndex.Name653);
                    break;
                case 4:
                    content = Singleton<StringManager>.me.GetById(StringIndex.Name654);
                    break;
                case 5:
                    content = Singleton<StringManager>.me.GetById(StringIndex.Name655);
                    break;
                case 6:
                    content = Singleton<StringManager>.me.GetById(StringIndex.Name656);
                    break;
                case 7:
                    content =  Singleton<StringManager>.me.GetById(StringIndex.Name1067);
                    break;
                case 8:
                    content =  Singleton<StringManager>.me.GetById(StringIndex.Name1420);
                    break;
                case 9:
                    content =  Singleton<StringManager>.me.GetById(StringIndex.Name1066);
                    break;
                case 10:
                    content =  Singleton<StringManager>.me.GetById(StringIndex.Name1554);
                    break;
            }

            // The prompt text is chosen by id, and the tap opens the activity screen through
            // OnActivityShow.
            guidePanel.updatePosAlpha(uiPositionTranslate(_callBack.m_ActivityBtn), _callBack.m_ActivityBtn, delegate {
                guidePanel.SetVisible(false);
                _callBack.OnActivityShow(null);
            }, content);

            guidePanel.IsSendSave = true;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Reads the pending id set by ActivityOpenGuide but does not clear it; ActivityTextTips clears
    /// it. False means no prompt is pending.
    /// </summary>
    public bool ActivityIntoGuide() {
        if (m_curCanOpenId != -1) {
            if (guidePanel == null) {
                guidePanel = PanelManage.me.GetPanel<UIGuidePanel>(PanelID.GuidePanel);
            }

            guidePanel.SetVisible(true);
            UiActivityMainScene _callBack = PanelManage.me.GetPanel<UiActivityMainScene>(PanelID.ActivityMainScenePanel);
            guidePanel.updatePosAlpha(uiPositionTranslate(_callBack.m_GotoBtn), _callBack.m_GotoBtn, delegate {
                guidePanel.SetVisible(false);
                _callBack.OnGotoHandle(null);
            }, string.Empty);

            guidePanel.IsSendSave = true;
            return true;
        }
        
        return false;
    }

    public void ActivityTextTips() {
        if (m_curCanOpenId != -1) {

            // Uses guidePanel without the null check. Each id from 0 to 10 gets its own text, and
            // any other id gives an empty dialog.
            guidePanel.SetVisible(true);
            string content = string.Empty;

            switch(m_curCanOpenId) {
                case 0:
                    content =  Singleton<StringManager>.me.GetById(StringIndex.Name657);
                    break;
                case 1:
                    content =  Singleton<StringManager>.me.GetById(StringIndex.Name658);
                    break;
                case 2:
                    content =  Singleton<StringManager>.me.GetById(StringIndex.Name659);
                    break;
                case 3:
                    content =  Singleton<StringManager>.me.GetById(StringIndex.Name660);
                    break;
                case 4:
                    content =  Singleton<StringManager>.me.GetById(StringIndex.Name661);
                    break;
                case 5:
                    content =  Singleton<StringManager>.me.GetById(StringIndex.Name662);
                    break;
                case 6:
                    content =  Singleton<StringManager>.me.GetById(StringIndex.Name663);
                    break;
                case 7:
                    content =  Singleton<StringManager>.me.GetById(StringIndex.Name1069);
                    break;
                case 9:
                    content =  Singleton<StringManager>.me.GetById(StringIndex.Name1068);
                    break;
                case 8:
                    content =  Singleton<StringManager>.me.GetById(StringIndex.Name1421);
                    break;
                case 10:
                    content =  Singleton<StringManager>.me.GetById(StringIndex.Name1555);
                    break;
            }

            // The dialog is dismissed through backFun, which also refreshes the enemy check
            // panel's guide.
            guidePanel.updatePosAlphaGuid(Vector3.zero, null, backFun, false, false, content);
            guidePanel.HideEffect();
            guidePanel.IsSendSave = true;
            // Clearing the id here lets the next ActivityOpenGuide call start a new prompt.
            m_curCanOpenId = -1;
        }
    }

    /// <summary>
    /// Called on return to the main screen to resume an interrupted tutorial. It moves stepCount
    /// back to the first step of the section the player broke off, then highlights the way back in.
    /// Order matters: branches that return stop the search, while branches that do not return fall
    /// through to the later checks, and several ranges overlap.
    /// </summary>
    public bool ReGuideMain() {
        if (guidePanel == null) {
            guidePanel = PanelManage.me.GetPanel<UIGuidePanel>(PanelID.GuidePanel);
        }
        // Steps 2 and 3 both restart at the summon button on the main screen and keep their own
        // pointer value.
        if ((stepCount == 2)) {
            // Neither branch changes the pointer. The player is sent back to the summon button
            // with the pointer left at 2 or 3.
            guidePanel.SetVisible(true);
            GotoMainCallBtn(Singleton<StringManager>.me.GetById(StringIndex.Name422));

            guidePanel.IsSendSave = true;
            return true;
        }
        else if ((stepCount == 3)) {
            guidePanel.SetVisible(true);
            GotoMainCallBtn(Singleton<StringManager>.me.GetById(StringIndex.Name422));

            guidePanel.IsSendSave = true;
            return true;
        }
        else if ((stepCount == 5 || stepCount == 6 || stepCount == 7 || stepCount == 8 || stepCount == 9
            || stepCount == 10 || stepCount == 11)) {
            // Any break-off in steps 5 to 11 restarts the section at 5 and clears the saved grid.
            // It also stores the cleared grid locally, so the card checks in IsExsitCardIDFromGrid
            // see no cards placed.
            stepCount = 5;

            // Twenty-one zero entries mean no card is placed on any grid cell.
            GameData.Ins.m_gridTempArr = new int[21];
            PlayerPrefabManager.me.SetToLocalIntArray(PlayerPreName.GridInstancePutongLast, GameData.Ins.m_gridTempArr);

            guidePanel.SetVisible(true);
            GotoMainInstanceBtn(Singleton<StringManager>.me.GetById(StringIndex.Name374));

            guidePanel.IsSendSave = true;
            return true;
        }
        //第11步
        else if ((stepCount == 12 || stepCount == 13 || stepCount == 14 || stepCount == 15 || stepCount == 16 || stepCount == 17
            || stepCount == 18 || stepCount == 19 || stepCount == 20 || stepCount == 21)) {
            // Steps 12 to 21 restart at 12 and return here. Because of that, step 21 never reaches
            // the 21 to 25 block below.
            stepCount = 12;

            guidePanel.SetVisible(true);
            GotoMainInstanceBtn(string.Empty);
            return true;
        }

        // Step 74 is moved on to 75 and the checks continue. It does not return.
        if (stepCount == 74) {
            // After this, 75 matches none of the ranges below, so the call reaches the optional
            // guides at the end.
            stepCount = 75;
        }

        // Step 57 is in this range and also in the 58 to 62 range below. If instance 5 is not yet
        // in Instances, 57 becomes 52 here. If it is, 57 goes on and becomes 59 below.
        if ((stepCount == 50 || stepCount == 51 || stepCount == 52 || stepCount == 53 || stepCount == 54 || stepCount == 55
            || stepCount == 56 || stepCount == 57)) {
            if (!Singleton<UserData>.me.player.Instance.Instances.ContainsKey(instanceId5)) {
                // With instance 5 already cleared, steps 50 to 56 match no later range and go on
                // to the optional guides. Only step 57 is picked up again below.
                stepCount = 52;
                guidePanel.SetVisible(true);
                GotoMainInstanceBtn(string.Empty);
                return true;
            }
        }
        //第11步
        if ((stepCount == 21 || stepCount == 22 || stepCount == 23 || stepCount == 24 || stepCount == 25)) {
            // Step 21 never arrives here because the 12 to 21 block returned first. This block
            // therefore acts on 22 to 25 and restarts them at 23, with card 1001 as the hero
            // target.
            stepCount = 23;
            guidePanel.SetVisible(true);
            GotoMainHeroBtn(1001, null);
            return true;
        }
        if ((stepCount == 58 || stepCount == 59 || stepCount == 60 || stepCount == 61 || stepCount == 62 || stepCount == 57)) {
            // Steps 57 to 62 resume at 59, with card 1010 as the hero target.
            stepCount = 59;
            guidePanel.SetVisible(true);
            GotoMainHeroBtn(1010, null);
            return true;
        }
        // Step 31 is in this range and also in the 26 to 31 range below. If instance 3 is in
        // Instances, it becomes 33 here. If not, the next block resets it to 26.
        if ((stepCount == 31 || stepCount == 32 || stepCount == 33 || stepCount == 34 || stepCount == 35 || stepCount == 36
            || stepCount == 37 || stepCount == 38 || stepCount == 39 || stepCount == 40)) {
            if (Singleton<UserData>.me.player.Instance.Instances.ContainsKey(instanceId3)) {
                stepCount = 33;
                guidePanel.SetVisible(true);
                GotoMainHeroBtn(1001, null);
                return true;
            }
        }
        if ((stepCount == 27 || stepCount == 26 || stepCount == 28 || stepCount == 29 || stepCount == 30 || stepCount == 31)) {
            if (!Singleton<UserData>.me.player.Instance.Instances.ContainsKey(instanceId3)) {
                stepCount = 26;
                guidePanel.SetVisible(true);
                GotoMainInstanceBtn(string.Empty);
                return true;
            }
        }
        //RPG-6号本未打-选1001
        if ((stepCount == 63 || stepCount == 64 || stepCount == 65 || stepCount == 66 || stepCount == 67 || stepCount == 68 || stepCount == 69)) {
            if (!Singleton<UserData>.me.player.Instance.Instances.ContainsKey(instanceId6)) {
                // With instance 6 already cleared, steps 63 to 69 fall through to the optional
                // guides.
                stepCount = 64;
                guidePanel.SetVisible(true);
                GotoMainInstanceBtn(string.Empty);
                return true;
            }
        }
        //RPG-4号本未打-选1010
        if ((stepCount == 43 || stepCount == 42 || stepCount == 44 || stepCount == 45 || stepCount == 46 || stepCount == 47 || stepCount == 41)) {
            if (!Singleton<UserData>.me.player.Instance.Instances.ContainsKey(instanceId4)) {
                // With instance 4 already cleared, steps 41 to 46 fall through, and step 47 moves
                // on to the next block.
                stepCount = 43;
                guidePanel.SetVisible(true);
                GotoMainInstanceBtn(string.Empty);
                return true;
            }
        }
        // Steps 76 and 77 resume at 76 and show no highlight.
        if ((stepCount == 76 || stepCount == 77)) {
            stepCount = 76;
            return true;
        }
        //RPG-4号本未打-直接选1010 spe
        if ((stepCount == 47 || stepCount == 48 || stepCount == 49)) {
            if (Singleton<UserData>.me.player.Instance.Instances.ContainsKey(instanceId4)) {
                int icardId = 1010;

                // Here instance 4 is cleared, so steps 47 to 49 resume at 48 with card 1010. When
                // it is not cleared, 47 has already returned above, so the else branch only sees
                // 48 or 49. For example, 48 becomes 47 and, with nothing drawn, the call goes on
                // to the optional guides.
                stepCount = 48;
                guidePanel.SetVisible(true);
                GotoMainHeroBtn(icardId, Singleton<StringManager>.me.GetById(StringIndex.Name370));
                return true;
            } else {
                stepCount = 47;
            }
        }
        // The star-up section moves the pointer itself, to 70, 71 or 75, inside upstarGuideRepeat.
        if (stepCount == 70 || stepCount == 71 || stepCount == 73 || stepCount == 72) {
            // When upstarGuideRepeat returns false, it has already moved the pointer to 70 or 75,
            // and the search goes on to the optional guides.
            if(upstarGuideRepeat()) {
                return true;
            }
        }

        // The optional guides are tried in this fixed order and the first one whose condition
        // holds runs. GetGuideNotForced returns null for an unregistered key, so Init must have
        // run before this point.
        GuideBase guide1 = GuideManager.me.GetGuideNotForced(GuideNotForced.Guide16);
        if (guide1.IsFitCondition()) {
            guide1.ProcessGuide();
            return true;
        }

        GuideBase guide2 = GuideManager.me.GetGuideNotForced(GuideNotForced.GuideUpSkill);
        if (guide2.IsFitCondition()) {
            guide2.ProcessGuide();
            return true;
        }
        GuideBase guide3 = GuideManager.me.GetGuideNotForced(GuideNotForced.GuidePeiYang);
        if (guide3.IsFitCondition()) {
            guide3.ProcessGuide();
            return true;
        }
        GuideBase guide4 = GuideManager.me.GetGuideNotForced(GuideNotForced.GuideEnchant);
        if (guide4.IsFitCondition()) {
            guide4.ProcessGuide();
            return true;
        }

        GuideBase guide5 = GuideManager.me.GetGuideNotForced(GuideNotForced.Guide17);
        if (guide5.IsFitCondition()) {
            guide5.ProcessGuide();
            return true;
        }

        GuideBase guide6 = GuideManager.me.GetGuideNotForced(GuideNotForced.GodUpSkill);
        if (guide6.IsFitCondition()) {
            guide6.ProcessGuide();
            return true;
        }

        GuideBase guide7 = GuideManager.me.GetGuideNotForced(GuideNotForced.GodUpStar);
        if (guide7.IsFitCondition()) {
            guide7.ProcessGuide();
            return true;
        }

        // Returned when no section and no optional guide matched. The pointer may still have been
        // changed on the way, for example from 74 to 75.
        return false;
    }

    /// <summary>
    /// Moves the pointer back when the player re-enters the instance screen without redrawing any
    /// highlight. The else-if chain applies only the first range that matches.
    /// </summary>
    public void ReGuideInstance() {
        //副本10没有完的情况下，回3001副本（卡名字）
        if ((stepCount == 5 || stepCount == 6 || stepCount == 7 || stepCount == 8 || stepCount == 9
            || stepCount == 10 || stepCount == 11)) {
            // None of these changes is saved here; the pointer reaches the server with the next
            // SendToSeverSave.
            stepCount = 5;
        } else if (stepCount == 53 || stepCount == 54 || stepCount == 55
            || stepCount == 56 || stepCount == 57) {
            stepCount = 52;
        } else if (stepCount == 65 || stepCount == 66 || stepCount == 67 || stepCount == 68 || stepCount == 69) {
            stepCount = 64;
        } else if ((stepCount == 12 || stepCount == 13 || stepCount == 14 || stepCount == 15 || stepCount == 16 || stepCount == 17
            || stepCount == 18 || stepCount == 19 || stepCount == 20 || stepCount == 21)) {
            stepCount = 12;
        }
        else if ((stepCount == 26 || stepCount == 27 || stepCount == 28 || stepCount == 29 || stepCount == 30 || stepCount == 31)) {
            if (!Singleton<UserData>.me.player.Instance.Instances.ContainsKey(instanceId3)) {
                // ReGuideMain resets this range to 26, but this method resets it to 27, and only
                // while instance 3 is not cleared.
                stepCount = 27;
            }
        }
        //副本5没完，回副本5
        else if (stepCount == 54 || stepCount == 55 || stepCount == 56) {
            if (Singleton<UserData>.me.player.Instance.Instances.ContainsKey(instanceId5)) {
                stepCount = 69;
            } else {
                stepCount = 54;
            }
        } else if (stepCount == 69 && !Singleton<UserData>.me.player.Instance.Instances.ContainsKey(instanceId5)) {
            stepCount = 54;
        }
        //RPG-4号个本未退出，回4号本
        else if ((stepCount == 43 || stepCount == 42 || stepCount == 44 || stepCount == 45 || stepCount == 46 || stepCount == 47 || stepCount == 41)) {
            if (!Singleton<UserData>.me.player.Instance.Instances.ContainsKey(instanceId4)) {
                // While instance 4 is not cleared, steps 41 to 47 go back to 43, the same value
                // ReGuideMain uses.
                stepCount = 43;
            }
        }
    }

    private void BackCallNaMei() {
        guidePanel.SetVisible(false);
    }
    #region 公共函数
    //要根据getPosition这个图标的外面父节点的坐标系获取本地坐标系
    public Vector3 uiPositionTranslate(GameObject go) {
        // A null object gives Vector3.one instead of throwing, so a missing target still gets a
        // position.
        if (go == null) {
            return Vector3.one;
        }

        // The object's world position is the default result.
        Vector3 worldPos = go.transform.position;

        BoxCollider bc = go.GetComponent<BoxCollider>();

        if (bc != null) {
            // With a BoxCollider, the collider center, given in local space, is mapped to world
            // space. For example, an unscaled, unrotated object at world (0,0,0) with collider
            // center (0,10,0) gives (0,10,0).
            worldPos = go.transform.localToWorldMatrix.MultiplyPoint(bc.center);
        }

        return worldPos;
    }
    /// <summary>
    /// Same as uiPositionTranslate without the null check. go must be non-null.
    /// </summary>
    private Vector3 uiPositionTranslate1(GameObject go) {
        Vector3 worldPos = go.transform.position;

        BoxCollider bc = go.GetComponent<BoxCollider>();

        if (bc != null) {
            worldPos = go.transform.localToWorldMatrix.MultiplyPoint(bc.center);
        }

        return worldPos;
    }

    /// <summary>
    /// Sends stepCount as the "sequeue" parameter, so the pointer must already hold the value to be
    /// saved when this is called. The other three values come straight from the player's guide
    /// data.
    /// </summary>
    public void SendToSeverSave(bool isRepeat = false) {
        Debuger.Log("SendToSeverSave:"+Singleton<UserData>.me.player.Guide.ClickFunc);
        // Posts to "quest/guide" through HttpMgr. isRepeat is passed through unchanged, and
        // onGuideHandler runs on the reply.
        SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg("quest/guide", onGuideHandler, isRepeat,
            UrlParam.GenParams("sequeue", stepCount), 
            UrlParam.GenParams("separate", Singleton<UserData>.me.player.Guide.Separate), 
            UrlParam.GenParams("openfunc", Singleton<UserData>.me.player.Guide.OpenFunc), 
            UrlParam.GenParams("clickfunc", Singleton<UserData>.me.player.Guide.ClickFunc));
    }

    //{"head":{"cmd":"quest.guide","type":1},"code":0,"data":{"player":{"$update":{"guide":{"ClickFunc":8,"OpenFunc":0,"Separate":8}}}}}
    private void onGuideHandler(List<MsgData> data) {
        // The finish event is tracked only after instance 8 is in the player's Instances. It is
        // sent again on every later save.
        if(Singleton<UserData>.me.player.Instance.Instances.ContainsKey(instanceId8)) {
            Game.Ins.AppsFlyerTrack("af_guidefinish", null, stepCount.ToString());
        }
    }

    public bool MainInstance() {
        return false;
    }

    public bool FirstUpgradeQuality() {
        Debuger.Log("--------------------------------- FirstUpgradeQuality");
        // FirstUpgradeQuality, FirstUpgradeStar, FirstGodAnimal, FirstGodAnimalTaskBack and
        // FirstGodAnimalTask share one pattern: the flag is set and saved as soon as the highlight
        // appears, so each hint shows once even if the player never taps it. Here the gate is flag
        // 2 plus CheckHeroJinJie for the current card.
        if (!Utils.getGuideValue(2) && UiCardData.me.CheckHeroJinJie(UiCardData.me.card)) {
            if (guidePanel == null) {
                guidePanel = PanelManage.me.GetPanel<UIGuidePanel>(PanelID.GuidePanel);
            }

            guidePanel.SetVisible(true);
            UiCard _card = PanelManage.me.GetPanel<UiCard>(PanelID.CardPanel);
            guidePanel.updatePosAlpha(uiPositionTranslate(_card.uiCardMain.btnUpgradUp.gameObject), _card.uiCardMain.btnUpgradUp.gameObject, delegate {
                guidePanel.SetVisible(false);
                _card.uiCardMain.OnButtonUpgradeUpClick(null);
            }, Singleton<StringManager>.me.GetById(StringIndex.Name427));
            guidePanel.AdjsutTipsAndRolePosition(new Vector2(-58, 10), true);
            Utils.setGuideValue(2);
            guidePanel.IsSendSave = true;
            SendToSeverSave();
            return true;
        }
        return false;
    }

    public bool FirstUpgradeStar() {
        Debuger.Log("--------------------------------- FirstUpgradeStar");
        // The gate is flag 3 plus CheckHeroShengXing for the current card. The tap runs the
        // star-up button's handler.
        if (!Utils.getGuideValue(3) && UiCardData.me.CheckHeroShengXing(UiCardData.me.card)) {
            if (guidePanel == null) {
                guidePanel = PanelManage.me.GetPanel<UIGuidePanel>(PanelID.GuidePanel);
            }

            guidePanel.SetVisible(true);
            UiCard _card = PanelManage.me.GetPanel<UiCard>(PanelID.CardPanel);
            guidePanel.updatePosAlpha(uiPositionTranslate(_card.uiCardMain.btnUpgradStar.gameObject), _card.uiCardMain.btnUpgradStar.gameObject, delegate {
                guidePanel.SetVisible(false);
                _card.uiCardMain.OnButtonUpgradeStarClick(null);
            }, Singleton<StringManager>.me.GetById(StringIndex.Name428));
            guidePanel.AdjsutTipsAndRolePosition(new Vector2(-58, 80), true);
            Utils.setGuideValue(3);
            guidePanel.IsSendSave = true;
            SendToSeverSave();
            return true;
        }
        return false;
    }

    public bool FirstGodAnimal() {
        Debuger.Log("--------------------------------- FirstGodAnimal");
        // The gate is flag 4 plus the god data red point.
        if (!Utils.getGuideValue(4) && DataManager.getGodData().CheckRedPoint()) {
            if (guidePanel == null) {
                guidePanel = PanelManage.me.GetPanel<UIGuidePanel>(PanelID.GuidePanel);
            }
            guidePanel.SetVisible(true);
            UIGod _god = PanelManage.me.GetPanel<UIGod>(PanelID.GodPanel);
            guidePanel.updatePosAlpha(uiPositionTranslate(_god.m_activationBtn.gameObject), _god.m_activationBtn.gameObject, delegate {
                guidePanel.SetVisible(false);
                _god.OnActivationHandle(null);
            }, Singleton<StringManager>.me.GetById(StringIndex.Name429));
            guidePanel.AdjsutTipsAndRolePosition(new Vector2(-100, 70), true);
            Utils.setGuideValue(4);
            guidePanel.IsSendSave = true;
            SendToSeverSave();
            return true;
        }
        return false;
    }

    //instanceBack
    public bool FirstGodAnimalTaskBack() {
        Debuger.Log("--------------------------------- FirstGodAnimal");
        // Gated only by flag 5. IsAutoHideSelf is set on the panel for this hint, as in
        // FirstGodAnimalTask.
        if (!Utils.getGuideValue(5)) {
            if (guidePanel == null) {
                guidePanel = PanelManage.me.GetPanel<UIGuidePanel>(PanelID.GuidePanel);
            }

            guidePanel.SetVisible(true);
            UIInstance _instanceBack = PanelManage.me.GetPanel<UIInstance>(PanelID.InstancePanel);
            guidePanel.updatePosAlpha(uiPositionTranslate(_instanceBack.m_backBtn), _instanceBack.m_backBtn, delegate {
                guidePanel.SetVisible(false);
                _instanceBack.BackButtonClick(null);
            }, Singleton<StringManager>.me.GetById(StringIndex.Name430));
            guidePanel.AdjsutTipsAndRolePosition(new Vector2(-23, 132), true);
            guidePanel.IsAutoHideSelf = true;
            Utils.setGuideValue(5);
            guidePanel.IsSendSave = true;
            SendToSeverSave();
            return true;
        }
        return false;
    }

    public bool FirstGodAnimalTask() {
        Debuger.Log("--------------------------------- FirstGodAnimal");
        // Shown only after at least 20 entries exist in the player's Instances, and only once,
        // because of flag 6.
        if (Singleton<UserData>.me.player.Instance.Instances.Count >= 20 && !Utils.getGuideValue(6)) {
            if (guidePanel == null) {
                guidePanel = PanelManage.me.GetPanel<UIGuidePanel>(PanelID.GuidePanel);
            }

            guidePanel.SetVisible(true);
            UiMain _mainTask = PanelManage.me.GetPanel<UiMain>(PanelID.MainPanel);
            guidePanel.updatePosAlpha(uiPositionTranslate(_mainTask.m_GodBtn), _mainTask.m_GodBtn, delegate {
                guidePanel.SetVisible(false);
                _mainTask.OnShowGodAnimation(null);
            }, Singleton<StringManager>.me.GetById(StringIndex.Name431));
            guidePanel.AdjsutTipsAndRolePosition(new Vector2(-278, -5), true);
            guidePanel.IsAutoHideSelf = true;
            Utils.setGuideValue(6);
            guidePanel.IsSendSave = true;
            SendToSeverSave();
            return true;
        }
        return false;
    }

    public void FirstChapterInto(int curChapter) {
        // All three tests are made at call time. Only chapter 1 with instance 2_1 not yet cleared
        // schedules the tip.
        if (!Utils.getGuideValue(12) && !Singleton<UserData>.me.player.Instance.Instances.ContainsKey(instanceId2_1) && curChapter == 1) {
            // Runs 3 seconds later, so the tip appears after the chapter screen has opened.
            Game.Ins.InvokeFun(DelayShowGuide12, 3);
        }
    }

    private void DelayShowGuide12() {
        // Flag 12 is set and saved when the tip appears, and its tap only hides the panel.
        guidePanel.SetVisible(true);
        guidePanel.updatePosAlphaGuid(Vector3.zero, null, backFunHide, false, false, Singleton<StringManager>.me.GetById(StringIndex.Name649));
        Utils.setGuideValue(12);
        guidePanel.IsSendSave = true;
        SendToSeverSave();
    }

    /// <summary>
    /// Shared dismiss handler for the grid guide dialogs, the last equip prompt and
    /// ActivityTextTips. It hides the panel and refreshes the guide on the enemy check panel.
    /// </summary>
    void backFun() {
        guidePanel.SetVisible(false);

        PanelManage.me.GetPanel<UiCheckTeam>(PanelID.GridEnemyCheck).GuideUpdate();
    }

    /// <summary>
    /// Dismiss handler that only hides the panel.
    /// </summary>
    void backFunHide() {
        guidePanel.SetVisible(false);
    }

    void backQualityFun() {
        guidePanel.SetVisible(false);

        PanelManage.me.GetPanel<UiListhero>(PanelID.HeroListPanel).OnGuideHandle();
    }

    /// <summary>
    /// Used on the GuideStep52 tap. It hides the panel and refreshes the card panel guide.
    /// </summary>
    void backCardFun() {
        guidePanel.SetVisible(false);

        PanelManage.me.GetPanel<UiCard>(PanelID.CardPanel).updateGuide();
    }

    /// <summary>
    /// Used on the HeroLevel2 tap. It runs the level-up handler, then refreshes the card panel
    /// guide.
    /// </summary>
    void BackUpCardLevel(UiCardMain cardpanel) {
        cardpanel.OnButtonUpgradeLevelClick(null);
        PanelManage.me.GetPanel<UiCard>(PanelID.CardPanel).updateGuide();
    }

    /// <summary>
    /// Returns null when the key was never registered.
    /// </summary>
    public GuideBase GetGuideNotForced(GuideNotForced eGuide) {
        // ContainsKey is tested before the indexer, so an unknown key gives null instead of an
        // exception.
        if (m_mapGuideNotForcedMgr.ContainsKey(eGuide)) {
            return m_mapGuideNotForcedMgr[eGuide];
        }
        return null;
    }

    /// <summary>
    /// Returns true when any cell of the current grid array holds the card id. An array with no
    /// entries returns false.
    /// </summary>
    private bool IsExsitCardIDFromGrid(int iCardId) {
        // Reads the shared grid array that ReGuideMain clears to 21 zeros and
        // GridInstanceSelectGodTab stores locally. The loop covers whatever length the array has.
        int[] iArrGridTemp = GameData.Ins.m_gridTempArr;
        //遍历81格子是否有要培养的卡id有的话就进入下条，没有提示玩家
        for (int i = 0; i < iArrGridTemp.Length; i++) {
            if (iArrGridTemp[i] == iCardId) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// FromGuideId is set before OnMenuClickHandle runs, so the value is already in place when the
    /// hero menu opens.
    /// </summary>
    public void GotoMainHeroBtn(int iCardID, string strContent = null) {
        UiMain _main1 = PanelManage.me.GetPanel<UiMain>(PanelID.MainPanel);
        guidePanel.updatePosAlpha(uiPositionTranslate(_main1.m_heroBtn), _main1.m_heroBtn,
            delegate {
                guidePanel.SetVisible(false);
                UiListHeroData.me.FromGuideId = iCardID;
                _main1.OnMenuClickHandle(_main1.m_heroBtn);
            }, strContent);
    }

    /// <summary>
    /// Passes the button itself to OnShowGodAnimation, whereas FirstGodAnimalTask passes null.
    /// </summary>
    public void GotoMainGodBtn(string strContent = null) {
        UiMain _main1 = PanelManage.me.GetPanel<UiMain>(PanelID.MainPanel);
        guidePanel.updatePosAlpha(uiPositionTranslate(_main1.m_GodBtn), _main1.m_GodBtn,
            delegate {
                guidePanel.SetVisible(false);
                _main1.OnShowGodAnimation(_main1.m_GodBtn);
            }, strContent);
    }

    public void ClickGodUpskillTag() {
        UiNewGodPanel godPanel = PanelManage.me.GetPanel<UiNewGodPanel>(PanelID.GodPanel);
        guidePanel.updatePosAlpha(uiPositionTranslate(godPanel.getUpSkillGuideBtn()), godPanel.getUpSkillGuideBtn(),
                delegate () {
                    guidePanel.SetVisible(false);
                    // The tag is stored in the god data before ShowGodTag redraws.
                    // ClickGodUpStarTag does the same with UpStar.
                    DataManager.getGodData().SetTag(GodTag.UpSkill);
                    godPanel.ShowGodTag();
                }, string.Empty);
    }

    public void ClickGodUpStarTag() {
        UiNewGodPanel godPanel = PanelManage.me.GetPanel<UiNewGodPanel>(PanelID.GodPanel);
        guidePanel.updatePosAlpha(uiPositionTranslate(godPanel.getUpStarGuideBtn()), godPanel.getUpStarGuideBtn(),
                delegate () {
                    guidePanel.SetVisible(false);
                    DataManager.getGodData().SetTag(GodTag.UpStar);
                    godPanel.ShowGodTag();
                }, string.Empty);
    }

    /// <summary>
    /// Overload without a card id, so FromGuideId is left as it is.
    /// </summary>
    public void GotoMainHeroBtn(string strContent) {
        UiMain _main1 = PanelManage.me.GetPanel<UiMain>(PanelID.MainPanel);
        guidePanel.updatePosAlpha(uiPositionTranslate(_main1.m_heroBtn), _main1.m_heroBtn,
            delegate {
                guidePanel.SetVisible(false);
                _main1.OnMenuClickHandle(_main1.m_heroBtn);
            }, strContent);
    }

    private void GotoMainInstanceBtn(string strContent) {
        UiMain _mainInstance = PanelManage.me.GetPanel<UiMain>(PanelID.MainPanel);
        guidePanel.updatePosAlpha(uiPositionTranslate(_mainInstance.m_instanceBtn), _mainInstance.m_instanceBtn,
            delegate {
                guidePanel.SetVisible(false);
                _mainInstance.OnShowInstance(null);
                // Every tap logs V13, but DataeyeStep records each value only once.
                Singleton<GuideManager>.me.DataeyeStep(GuideTypeData.V13);
            }, strContent);
    }

    private void GotoMainCallBtn(string strContent) {
        UiMain _main = PanelManage.me.GetPanel<UiMain>(PanelID.MainPanel);
        guidePanel.updatePosAlpha(uiPositionTranslate(_main.m_callBtn), _main.m_callBtn,
            delegate {
                guidePanel.SetVisible(false);
                _main.OnShowCall(null);
                // The tap logs analytics step V10 after opening the summon screen.
                Singleton<GuideManager>.me.DataeyeStep(GuideTypeData.V10);
            }, strContent);
    }

    /// <summary>
    /// The start button's tap calls NextClick and logs V15.
    /// </summary>
    private void GoToInstanceDescStartBtn() {
        UiInstanceDesc _instanceDesc = PanelManage.me.GetPanel<UiInstanceDesc>(PanelID.InstanceDescPanel);
        guidePanel.updatePosAlpha(uiPositionTranslate(_instanceDesc.m_battleStartBtn), _instanceDesc.m_battleStartBtn,
            delegate {
                guidePanel.SetVisible(false);
                _instanceDesc.NextClick(null);
                Singleton<GuideManager>.me.DataeyeStep(GuideTypeData.V15);
            }, string.Empty);
    }

    /// <summary>
    /// The tap starts the grid battle with OnBattleHandle and logs V17.
    /// </summary>
    private void GoToGrid1InstanceCloseBtn() {
        UIGrid1Instance _instanceGridBattle = PanelManage.me.GetPanel<UIGrid1Instance>(PanelID.GridInstancePanel);
        guidePanel.updatePosAlpha(uiPositionTranslate(_instanceGridBattle.m_close_Btn), _instanceGridBattle.m_close_Btn, 
            delegate {
                guidePanel.SetVisible(false);
                _instanceGridBattle.OnBattleHandle(null);
                Singleton<GuideManager>.me.DataeyeStep(GuideTypeData.V17);
            }, string.Empty);
    }

    /// <summary>
    /// The tap runs OnOneNumClickHandle and then refreshes the grid panel guide.
    /// </summary>
    private void GoToGrid1InstanceYiJianBtn(string strContent) {
        UIGrid1Instance _instanceGridBattle = PanelManage.me.GetPanel<UIGrid1Instance>(PanelID.GridInstancePanel);
        guidePanel.updatePosAlpha(uiPositionTranslate(_instanceGridBattle.objYiJian), _instanceGridBattle.objYiJian,
            delegate {
                guidePanel.SetVisible(false);
                _instanceGridBattle.OnOneNumClickHandle(null);
                _instanceGridBattle.updateGuide();
            }, strContent);
    }

    /// <summary>
    /// The item comes from GetGuideItem. When that returns null, uiPositionTranslate gives
    /// Vector3.one instead of throwing.
    /// </summary>
    private void GoToGrid1InstanceGuideItem(int iCardID, string strContent) {
        UIGrid1Instance _instanceGrid1 = PanelManage.me.GetPanel<UIGrid1Instance>(PanelID.GridInstancePanel);
        GameObject _goitem2 = _instanceGrid1.GetGuideItem(iCardID);
        guidePanel.updatePosAlpha(uiPositionTranslate(_goitem2), _goitem2,
            delegate {
                guidePanel.SetVisible(false);
                _instanceGrid1.GuideClickGridCard(_goitem2);
            }, strContent);
    }

    /// <summary>
    /// The tap enters the instance through m_passItem and logs V14.
    /// </summary>
    private void GoToInstancePassItem(string strContent) {
        UIInstance _instance = PanelManage.me.GetPanel<UIInstance>(PanelID.InstancePanel);
        guidePanel.updatePosAlpha(uiPositionTranslate(_instance.m_passItem), _instance.m_passItem,
            delegate {
                guidePanel.SetVisible(false);
                _instance.IntoInstance(_instance.m_passItem);
                Singleton<GuideManager>.me.DataeyeStep(GuideTypeData.V14);
            }, strContent);
    }

    /// <summary>
    /// The tap starts the battle and logs V18.
    /// </summary>
    private void GoToCheckTeamBattleBtn() {
        UiCheckTeam _instanceRealGridBattle = PanelManage.me.GetPanel<UiCheckTeam>(PanelID.GridEnemyCheck);
        guidePanel.updatePosAlpha(uiPositionTranslate(_instanceRealGridBattle.m_battle_Btn), _instanceRealGridBattle.m_battle_Btn,
            delegate {
                guidePanel.SetVisible(false);
                _instanceRealGridBattle.StartBattle(null);
                Singleton<GuideManager>.me.DataeyeStep(GuideTypeData.V18);
            }, string.Empty);
    }

    /// <summary>
    /// No analytics are logged here; the win panel's next handler runs on tap.
    /// </summary>
    private void GoToWinNextBtn() {
        UiWin _winBack1 = PanelManage.me.GetPanel<UiWin>(PanelID.BattleWinPanel);
        guidePanel.updatePosAlpha(uiPositionTranslate(_winBack1.btnNext), _winBack1.btnNext,
            delegate {
                guidePanel.SetVisible(false);
                _winBack1.OnNextClick(null);
            }, string.Empty);
    }

    /// <summary>
    /// GetAppointHero looks up the list item for the card id. A null item still gets Vector3.one as
    /// its position.
    /// </summary>
    public void GoToListheroAppointHero(int iCardID) {
        UiListhero _heroList1 = PanelManage.me.GetPanel<UiListhero>(PanelID.HeroListPanel);

        GameObject _guideItem = _heroList1.GetAppointHero(iCardID);
        guidePanel.updatePosAlpha(uiPositionTranslate(_guideItem), _guideItem,
            delegate {
                guidePanel.SetVisible(false);
                _heroList1.HeroClick(_guideItem);
            }, string.Empty);
    }

    /// <summary>
    /// Same as GoToListheroAppointHero, but the item is chosen by its index in the list.
    /// </summary>
    public void GotoListHeroByIndex(int index) {
        UiListhero _heroList1 = PanelManage.me.GetPanel<UiListhero>(PanelID.HeroListPanel);

        GameObject _guideItem = _heroList1.getHeroItemByIndex(index);
        guidePanel.updatePosAlpha(uiPositionTranslate(_guideItem), _guideItem,
            delegate {
                guidePanel.SetVisible(false);
                _heroList1.HeroClick(_guideItem);
            }, string.Empty);
    }

    /// <summary>
    /// Used by the CardQualityupBackInstance step and by HeroListBackGuide.
    /// </summary>
    private void GoToListheroCloseBtn() {
        UiListhero _callBack = PanelManage.me.GetPanel<UiListhero>(PanelID.HeroListPanel);
        guidePanel.updatePosAlpha(uiPositionTranslate(_callBack.m_guideCloseBtn), _callBack.m_guideCloseBtn,
            delegate {
                guidePanel.SetVisible(false);
                _callBack.CloseViewByGuide();
            }, string.Empty);
    }

    /// <summary>
    /// FromGuideId is set on tap, before OnMenuCardClick opens the card list.
    /// </summary>
    public void GoToQuickCardBtn(int iCardID, string strContent) {
        UIQuickMenu _quick2 = PanelManage.me.GetPanel<UIQuickMenu>(PanelID.QuickMenu);
        guidePanel.updatePosAlpha(uiPositionTranslate(_quick2.mMenuCardBtn), _quick2.mMenuCardBtn, delegate {
            guidePanel.SetVisible(false);
            UiListHeroData.me.FromGuideId = iCardID;
            _quick2.OnMenuCardClick(null);
        }, strContent);
    }

    /// <summary>
    /// step is forwarded unchanged to closeViewByGuide. Callers of this helper pass 0 or 1.
    /// </summary>
    private void GoToUiCardBackBtn(string strContent, int step) {
        UiCard panelCard = PanelManage.me.GetPanel<UiCard>(PanelID.CardPanel);
        guidePanel.updatePosAlpha(uiPositionTranslate(panelCard.m_backBtn), panelCard.m_backBtn,
            delegate {
                guidePanel.SetVisible(false);
                panelCard.closeViewByGuide(step);
            }, strContent);
    }

    private void GoToUiCardJinJieBtn() {
        UiCard panelCard = PanelManage.me.GetPanel<UiCard>(PanelID.CardPanel);
    }

    /// <summary>
    /// Highlights the close button of the quality success panel, and the tap closes it through
    /// CloseViewByGuide.
    /// </summary>
    private void GoToUiUpQualitySuccessCloseBtn(string strContent) {
        UiUpQualitySuccess panelHeroList = PanelManage.me.GetPanel<UiUpQualitySuccess>(PanelID.QualitySuccessPanel);
        guidePanel.updatePosAlpha(uiPositionTranslate(panelHeroList.guideCloseBtn), panelHeroList.guideCloseBtn,
            delegate {
                guidePanel.SetVisible(false);
                panelHeroList.CloseViewByGuide();
            }, strContent);
    }

    /// <summary>
    /// The index picks both the highlighted object and the GuideDo action. text may be null.
    /// </summary>
    public void GoToCardAdvancePanel(int index, string text = null) {
        UI.UiCard _cardQuality = PanelManage.me.GetPanel<UI.UiCard>(PanelID.CardPanel);
        guidePanel.updatePosAlpha(uiPositionTranslate(_cardQuality.m_cardQualityPanel.getGuideObjPos(index)),
            _cardQuality.m_cardQualityPanel.getGuideObjPos(index), 
            delegate {
                guidePanel.SetVisible(false);
                _cardQuality.m_cardQualityPanel.GuideDo(index);
            }, text);
    }

    void ClickTuPoBtnClick() {
        UiCardAdvancedPanel panel = PanelManage.me.GetPanel<UiCardAdvancedPanel>(PanelID.UICardAdvancedPanel);
        // commons is looked up by UiAdvancedType.TuPo and cast with as, which gives null when the
        // entry is of another type.
        UiCardAdvancedCommon adCommon = panel.commons[UiAdvancedType.TuPo] as UiCardAdvancedCommon;

        guidePanel.updatePosAlpha(uiPositionTranslate(adCommon.btnTupo), adCommon.btnTupo, 
            delegate
            {
                guidePanel.SetVisible(false);
                adCommon.OnTuPoClick(null);
            }, null);
    }

    /// <summary>
    /// index is used directly on advItems, both for the highlight and for the tap.
    /// </summary>
    public void ClickTianFuItem(int index) {
        UiCardAdvancedPanel panel = PanelManage.me.GetPanel<UiCardAdvancedPanel>(PanelID.UICardAdvancedPanel);
        UiCardAdvBaseInfo adCommon = panel.baseInfoCommon;

        guidePanel.updatePosAlpha(uiPositionTranslate(adCommon.advItems[index].Root), adCommon.advItems[index].Root,
            delegate
            {
                guidePanel.SetVisible(false);
                adCommon.advItems[index].OnItemClick(null);
            }, null);
    }

    /// <summary>
    /// step is forwarded unchanged to GuideClosePanel. Callers here pass 0 or 2.
    /// </summary>
    void FromCardAdcancePanelBacktoInstance(int step) {
        UiCardAdvancedPanel adcancePanel = PanelManage.me.GetPanel<UiCardAdvancedPanel>(PanelID.UICardAdvancedPanel);
        guidePanel.updatePosAlpha(uiPositionTranslate(adcancePanel.getCloseBtn()), adcancePanel.getCloseBtn(),
            delegate {
                guidePanel.SetVisible(false);
                adcancePanel.GuideClosePanel(step);
            }, null);
    }

    /// <summary>
    /// Highlights the quality button in the CardQuality entry of commons.
    /// </summary>
    void ClickCardUpQualityBtn() {
        UiCardAdvancedPanel panel = PanelManage.me.GetPanel<UiCardAdvancedPanel>(PanelID.UICardAdvancedPanel);
        UiCardQualityCommon adCommon = panel.commons[UiAdvancedType.CardQuality] as UiCardQualityCommon;

        guidePanel.updatePosAlpha(uiPositionTranslate(adCommon.qualityBtn), adCommon.qualityBtn,
            delegate
            {
                guidePanel.SetVisible(false);
                adCommon.OnBtnClick(null);
            }, null);
    }

    /// <summary>
    /// Tab toggle 1 is paired with UiAdvancedType.Strengthen, and ClickTianFuEnchantTag pairs
    /// toggle 2 with Enchant.
    /// </summary>
    void ClickTianFuStrengthTag() {
        UiCardAdvancedPanel adcancePanel = PanelManage.me.GetPanel<UiCardAdvancedPanel>(PanelID.UICardAdvancedPanel);
        guidePanel.updatePosAlpha(uiPositionTranslate(adcancePanel.tabToggles[1].gameObject),
            adcancePanel.tabToggles[1].gameObject,
            delegate {
                guidePanel.SetVisible(false);

                adcancePanel.UpdateTag(UiAdvancedType.Strengthen);
                adcancePanel.UpdateTabState();
            }, null);
    }

    public void ClickTianFuEnchantTag() {
        UiCardAdvancedPanel adcancePanel = PanelManage.me.GetPanel<UiCardAdvancedPanel>(PanelID.UICardAdvancedPanel);
        guidePanel.updatePosAlpha(uiPositionTranslate(adcancePanel.tabToggles[2].gameObject),
            adcancePanel.tabToggles[2].gameObject,
            delegate {
                guidePanel.SetVisible(false);

                adcancePanel.UpdateTag(UiAdvancedType.Enchant);
                adcancePanel.UpdateTabState();
            }, null);
    }

    /// <summary>
    /// Unlike most helpers, this one sets a guide flag on tap.
    /// </summary>
    public void ClickCardFuMo() {
        UiCardAdvancedPanel panel = PanelManage.me.GetPanel<UiCardAdvancedPanel>(PanelID.UICardAdvancedPanel);
        UiCardFuMoCommon fumoCommon = panel.commons[UiAdvancedType.Enchant] as UiCardFuMoCommon;

        guidePanel.updatePosAlpha(uiPositionTranslate(fumoCommon.getObjGuide()), fumoCommon.getObjGuide(), 
            delegate {
                guidePanel.SetVisible(false);
                fumoCommon.OnClickFmBtn(null);
                // The flag number is the numeric value of GuideNotForced.GuideEnchant, so this
                // flag and that optional guide key use the same number.
                Utils.setGuideValue((int)GuideNotForced.GuideEnchant);
                SendToSeverSave();
            }, Singleton<StringManager>.me.GetById(StringIndex.Name1304));

        guidePanel.IsSendSave = true;
    }

    void ClickTianFuStrength() {
        UiCardAdvancedPanel panel = PanelManage.me.GetPanel<UiCardAdvancedPanel>(PanelID.UICardAdvancedPanel);
        UiCardEnhanceCommon adCommon = panel.commons[UiAdvancedType.Strengthen] as UiCardEnhanceCommon;

        guidePanel.updatePosAlpha(uiPositionTranslate(adCommon.getOBJGuide()), adCommon.getOBJGuide(), 
            delegate
            {
                guidePanel.SetVisible(false);
                // The strengthen data's red point flag is cleared before the one-click handler
                // runs.
                DataManager.getUiCardAdvancedData().getStrengthenData().isUpdateRedPoint = false;
                adCommon.OnOneClick(null);
            }, null);
    }

    /// <summary>
    /// Highlights the upstar view's guide object, and the tap runs OnUpstarHandle. Used by
    /// GuideStep104.
    /// </summary>
    void ClickCardUpStar() {
        UICardUpstarView upstarPanel = PanelManage.me.GetPanel<UICardUpstarView>(PanelID.UICardUpstarView);
        guidePanel.updatePosAlpha(uiPositionTranslate(upstarPanel.getGuideObj()), upstarPanel.getGuideObj(),
            delegate
            {
                guidePanel.SetVisible(false);
                upstarPanel.OnUpstarHandle(null);
            }, null);
    }
    #endregion

    #region dateeye统计
    /// <summary>
    /// The PlayerPrefs key holds the reached analytics steps as a comma-separated list, for example
    /// "10,11,13".
    /// </summary>
    private string playerPrefsName = "dataeyeStepSave";
    public void DataeyeStep(GuideTypeData step) {
        string stepStr = string.Empty;
        string stepTar = string.Empty;
        // The enum's numeric value is what gets stored, written as a decimal number.
        int stepValue = (int)step;
        // On first use an empty value is written so the key exists.
        if (PlayerPrefs.HasKey(playerPrefsName)) {
            stepStr = PlayerPrefs.GetString(playerPrefsName);
        } else {
            PlayerPrefs.SetString(playerPrefsName, stepStr);
        }

        // Each step is recorded only once. With "10,11" stored and step 13 reached, the saved
        // value becomes "10,11,13".
        if (!IsExit(stepStr, stepValue)) {
            if(stepStr.Equals(string.Empty)) {
                stepStr = stepValue.ToString();
            } else {
                stepStr = stepStr + "," + stepValue;
            }

            // Written back only when a new value was added, so reaching the same step again leaves
            // the key unchanged.
            PlayerPrefs.SetString(playerPrefsName, stepStr);
        }
    }

    /// <summary>
    /// Returns true when tar is one of the comma-separated numbers in str. int.Parse throws on any
    /// entry that is not an integer.
    /// </summary>
    private bool IsExit(string str, int tar) {
        // An empty stored string means no step has been recorded yet.
        if(str.Equals(string.Empty)) {
            return false;
        } else {
            // Each comma-separated entry is parsed and compared in turn, and the first match
            // returns true.
            string[] array = str.Split(',');
            for(int i = 0; i < array.Length; i++) {
                if(int.Parse(array[i]) == tar) {
                    return true;
                }
            }
        }

        return false;
    }
    #endregion

    #region 销毁步骤指针，重新跑一次

    /// <summary>
    /// Only ClickFunc is reset to 0 before saving. stepCount and the other guide values are left as
    /// they are.
    /// </summary>
    public void ActiveGuideReset() {
        // Resets ClickFunc on the player's guide data. SendToSeverSave then sends it as
        // "clickfunc" along with the current stepCount.
        Net.Data.GuideData guideData = Singleton<UserData>.me.player.Guide;
        guideData.ClickFunc = 0;
        SendToSeverSave();
    }

    #endregion
}
