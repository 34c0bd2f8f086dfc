/*
 * Scripts an ending cutscene for a staged battle as a timed sequence, with OnUpdate polling each
 * TimePoint and the switchSceneOver Counter. The constructor arms only the UI-hiding point, so
 * story 101 plays first. When it ends, OnPlayStoryOver schedules the run, music, shake and turn
 * steps. The music step starts story 102, and the sequence moves on only after both that story has
 * ended and the turn step has fired, in either order. SwitchState then rebuilds the battle scene
 * and sets m_bIsEnd.
 */
using System;
using UnityEngine;

namespace BattleClient
{
    public class StoryOperaBanchOverFakeOne : StoryOperaCtrl
    {
        #region Fields

        /// <summary>
        /// Set by OnPlayStoryOver2 and RoleTowardLeft respectively; whichever of the two callbacks
        /// comes second triggers OnSwitchOver.
        /// </summary>
        private bool          m_bEndStory2;
        private bool          m_bEndTime;
        private readonly TimePoint  timeToHideUi    = new TimePoint();

        #endregion

        #region  Constructors

        public StoryOperaBanchOverFakeOne(StoryOperaType eType) : base(eType)
        {
            // Reset(0f) lets the first update hide the UI and start story 101; the other points
            // are disabled until that story ends.
            timeToHideUi.Reset(0f);

            ReSetAllTimePoint();
        }

        #endregion

        #region  Operations

        public override void OnUpdate()
        {
            if (timeToHideUi.Try())
            {
                HideUi();
                // OnPlayStoryOver is passed as the finish callback, so the remaining steps are
                // armed only once story 101 is over.
                ClientPlaystory.PlayFakeBattleStory(101, OnPlayStoryOver);
            }

            if (timeToMoveRight.Try())
            {
                RoleMoveRight();
            }

            if (timeToRolePlayMusic.Try())
            {
                RolePlayMusic();
            }

            if (timeToRolePlayShake.Try())
            {
                RolePlayShake();
            }

            if (timeToRoleTowardLeft.Try())
            {
                RoleTowardLeft();
            }

            if (switchSceneOver.Try())
            {
                SwitchState();
            }
        }

        /// <summary>
        /// Field initializers run before the constructor body wherever they appear in the class, so
        /// ReSetAllTimePoint can already disable these fields.
        /// </summary>
        private readonly TimePoint  timeToMoveRight         = new TimePoint();
        private readonly TimePoint  timeToRolePlayMusic     = new TimePoint();
        private readonly TimePoint  timeToRolePlayShake     = new TimePoint();
        private readonly TimePoint  timeToRoleTowardLeft    = new TimePoint();
        private readonly TimePoint  timeToSwitchScene       = new TimePoint();
        private readonly Counter               switchSceneOver = new Counter();

        private void ReSetAllTimePoint()
        {
            timeToMoveRight.Disable();
            timeToRolePlayMusic.Disable();
            timeToRolePlayShake.Disable();
            timeToRoleTowardLeft.Disable();
            switchSceneOver.Disable();
        }

        private void OnPlayStoryOver()
        {
            //角色跑向右方
            timeToMoveRight.Reset(1f);
            // The delays passed are 1, 2.5, 5 and 7 (5 + 2), setting the order move, music, shake,
            // turn.
            timeToRolePlayMusic.Reset(2.5f);
            timeToRolePlayShake.Reset(5f);
            timeToRoleTowardLeft.Reset(5f + 2f);
            // switchSceneOver is disabled again here; only OnSwitchOver re-arms it.
            switchSceneOver.Disable();
        }

        public void SwitchScene()
        {
            Debuger.Log("StoryOperaBanchOverNormal.SwitchScene:");
            LerpTransform l = BattleClientScene.GetInstance().objRoleDefinePos.GetComponent<LerpTransform>();

            if (l)
            {
                UnityEngine.Object.Destroy(l);
            }

            UnityEngine.Object.Destroy(BattleClientScene.GetInstance().objMonsterDefinePos);
            BattleClientScene.GetInstance().objMonsterDefinePos = null;
            OnSwitchOver();

            // The model of roles[1] gets its local rotation zeroed when that role is present.
            ClientRole monster = Singleton<BattleClient>.me.roles[1];
            if (null != monster)
            {
                monster.realmodel.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
            }
        }

