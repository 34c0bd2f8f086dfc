/*
 * Plain data holder naming the attacker, skill and bullet behind a hit.
 */
using UnityEngine;

namespace BattleClient
{
    public class BeHitData
    {
        public ClientRole attacker;
        public Skill skill;
        public ClientBullet bullet;
        public bool isFirstRelease;
    }
}
