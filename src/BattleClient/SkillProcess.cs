/*
 * Shared helpers that turn a skill cast into client bullets added to BattleClient's bullets list.
 * ReleaseBullets makes one bullet per target, while ReleaseBomb makes a single bullet carrying the
 * whole target list. Both copy the skill's effect property and value, plus the model, duration,
 * anchors and track type, into BulletData, and set caster, skill and a counter of 1 on the bullet.
 */
using BattleInterface;

namespace BattleClient
{
    //技能通用处理类
    class SkillProcess
    {
        /// <summary>
        /// 释放子弹
        /// </summary>
        /// <param name="data"></param>
        /// <param name="model"></param>
        /// <param name="duation"></param>
        public static void ReleaseBullets(SkillProcessData data, string model, float duation, string casterAnchor, string targetAnchor, BulletTrackType bulletType)
        {
            // A null target list produces a warning and no bullets; an empty list also produces no
            // bullets.
            if (data.skillTargets == null)
            {
                Debuger.LogWarning("No target exist (ReleaseBullets)");
                return;
            }
            foreach (ClientRole target in data.skillTargets)
            {
                BulletData bulletData = new BulletData
                {
                    EffectProperty = data.skill.data.EffectProperty,
                    EffectValue = data.skill.data.EffectValue,
                    Model = model,
                    Duation = duation,
                    casterAnchor = casterAnchor,
                    targetAnchor = targetAnchor,
                    trackType = bulletType,
                    bulletType = BulletType.Bullet
                };
                // Each bullet gets its own target, passed both to the constructor and set on the
                // field.
                ClientBullet bullet = new ClientBullet(bulletData, data.attacker, target);
                bullet.caster = data.attacker;
                bullet.target = target;
                bullet.counter = 1;
                bullet.casterSkill = data.skill;
                Singleton<BattleClient>.me.bullets.Add(bullet);
            }
        }

        /// <summary>
        /// 释放爆炸
        /// </summary>
        /// <param name="data"></param>
        /// <param name="model"></param>
        /// <param name="duation"></param>
        public static void ReleaseBomb(SkillProcessData data, string model, float duation, string casterAnchor, string targetAnchor, BulletTrackType bulletType)
        {
            BulletData bulletData = new BulletData
            {
                EffectProperty = data.skill.data.EffectProperty,
                EffectValue = data.skill.data.EffectValue,
                Model = model,
                Duation = duation,
                casterAnchor = casterAnchor,
                targetAnchor = targetAnchor,
                trackType = bulletType,
                bulletType = BulletType.Bomb
            };
            // The whole target list goes to one Bomb bullet, and its target field is left unset
            // here.
            ClientBullet bullet = new ClientBullet(bulletData, data.attacker, data.skillTargets);
            bullet.caster = data.attacker;
            bullet.counter = 1;
            bullet.casterSkill = data.skill;
            Singleton<BattleClient>.me.bullets.Add(bullet);
        }
    }
}