        #region  规范化写法
        public void OnSwitchOver()
        {
            // Arms the Counter that OnUpdate polls; when it fires, SwitchState runs.
            switchSceneOver.Reset(2);
        }

        public void SwitchState()
        {
            // The current battle is shut down and the mask hidden first; the scene, battle state
            // and config are then rebuilt for the current battle type before m_bIsEnd marks this
            // opera finished.
            Singleton<BattleClient>.me.LeaveBattleShutDown();
            UIMask.GetInstance().HideMask(1.0f, 0f);
            BattleClientScene.GetInstance().InitBattleScene(Singleton<BattleClient>.me.currentBattleData.battleType);
            Singleton<BattleClient>.me.InitForBattleWhenLoadSceneOver();
            BattleClientSystem.GetInstance.InitBattleConfigAndUI(false);
            m_bIsEnd = true;
        }

        #endregion

        private void RoleMoveRight()
        {
            BattleClientScene bcScene = BattleClientScene.GetInstance();

            ClientRole roleSel = Singleton<BattleClient>.me.roles[1];
            if (null != roleSel)
            {
                // roles[1] runs from the PlayerIndex1 station to MonsterIndex1 over 1 s, using a
                // world-space tween that follows the time scale.
                roleSel.AddPlayAnim("run", 1, 0);
                RoleReset.Begin(roleSel, 0, false);

                Transform trStartPos = bcScene.GetRoleTransform(BattleInterface.Stations.PlayerIndex1);
                Transform trEndPos = bcScene.GetRoleTransform(BattleInterface.Stations.MonsterIndex1);
                TweenPosition twpos = roleSel.model.AddComponent<TweenPosition>();
                twpos.from = trStartPos.position;
                twpos.to = trEndPos.position;
                twpos.duration = 1f;
                twpos.worldSpace = true;
                twpos.ignoreTimeScale = false;
            }

            ClientRole roleMosn = Singleton<BattleClient>.me.roles[10];
            if (null != roleMosn)
            {
                // roles[10] is turned 90° about y and runs from MonsterIndex1 to the scene's
                // trsEndPos over 1.5 s.
                roleMosn.realmodel.transform.localRotation = Quaternion.Euler(0f, 90f, 0f);
                roleMosn.AddPlayAnim("run", 1.5f, 0);
                
                Transform trStartPos = bcScene.GetRoleTransform(BattleInterface.Stations.MonsterIndex1);
                Transform trEndPos = bcScene.trsEndPos;
                TweenPosition twpos = roleMosn.model.AddComponent<TweenPosition>();
                twpos.from = trStartPos.position;
                twpos.to = trEndPos.position;
                twpos.duration = 1.5f;
                twpos.worldSpace = true;
                twpos.ignoreTimeScale = false;
            }

        }

        private void RoleTowardLeft()
        {
            m_bEndTime = true;
            // Both flags must be set; this check and the one in OnPlayStoryOver2 make the switch
            // wait for whichever event finishes last.
            if (m_bEndStory2  && m_bEndTime)
            {
                OnSwitchOver();
            }
        }

        private  void RolePlayMusic()
        {
            string audioPath = "Audios/cutin/1001_1";
            SingletonMonoBehaviour<AudioManager>.me.Play(audioPath, AudioManager.ChannelName.Cutin, false, true);

            // Story 102 starts here and the role in slot 10 is disabled; OnPlayStoryOver2 records
            // the end of the story.
            ClientPlaystory.PlayFakeBattleStory(102, OnPlayStoryOver2);

            ClientRole roleMosn = Singleton<BattleClient>.me.roles[10];
            if (null != roleMosn)
            {
                roleMosn.SetEnable(false);
            }
        }

        private void RolePlayShake()
        {
            CameraShakeClient.Begin(Camera.main.gameObject, CameraShakeClient.Waveform.SineWave, 0f, 1f, 10f, 0.3f, 0f);
        }

        private void OnPlayStoryOver2()
        {
            m_bEndStory2 = true;

            if (m_bEndStory2 && m_bEndTime)
            {
                OnSwitchOver();
            }
        }

        #endregion
    }
}
