/*
 * Plain data holder linking a healing amount to the role and skill that caused it.
 */
using UnityEngine;

namespace BattleClient
{
    public class BeCureData
    {
        public ClientRole attacker;
        public Skill skill;
        public float cure;
    }
}
