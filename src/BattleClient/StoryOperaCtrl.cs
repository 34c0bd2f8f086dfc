/*
 * Base class for the scripted sequences that run at the start and end of a battle wave. It holds
 * the end flag that StoryOperaManage polls. It also holds the shared steps subclasses call from
 * their OnUpdate: moving the party, spawning and revealing monsters, rotating roles, and switching
 * the battle UI and HP bars. The helpers read the role array of the BattleClient singleton, where
 * slots 0–5 hold the party and slots 9–14 hold the monsters.
 */
using System;
using UI;
using DataMgr;
using Client.Data;
using Client;
using UnityEngine;
using BattleClient;
namespace BattleClient
{
    public class StoryOperaCtrl
    {
        public StoryOperaType m_eType;
        /// <summary>
        /// Set by LeaveState; once true, the manager treats the sequence as finished.
        /// </summary>
        public bool m_bIsEnd;
        public StoryOperaCtrl(StoryOperaType eType)
        {
            m_eType = eType;
            m_bIsEnd = false;
        }

        public virtual void OnUpdate()
        {
            
        }
        public bool IsEndStoryOpera()
        {
            return m_bIsEnd;
        }
        public void MosterOccur()
        {
            // Only monster slots 9–14 are visited. Monsters in battle get their model made
            // visible, and any others are hidden.
            for (int i = 0; i < 6; ++i)
            {
                int index = 9 + i;
                ClientRole role = Singleton<BattleClient>.me.roles[index];
                if (role != null)
                {
                    if (role.isInBattle)
                    {
                        role.SetMask(RoleMask.ModelVisible);
                        // Only bosses get the station-based monster effect switched on.
                        if (role.data.IsBoss)
                        {
                            BattleClientScene.GetInstance().SetMonsterEffectVisable(role.statioin, true);
                        }
                    }
                    else
                    {
                        role.ClearMask(RoleMask.ModelVisible);
                    }
                }
            }
            // From wave 2 on, the battle client also processes its reserve data for the wave.
            if (Singleton<BattleClient>.me.banch>1)
            {
                Singleton<BattleClient>.me.ProcessBanchReserveOutDatas();
            }
        }
        public void ShowUIBattle()
        {
            // KOF battles only show their own panel. Other types show the standard panel, refresh
            // its role icons and rebuild the HP bars.
            if (Singleton<BattleClient>.me.battleType == BattleInterface.BattleType.BattleType_KOF)
            {
                PanelManage.me.getPanelById(PanelID.BattleKOFPanelClient).SetVisible(true);
            }
            else
            {
                UIBelvaVexClient panle = PanelManage.me.GetPanel<UIBelvaVexClient>(PanelID.BattlePanelClient);
                panle.SetVisible(true);
                panle.UpdateRoleIconsInit();
                ShowHp();

            }
        }
        private void ShowHp()
        {
            // All HP bars are cleared before every non-null role is bound again, so roles from an
            // earlier wave keep no bars.
            UIHpBar.ResetAll();
            for (int i = 0; i < Singleton<BattleClient>.me.roles.Length; ++i)
            {
                ClientRole role = Singleton<BattleClient>.me.roles[i];
                if (role != null)
                {
                    UIHpBar.SetRole(role);
                    UIHpBar.SetRoleBuffs(role);
                }
            }
        }
        public void RoleMove(float fDuation, bool bIsStart)
        {
            // Only the six party slots (0–5) play the run animation.
            for (int i = 0; i < 6; ++i)
            {
                ClientRole role = Singleton<BattleClient>.me.roles[i];
                if (role != null)
                {
                    // The run animation lasts for the whole move duration, so the party runs for
                    // as long as the anchor moves.
                    role.AddPlayAnim("run", fDuation, 0);
                    RoleReset.Begin(role, 0, false, 1);
                }
            }
            BattleClientScene scene = BattleClientScene.GetInstance();
            // The anchor moves from trsBeginPos to trsRolePos when bIsStart is true, and from
            // trsRolePos to trsEndPos when it is false.
            if (bIsStart)
            {
                LerpTransform.Begin(scene.objRoleDefinePos, scene.trsBeginPos, scene.trsRolePos, fDuation, 0, true);
            }
            else
            {
                LerpTransform.Begin(scene.objRoleDefinePos, scene.trsRolePos, scene.trsEndPos, fDuation, 0, true);
            }
        }

        public void MonsterEffectOccur()
        {
            // For each monster in battle, the spawn effect plays at its model position, with 3
            // passed as its duration.
            for (int i = 0; i < 6; ++i)
            {
                int index = 9 + i;
                ClientRole role = Singleton<BattleClient>.me.roles[index];
                if (role != null)
                {
                    if (role.isInBattle)
                    {
                        Singleton<BattleClient>.me.GetEffectManager().PlayEffect("s_guai_chusheng", role.model.transform.position, Quaternion.identity, 3f, "Effects/s_buff/");
                    }
                }
            }
        }

        public virtual void LeaveState()
        {
            // Removes any leftover LerpTransform on the role anchor, so a move still in progress
            // does not outlast the sequence.
            LerpTransform lerpIns = BattleClientScene.GetInstance().objRoleDefinePos.GetComponent<LerpTransform>();
            if (lerpIns != null)
            {
                UnityEngine.Object.Destroy(lerpIns);
            }
            m_bIsEnd = true;
        }
        public void HideUi()
        {
            PanelManage.me.getPanelById(PanelID.BattlePanelClient).SetVisible(false);
        }
        /// <summary>
        /// 角色旋转 决斗场移动时面向的方向性
        /// </summary>
        public void RolesRotate(float fAngle)
        {
            // Only the yaw is set, and it replaces each party model's local rotation; it does not
            // add to the current one.
            Vector3 vLocalRotation = new Vector3(0f, fAngle, 0);
            for (int i = 0; i < 6; ++i)
            {
                ClientRole role = Singleton<BattleClient>.me.roles[i];
                if (role != null)
                {
                    role.realmodel.transform.localRotation = Quaternion.Euler(vLocalRotation);
                }
            }
        }
    }
}
