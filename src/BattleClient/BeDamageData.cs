/*
 * Plain data holder for one damage hit: the attacker, skills, bullet, amount, critical and fly
 * state, death delay and flags. isFirstRelease and isLastRelease start as true.
 */
using BattleInterface;
using UnityEngine;

namespace BattleClient
{
    public class BeDamageData
    {
        public ClientRole attacker;
        public Skill skill;
        public Skill selfbehitskill;
        public ClientBullet bullet;
        public float damage;
        public bool isCritical;
        public FlyStatus flyStatus;
        public float deathDelay;
        public bool isAddDamage;
        public bool isSubDamage;
        public bool isFirstRelease = true;
        public bool isLastRelease = true;
    }
}
