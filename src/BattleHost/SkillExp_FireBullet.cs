/*
 * Queues one skill release that lands after the line's delay plus its flight time, duation. Parse
 * reads words[2] as duation times 10000, words[3] as model|track|bullet type, and words[4] and
 * words[5] as anchors.
 */
using UnityEngine;
using System;

namespace BattleHost
{
    class SkillExp_FireBullet : SkillExpParser
    {
        public long duation;
        public string model;
        public BulletTrackType trackType;
        public BulletType bulltType;
        public string anchorA;
        public string anchorB;
        public bool isFirstReleaseSkill;
        public bool isLastReleaseSkill;

        public SkillExp_FireBullet()
            : base(SkillExpType.FireBullet)
        { }

        public override void Parse(string[] words)
        {
            base.Parse(words);
            duation = (long)(float.Parse(words[2], System.Globalization.CultureInfo.InvariantCulture) * 10000);

            // Missing track or bullet parts fall back to BulletLine and Bullet, and a name that is
            // not in the enum throws from Enum.Parse.
            string[] words2 = words[3].Split('|');
            model = string.Empty;
            if (words2.Length >= 1)
            {
                model = words2[0];
            }
            trackType = BulletTrackType.BulletLine;
            if (words2.Length >= 2)
            {
                trackType = (BulletTrackType)Enum.Parse(typeof(BulletTrackType), words2[1]);
            }
            bulltType = BulletType.Bullet;
            if (words2.Length >= 3)
            {
                bulltType = (BulletType)Enum.Parse(typeof(BulletType), words2[2]);
            }

            anchorA = words[4];
            anchorB = words[5];
        }

        public override void Do(SkillProcessData skillProcessData)
        {
            // Example: a delay of 0.2 and a duation of 0.5 give 2000 and 5000, so the release is
            // queued at timer + 7000.
            var execObj = new ExecReleaseSkill(Battle.me.timer + delay + duation, skillProcessData, isFirstReleaseSkill, isLastReleaseSkill);
            ExecQueue.me.Push(execObj);
        }
    }
}
