/*
 * Runs the opening sequence of a normal battle wave as a frame-driven state that StoryOperaManage
 * ticks through OnUpdate. Countdown timers set in the constructor fire the party walk-in, the
 * monster spawn effects, monster appearance and then the hero-show or story step. When the story
 * ends, or none is played, OnPlayStoryOver arms two more timers that show the battle UI and then
 * call LeaveState. LeaveState sets the end flag that the manager polls. The battle speed is forced
 * to normal while the story plays and restored afterwards.
 */
using System;
using UnityEngine;
using UI;
using DataMgr;
using Client.Data;
using BattleClient;
using Client;
using BattleInterface;
namespace BattleClient
{
    public class StoryOperaBanchStartNormal : StoryOperaCtrl
    {
        /// <summary>
        /// Each TimePoint is polled once per OnUpdate through Try; Reset arms it with a delay and
        /// Disable keeps it from firing.
        /// </summary>
        TimePoint timeToShowUi = new TimePoint();
        TimePoint timeToRoleMove = new TimePoint();
        TimePoint timeToPlayStory = new TimePoint();
        TimePoint timeToMonsterEffectOccur = new TimePoint();
        TimePoint timeToMosterOccur = new TimePoint();
        TimePoint timeToShowHalo = new TimePoint();
        TimePoint timeToLeaveState = new TimePoint();
	
