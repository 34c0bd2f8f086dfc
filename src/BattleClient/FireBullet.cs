/*
 * Waits delay seconds after Start, then releases one bullet or bomb through SkillProcess and
 * removes itself, so it fires only once.
 */
using UnityEngine;

namespace BattleClient
{
    public class FireBullet : MonoBehaviour
    {
        public float duation;
        public float delay;
        public float startTime;
        public float endTime;
        public ClientRole role;
        public string model;
        public string anchorA;
        public string anchorB;
        public BulletTrackType trackType;
        public BulletType bulletType;
        public SkillProcessData skillProcessData = null;

        void Start()
        {
            startTime = Time.time + delay;
            endTime = startTime + duation;
        }

        void Update()
        {
            if (Time.time > startTime)
            {
                Fire();
                Destroy(this);
            }
        }

        void Fire()
        {
            // A SkillProcessData set on this component takes precedence over the role's own.
            SkillProcessData processData = skillProcessData == null ? role.skillProcessData : skillProcessData;

            // A bullet type other than Bullet or Bomb releases nothing, but the component is still
            // destroyed.
            if (bulletType == BulletType.Bullet)
            {
                SkillProcess.ReleaseBullets(processData, model, duation, anchorA, anchorB, trackType);
            }
            else if (bulletType == BulletType.Bomb)
            {
                SkillProcess.ReleaseBomb(processData, model, duation, anchorA, anchorB, trackType);
            }
        }
    }
}
