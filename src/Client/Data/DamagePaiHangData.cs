/*
 * Builds per-side damage rankings for a battle result. GetDamageData splits the BattleStats damage
 * rows into our side and the enemy side by role index, then sorts each list by damage, highest
 * first. Init must run before GetDamageData, because the lists are created only there and are
 * cleared, not recreated, on each call.
 */
using System.Collections.Generic;
using DataMgr;

using BattleInterface;


namespace Client.Data
{
    

    public class StatItemData
    {

        public int roleIndex;

        public int cardId;

        public int damage;

        public StatItemData(int roleIndex, int cardId, int damage)
        {
            this.roleIndex = roleIndex;
            this.cardId = cardId;
            this.damage = damage;
        }
    }

    public class DamagePaiHangData
    {
        public List<StatItemData> selfDamageStats; //我方伤害统计

        public List<StatItemData> targetDamageStats; //敌方伤害统计

        public void Init()
        {
            selfDamageStats = new List<StatItemData>();
            targetDamageStats = new List<StatItemData>();
        }
        /// <summary>
        /// 获取伤害数据
        /// </summary>
        public void GetDamageData(BattleStats data)
        {
            selfDamageStats.Clear();
            targetDamageStats.Clear();

            int waveCount = BattleClient.BattleManageController.Instance.currentBattleData.waveCount;
            Debuger.Log(waveCount);

            // Enemy slots start after nine slots per wave: with waveCount 3, indices 0 to 8 go to
            // our side, 27 and up go to the enemy side, and 9 to 26 go to neither.
            int targetStart = waveCount * 9;

            List<BattleRoleDamageStats> list = data.StatsHpList;
            for (int i = 0; i < list.Count; i++)
            {
                Debuger.Log(list[i].RoleIndex + "/" + list[i].DamageHp);
                if (list[i].RoleIndex < 9)
                {
                    
                    selfDamageStats.Add(new StatItemData(list[i].RoleIndex , list[i].RoleId, (int)list[i].DamageHp));
                }
                if (list[i].RoleIndex >= targetStart)
                {
                    targetDamageStats.Add(new StatItemData(list[i].RoleIndex, list[i].RoleId, (int)list[i].DamageHp));
                }
            }

            selfDamageStats.Sort(SortByDamage);
            targetDamageStats.Sort(SortByDamage);
        }

        public static int SortByDamage(StatItemData x, StatItemData y)
        {
            // The arguments are swapped so larger damage sorts first; damage 50 comes before
            // damage 10.
            return y.damage.CompareTo(x.damage);
        }
    }
}
