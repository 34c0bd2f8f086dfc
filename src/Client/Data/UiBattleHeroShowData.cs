/*
 * Holds one card id, one position and one callback for a hero display. IsShowHero finds a
 * MonsterGroupData row with a non-zero BossShow and, if the player has not cleared the matching
 * instance, stores BossShow as the card id.
 */
using System;
using BattleClient;
using UI;
using UnityEngine;
namespace Client.Data
{
    public class UiBattleHeroShowData
    {
        public Action m_action;
        int showCardid;
        Vector3 heroVec;

        #region Getter & Setter

        public int getShowCardid()
        {
            return showCardid;
        }

        public void setHeroVec(Vector3 pos)
        {
            heroVec = pos;
        }

        public Vector3 getVector()
        {
            return heroVec;
        }

        public void setCardId(int id)
        {
            showCardid = id;
        }

        public bool IsShowHero(int _monsterid)
        {
            MonsterGroupData monsterData = Singleton<Table<MonsterGroupData>>.me.GetById(_monsterid);
            if (monsterData != null && monsterData.BossShow != 0)
            {
                // Integer division maps the id to an instance key, so 1234 checks key 123. If that
                // key exists, the method returns false and leaves showCardid unchanged.
                if (Singleton<UserData>.me.player.Instance.Instances.ContainsKey(_monsterid/10))
                {
                    return false;
                }
                setCardId(monsterData.BossShow);
                return true;
            }
            return false;
        }

        public void SetAction(Action action)
        {
            m_action = action;
        }

        #endregion
    }
}
