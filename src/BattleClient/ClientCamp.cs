/*
 * Reads one camp's slice of a role array that is shared by both camps and holds nine slots per
 * camp. The offset is campIndex * 18 / 2, i.e. campIndex * 9, so camp 1 starts at slot 9. Within a
 * slice, slots 0 to 5 are the main roles and slot 6 is the camp animal. The queries filter out
 * null, dead or removed entries. GetSpecialBoss builds on All, and RemoveAll hands each live role
 * to the BattleClient singleton for removal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataMgr;
using UnityEngine;
namespace BattleClient
{
    public class ClientCamp
    {
        /// <summary>
        /// Shared by reference with the other camp. Indices are absolute across both camps, so each
        /// camp reads through its own offset.
        /// </summary>
        private ClientRole[] roles;
        public ClientCamp(ClientRole[] roles, byte campIndex)
        {
            this.roles = roles;
            this.campIndex = campIndex;
        }
        public byte campIndex
        {
            get;
            set;
        }
        /// <summary>
        /// Checks only the first six slots of this camp, so the animal in slot 6 is never found by
        /// id.
        /// </summary>
        public ClientRole GetById(int roleId)
        {
            for (int i = 0; i < 6; i++)
            {
                var role = GetRoleByIndex(i);
                if (role != null && role.data.Id == roleId)
                {
                    return role;
                }
            }
            return null;
        }
        public ClientRole GetBoss()
        {
            // Camp 0 never has a boss, so only camp 1 (slots 9 to 17) is searched.
            if (this.campIndex == 0) { return null; }
            int start = this.campIndex * 18 / 2;
            for (int i = 0; i < 9; i++)
            {
                var role = this.roles[start + i];
                if (role != null && role.data.IsBoss) { return role; }
            }
            return null;
        }

        /// <summary>
        /// idx is relative to the camp, so camp 1 with idx 2 reads roles[11]. There is no bounds
        /// check.
        /// </summary>
        public ClientRole GetRoleByIndex(int idx) { return this.roles[this.campIndex * 18 / 2 + idx]; }
        /// <summary>
        /// Absolute slot indices: row 0 is camp 0 (slots 0 to 2) and row 1 is camp 1 (slots 9 to
        /// 11).
        /// </summary>
        public static int[][] frontRowIndex = new int[][]{
            new int[]{0,1,2},
            new int[]{9,10,11}
        };
        public static int[][] backRowIndex = new int[][]{
            new int[]{3,4,5},
            new int[]{12,13,14}
        };
        /// <summary>
        /// Counts all nine slots, including the animal, that are alive and not removed.
        /// </summary>
        public int AliveCount()
        {
            int count = 0;
            for (int i = 0; i < 9; i++)
            {
                var role = this.roles[this.campIndex * 18 / 2 + i];
                if (role != null && role.isAlive && !role.isRemoved)
                {
                    count++;
                }
            }
            return count;
        }
        /// <summary>
        /// Like AliveCount, but also requires data and isInBattle.
        /// </summary>
        public ClientRole[] InBattle()
        {
            List<ClientRole> lst = new List<ClientRole>();

            for (int i = 0; i < 9; i++)
            {
                var role = this.roles[this.campIndex * 18 / 2 + i];
                if (role != null && role.data != null && role.isAlive && role.isInBattle && !role.isRemoved)
                {
                    lst.Add(role);
                }
            }
            return lst.ToArray();
        }
        public ClientRole GetCampAnimal()
        {
            // Slot 6 of the camp: 6 for camp 0 and 15 for camp 1. Returns null if the array is too
            // short to hold it.
            int idx = this.campIndex * 9 + 6;
            if(this.roles.Length > idx)
            {
                return this.roles[idx];
            }
            return null;
        }
        public bool HasAnimalInBattle()
        {
            ClientRole role = this.GetCampAnimal();
            if(role == null)
            {
                return false;
            }
            return role.isInBattle;
        }
        /// <summary>
        /// Covers only slots 0 to 5, so the animal is excluded, and keeps live, non-removed roles
        /// that have data.
        /// </summary>
        public ClientRole[] All(bool alive = true)
        {
            List<ClientRole> lst = new List<ClientRole>();

            int start = this.campIndex * 18 / 2;
            int end = this.campIndex * 18 / 2 + 6;
            for (int i = start; i < end; i++)
            {
                var role = this.roles[i];
                if (role != null && role.data != null && role.isAlive && !role.isRemoved) { lst.Add(this.roles[i]); }
            }

            return lst.ToArray();
        }
        /// <summary>
        /// Takes absolute indices such as frontRowIndex rows. Returns null rather than an empty
        /// list when no role qualifies.
        /// </summary>
        private List<ClientRole> GetRolesByIndex(Int32[] index)
        {
            List<ClientRole> lst = new List<ClientRole>();

            for (int i = 0; i < index.Length; i++)
            {
                int id = index[i];
                if (this.roles[id] != null && this.roles[id].data != null && this.roles[id].isAlive && !this.roles[id].isRemoved)
                {
                    lst.Add(this.roles[id]);
                }
            }

            if (lst.Count == 0) { return null; }
            return lst;
        }

        public void RemoveAll()
        {
            for (int i = 0; i < 9; i++)
            {
                var role = this.roles[this.campIndex * 18 / 2 + i];
                if (role != null && role.isAlive && !role.isRemoved)
                {
                    // roleIndex is cast to a Stations value, so the station numbering must match
                    // the slot numbering.
                    Singleton<BattleClient>.me.RemoveRole((BattleInterface.Stations)role.roleIndex);
                }
            }
        }
        public static Int32 HelpCount = 9;

        public ClientRole GetSpecialBoss()
        {
            ClientRole[] list = this.All(true);
            for (int i = 0; i < list.Length; ++i)
            {
                // A role counts if it is flagged isSpecialBoss, or if it is a plain boss during a
                // BattleType_None battle in instance 10110 at banch 2. Only the first six live
                // slots are searched.
                if (list[i].isSpecialBoss || (Singleton<BattleClient>.me.battleType == BattleInterface.BattleType.BattleType_None
                    && DataMgr.DataManager.getInstaceDescData().curretInstanceId == 10110 && Singleton<BattleClient>.me.banch == 2 && list[i].data.IsBoss))
                {
                    return list[i];
                }
            }
            return null;
        }
    }
}