        /// <summary>
        /// Stays false until the story step completes, and blocks the UI and leave timers until
        /// then.
        /// </summary>
        bool hasFinishStory;
        /// <summary>
        /// Battle speed saved by StartPlayStory and restored by OnPlayStoryOver.
        /// </summary>
        BattleAccelerate m_eCurAccelerate;
	/// <summary>
	/// Every timer is disabled first and only five are re-armed, so the UI and leave timers stay
	/// idle until OnPlayStoryOver. The delays in order of value are role move 0.1, monster effect
	/// 2, monster appearance 2.5, halo 3 and story 3.1.
	/// </summary>
	public StoryOperaBanchStartNormal(StoryOperaType eType)
            : base(eType)
        {
            ReSetAllTimePoint();            
            hasFinishStory = false;
            HideUi();
            timeToRoleMove.Reset(0.1f);
            timeToPlayStory.Reset(3.1f);
            timeToMonsterEffectOccur.Reset(2f);
            timeToMosterOccur.Reset(2.5f);
            timeToShowHalo.Reset(3f);
        }
        public override void OnUpdate()
        {
            // Checked on every update; the story step runs after the monsters are set up, because
            // its delay of 3.1 is the largest.
            if (timeToPlayStory.Try())
            {
                ProcessHeroShow();
            }
            if (timeToRoleMove.Try())
            {
                RoleMove();
            }
            if (timeToMonsterEffectOccur.Try())
            {
                MonsterEffectOccur();
            }
            // Runs every frame, not behind a timer, so the dialog buttons are re-applied for as
            // long as this state is active.
            SetBtnShow();
            if (timeToMosterOccur.Try())
            {
                MosterOccur();
            }

            // The steps below must wait until OnPlayStoryOver has armed their timers.
            if (!hasFinishStory)
            {
                return;
            }
            if (timeToShowUi.Try())
            {
                ShowUIBattle();
            }
            if (timeToLeaveState.Try())
            {
                // A KOF battle is told that round 1 starts before the state ends.
                if (Singleton<BattleClient>.me.battleType == BattleInterface.BattleType.BattleType_KOF)
                {
                    (PanelManage.me.GetPanel<UIBattleKOFClient>(PanelID.BattleKOFPanelClient)).SetRoundStart(1);
                }
                LeaveState();
            }
        }
        /// <summary>
        /// Disables all seven timers, including the two that only OnPlayStoryOver re-arms.
        /// </summary>
        void ReSetAllTimePoint()
        {
            timeToRoleMove.Disable();
            timeToPlayStory.Disable();
            timeToMonsterEffectOccur.Disable();
            timeToMosterOccur.Disable();
            timeToShowHalo.Disable();
            timeToShowUi.Disable();
            timeToLeaveState.Disable();
        }
        void StartPlayStory()
        {
            m_eCurAccelerate = Singleton<BattleClient>.me.currentAccelerate;
            Singleton<BattleClient>.me.SetAccelerate(BattleAccelerate.BattleAccelerate_Normal);
            // PlayInstanceStroy takes the zero-based wave index, so wave 1 passes 0. A false
            // return means no story is played; the flag then becomes true here and the callback is
            // invoked directly.
            hasFinishStory = !ClientPlaystory.PlayInstanceStroy(Singleton<BattleClient>.me.banch - 1, OnPlayStoryOver);
            // The direct call gives the no-story path the same ending as a played story: the UI
            // and leave timers are armed and the speed is restored.
            if (hasFinishStory)
            {
                OnPlayStoryOver(new ActionObject());
            }
        }
        void OnPlayStoryOver(ActionObject actObj)
        {
            // The UI is shown after 0.1, and the state is left after 0.5.
            timeToShowUi.Reset(0.1f);
            timeToLeaveState.Reset(0.5f);
            hasFinishStory = true;
            Singleton<BattleClient>.me.SetAccelerate(m_eCurAccelerate);
        }
        public void SetBtnShow()
        {
            // The true branch runs only when the guide step count is 2 or more; at 1 the dialog's
            // buttons are left as they are.
            if (Singleton<GuideManager>.me.stepCount - 1 > 0)
            {
                PanelManage.me.GetPanel<UiDialogCommon>(PanelID.DialogPanel).passBtn.SetActive(false);
                PanelManage.me.GetPanel<UiDialogCommon>(PanelID.DialogPanel).passBtn2.SetActive(true);
            }
        }
        void RoleMove()
        {
            // In the Thousand Layers Tower, trsRolePos is passed as both start and end with zero
            // duration, so the party is not walked in from trsBeginPos.
            if (Singleton<BattleClient>.me.battleType == BattleType.BattleType_ThousandLayersTower)
                LerpTransform.Begin(BattleClientScene.GetInstance().objRoleDefinePos,
                    BattleClientScene.GetInstance().trsRolePos, 
                    BattleClientScene.GetInstance().trsRolePos, 0, 0, true);
            else
            {
                // The run lasts from the role move until the monster effects start; with delays
                // 0.1 and 2 that is 1.9.
                float delay = timeToMonsterEffectOccur.delay - timeToRoleMove.delay;
                RoleMove(delay, true);
            }
            
        }
        public void EndState()
        {
            m_bIsEnd = true;
        }
        private void ShowHeroShow(int iMonsterID, UiBattleHeroShowData dataBattleHeroShow)
        {
            MonsterGroupData monData = Singleton<Table<MonsterGroupData>>.me.GetById(iMonsterID);
            if (monData != null && monData.BossShow != 0)
            {
                // Monster slots start at roles index 9, and Boss1 counts from 1, so Boss1 = 1 maps
                // to index 9 and Boss1 = 3 maps to index 11.
                int index = 9 + monData.Boss1 - 1;
                ClientRole role = Singleton<BattleClient>.me.roles[index];
                if (role != null)
                {
                    // The story does not start here; StartPlayStory is handed to the hero-show
                    // data as its action.
                    dataBattleHeroShow.SetAction(this.StartPlayStory);
                    // The boss marker position is only set when both the model and the UI camera
                    // exist, because GetRoleScreenPos needs both.
                    if(role.model!=null && UICamera.currentCamera!=null)
                    {
                        Vector3 pos = GetRoleScreenPos(role);
                        dataBattleHeroShow.setHeroVec(pos);
                    }
                    UiBattleHeroShowPanel panel = PanelManage.me.GetPanel<UiBattleHeroShowPanel>(PanelID.BattleHeroShow);
                    panel.SetVisible(true);
                }
                else
                {
                    // If the configured boss slot is empty, the hero show is skipped and the story
                    // starts at once, so the sequence still reaches its end.
                    Debuger.LogWarning("Error ShowHeroShow:iMonsterID(" + iMonsterID + "),monData.BossShow(" + monData.BossShow + ")");
                    StartPlayStory();
                }

            }
            else
            {
                StartPlayStory();
            }
        }
        public override void LeaveState()
        {
            // Removes the LerpTransform that RoleMove may have left on the role anchor, then marks
            // the state ended so IsEndStoryOpera returns true.
            LerpTransform lerpIns = BattleClientScene.GetInstance().objRoleDefinePos.GetComponent<LerpTransform>();
            if (lerpIns != null)
            {
                UnityEngine.Object.Destroy(lerpIns);
            }
            EndState();
        }
        Vector3 GetRoleScreenPos(ClientRole role)
        {
            // The marker uses the model's w_top child, a point above the model.
            Vector3 posWord = role.realmodel.transform.FindChild("w_top").position;
            Vector3 posScreen = BattleClientScene.GetInstance().GetBattleCamera().WorldToScreenPoint(posWord);
            // The battle camera's screen point is mapped back through the NGUI camera into UI
            // world space, with z zeroed so it sits on the UI plane.
            Vector3 posNGUI = UICamera.currentCamera.ScreenToWorldPoint(posScreen);
            posNGUI.z = 0f;
            return posNGUI;
        }

        //从开启战斗到主界面第一条剧情展示的动画
        void ProcessHeroShow()
        {
            // When a BattleClientDebug instance exists, the hero show is skipped.
            if(BattleClientDebug.GetInstance()!=null)
            {
                StartPlayStory();
                return;
            }
            // Battle ids combine instance and wave: instance 12, wave 3 gives 12 * 10 + 3 = 123.
            int iBattlenceId = GameData.Ins.currentInsanceId * 10 + Singleton<BattleClient>.me.banch;
            var dataBattleHeroShow = DataManager.getBattleHeroShowData();
            // The English release never shows the hero; other releases ask the hero-show table for
            // this battle id.
            bool bIsShowHero = Game.Ins.eReleaseVersion == global::EReleaseVersion.ENGLISH ? false : dataBattleHeroShow.IsShowHero(iBattlenceId);
            if (bIsShowHero)
            {
                ShowHeroShow(iBattlenceId, dataBattleHeroShow);
            }
            else
            {
                StartPlayStory();
            }
        }
    }
}
