/*
 * Spawns pickup objects in the battle scene and relays their flight to the battle panel. onEvent
 * reacts to two battle events. A role's death drops up to five entries of its dropItems list
 * around its model, and damage taken turns lost HP into coin or exp pickups in batches. Both paths
 * end in _AddBoxToScene, which takes a pooled model, places it and hands the item id and type to a
 * DropBox. DropBox, TweenOverDestroy and UIDropItem later call back through the static instance to
 * fly pickups to the UI and bump its counters, so GetInstance returns null until Awake has run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BattleInterface;
using UI;
using BattleClient;

namespace BattleClient
{
    /// <summary>
    /// 战场掉落管理器
    /// </summary>
    public class BattleDropManager : MonoBehaviour
    {
        
        /// <summary>
        /// Set in Awake to the most recently awakened instance; other battle components reach this
        /// object only through GetInstance.
        /// </summary>
        private static BattleDropManager instance;

        /// <summary>
        /// Spawn offsets for death drops, one per drop slot: centre, then 0.9 units left, right,
        /// forward and back on the ground plane.
        /// </summary>
        Vector3[] offset = new Vector3[5];

        public static BattleDropManager GetInstance()
        {
            return instance;
        }
        void Awake()
        {
            instance = this;

            offset[0] = new Vector3(0.0f, 0.0f, 0.0f);
            offset[1] = new Vector3(-0.9f, 0.0f, 0.0f);
            offset[2] = new Vector3(0.9f, 0.0f, 0.0f);
            offset[3] = new Vector3(0.0f, 0.0f, 0.9f);
            offset[4] = new Vector3(0.0f, 0.0f, -0.9f);
        }

        /// <summary>
        /// 事件处理
        /// </summary>
        /// <param name="evt"></param>
        public void onEvent(BattleEvent evt)
        {
            Debuger.Log("onEvent:" + evt.eventType);
            switch (evt.eventType)
            {
                // Whether death drops happen at all is decided by BattleClient's ShouldDropItems.
                // The list is cleared after spawning, so the role holds no pending drop items
                // afterwards.
                case BattleEventType.RoleDeath:
                    if (!Singleton<BattleClient>.me.ShouldDropItems())
                    {
                        return;
                    }
                    BattleEvent_Role roleDeathEvent = evt as BattleEvent_Role;
                    if (roleDeathEvent != null)
                    {
                        AddBoxToScene(roleDeathEvent.role.model.transform, roleDeathEvent.role.dropItems);

                        roleDeathEvent.role.dropItems.Clear();
                    }
                    break;
                case BattleEventType.RoleBeDamage:
                    // With BattleClientDebug present, HP drops are produced only in the
                    // BattleType_Trian battle type; without it they are produced in every battle.
                    if (BattleClientDebug.GetInstance() != null && Singleton<BattleClient>.me.battleType != BattleType.BattleType_Trian)
                    {
                        return;
                    }
                    BattleEvent_RoleBeDamage beDamageEvent = evt as BattleEvent_RoleBeDamage;
                    // HP after this hit, treating data.Hp as the value before the damage and
                    // clamping at 0.
                    float fCalHp = Mathf.Clamp(beDamageEvent.role.data.Hp - (Mathf.Abs(beDamageEvent.data.damage)), 0, 1e+11f);

                    // % and / bind left to right, so this tests (Id % 40000) / 10 == 1, that is Id
                    // % 40000 in 10..19. Those roles drop 5000-point coin batches; all others drop
                    // 100-point exp batches.
                    int iAddValue = beDamageEvent.role.data.Id % 40000/10 == 1? 5000:100;

                    // HP that must be lost for one batch: MaxHp * iAddValue /
                    // bedamageExpCoinValue. Example: MaxHp 1000, iAddValue 100 and
                    // bedamageExpCoinValue 1000 give 100.
                    float fMaxHpAddValue = beDamageEvent.role.data.MaxHp * ((float)iAddValue / beDamageEvent.role.bedamageExpCoinValue);
                    // At full HP the running marker restarts from the current HP.
                    if (beDamageEvent.role.data.Hp == beDamageEvent.role.data.MaxHp)
                    {
                        beDamageEvent.role.bedamageValue = beDamageEvent.role.data.Hp;
                    }
                    // Example continued: the marker is 1000 and a hit of 250 leaves fCalHp 750.
                    // The gap of 250 covers two batches, so iLoseCount = (int)2.5 - 1 = 1 and the
                    // marker drops by 200 to 800, which keeps the leftover 50 toward the next
                    // batch.
                    if ( beDamageEvent.role.bedamageValue - fCalHp >= fMaxHpAddValue)
                    {
                        int iLoseCount = (int)((beDamageEvent.role.bedamageValue - fCalHp) / fMaxHpAddValue) - 1;
                        beDamageEvent.role.bedamageValue = beDamageEvent.role.bedamageValue - fMaxHpAddValue * (iLoseCount + 1);

                        RoleDropType droptype = iAddValue == 5000 ? RoleDropType.Coin : RoleDropType.Exp;
                        // Integer Random.Range excludes the upper bound, so this gives 2 to 4
                        // pickups.
                        int iRandomCount = UnityEngine.Random.Range(2, 5);
                        int iAddOragnCount = iAddValue / iRandomCount;
                        for (int i = 0; i < iRandomCount; i++)
                        {
                            // Pickups split one batch evenly, and the last one takes the remainder
                            // plus every extra batch. Example with 3 pickups, iAddValue 100 and
                            // iLoseCount 1: 33, 33, then 100 - 66 + 100 = 134, totalling 200.
                            // Amounts are passed negated so they are never positive like item ids;
                            // DropBox applies Mathf.Abs when flying them.
                            int iValue = i == iRandomCount - 1 ? iAddValue - iAddOragnCount * (iRandomCount - 1) + iAddValue*iLoseCount : iAddOragnCount;
                            _AddBoxToScene(beDamageEvent.role.model.transform,
                                new Vector3(UnityEngine.Random.Range(-5f, -1f), 0.0f, UnityEngine.Random.Range(-3f, 4f)),
                                -iValue,
                                droptype);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Spawns a role's death drops at the fixed offsets. Positive entries become item boxes,
        /// and zero or negative ones become coin pickups. Entries past the fifth are ignored
        /// because there are only five offsets.
        /// </summary>
        private void AddBoxToScene(Transform trs, List<int> items)
        {
            int iOffsetIndex = 0;
            for (int i = 0; i < items.Count; i++)
            {
                if (i > 4)
                {
                    break;
                }
                RoleDropType droptype = items[i] > 0 ? RoleDropType.Item : RoleDropType.Coin;
                _AddBoxToScene(trs, offset[iOffsetIndex++], items[i], droptype);
            }
        }

        /// <summary>
        /// Chooses the model and DropBoxType from droptype, takes the model from the object pool
        /// under Model/, places it at trs plus offset and initialises its DropBox with the id. If
        /// the pool returns null, nothing is spawned.
        /// </summary>
        private void _AddBoxToScene(Transform trs, Vector3 offset, int itemId, RoleDropType droptype)
        {
            Debuger.Log("Add box to scene itemid " + itemId);

            GameObject DropItemsPrefab = null;
            DropBoxType eDropType = DropBoxType.DropBoxType_None;
            string strPrefabName = string.Empty;
            switch (droptype)
            {
                case RoleDropType.Item:
                    eDropType = DropBoxType.DropBoxType_Box;
                    strPrefabName = "g001_baoxiang";
                    break;
                case RoleDropType.Coin:
                    eDropType = DropBoxType.DropBoxType_GoldAndExp;
                    strPrefabName = "g001_jinbi";
                    break;
                case RoleDropType.Exp:
                    eDropType = DropBoxType.DropBoxType_GoldAndExp;
                    // Exp pickups use one of three model variants, with suffix 1 to 3.
                    int iResId = UnityEngine.Random.Range(1, 4);
                    strPrefabName = "g001_yilaguan0" + iResId;
                    break;
            }

            DropItemsPrefab = Singleton<ObjectsPoolMgr>.me.CreateEffectObject("Model/", strPrefabName, true);
            if (DropItemsPrefab != null)
            {
                DropItemsPrefab.transform.position = trs.position + offset;
                DropBox db = Utils.getComponentSingleton<DropBox>(DropItemsPrefab);
                db.dropBoxType = eDropType;
                db.itemId = itemId;
                db.Init();
            }
        }

        void Update()
        {
            GetInput();
        }

        private void GetInput()
        {

        }

        /// <summary>
        /// 飞宝箱到战斗UI上
        /// </summary>
        /// <param name="trs"></param>
        public void MoveDropBoxToTarget(Transform trs)
        {
            // -1 is passed as the coin count for a box flight; MoveCoinToTarget passes the real
            // amount to the same panel method.
            PanelManage.me.GetPanel<UI.UIBelvaVexClient>(PanelID.BattlePanelClient).MoveDropBoxToTarget(trs, 1, -1);
        }

        public void MoveCoinToTarget(Transform trs, int coinCount)
        {
            PanelManage.me.GetPanel<UI.UIBelvaVexClient>(PanelID.BattlePanelClient).MoveDropBoxToTarget(trs, 1, coinCount);
        }

        /// <summary>
        /// 飞掉落物到战斗UI上
        /// </summary>
        /// <param name="trs"></param>
        public void ShowDropBoxItemAndMove(Transform trs, int itemId)
        {
            PanelManage.me.GetPanel<UI.UIBelvaVexClient>(PanelID.BattlePanelClient).ShowDropBoxItemAndMove(trs, itemId);
        }

        public void AddBoxCount()
        {
            PanelManage.me.GetPanel<UI.UIBelvaVexClient>(PanelID.BattlePanelClient).AddBoxCount();
        }

        public void AddCoinCount(int coinCount)
        {
            PanelManage.me.GetPanel<UI.UIBelvaVexClient>(PanelID.BattlePanelClient).AddCoinCount(coinCount);
        }
    }
}
