/*
 * Plays a projectile effect from a caster either to one target (Bullet) or to the average point of
 * several targets (Bomb). Each constructor sets start and end times from Time.time and
 * data.Duation, then calls LoadModel. LoadModel takes a pooled effect, places it at the caster's
 * anchor, aims it, and tweens it along a line or a parabola over the same duration. Ticker, called
 * through ITickerable, waits for the end time, then calls Explosion and removes the bullet from
 * BattleClient.me.bullets. Anchors are found by child name, and the model's root is used when no
 * child matches.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BattleClient
{
    public class ClientBullet : ITickerable
    {
        /// <summary>
        /// Shared by both constructors; bulletType decides whether the single target or the targets
        /// array is read.
        /// </summary>
        BulletData data;

        public ClientRole target;
        public ClientRole[] targets;
        public ClientRole caster;
        public Skill casterSkill;

        public int counter;

        /// <summary>
        /// Times are in Time.time seconds; for example, a start of 10 with a Duation of 0.5 gives
        /// an endTime of 10.5.
        /// </summary>
        public float startTime;
        public float endTime;

        public ClientBullet(BulletData data, ClientRole caster, ClientRole target)
        {
            this.data = data;
            this.caster = caster;
            this.target = target;

            startTime = Time.time;
            endTime = startTime + data.Duation;

            // LoadModel runs last because GetTargetPosition needs the caster, the target or
            // targets, and the data already assigned.
            LoadModel();
        }

        public ClientBullet(BulletData data, ClientRole caster, ClientRole[] targets)
        {
            this.data = data;
            this.caster = caster;
            this.targets = targets;

            startTime = Time.time;
            endTime = startTime + data.Duation;

            LoadModel();
        }

        /// <summary>
        /// 锚点组在XML中列表进行表示
        /// </summary>
        public Transform GetAnchor(Transform model, string anchor)
        {
            // The default GetComponentsInChildren includes the model itself and its active
            // children, and the first name match in hierarchy order wins.
            Transform[] children = model.GetComponentsInChildren<Transform>();

            for (int i = 0; i < children.Length; ++i)
            {
                if (children[i].name == anchor)
                    return children[i].transform;
            }

            // When no name matches, the model's root transform is used instead of failing.
            return model;
        }

        /// <summary>
        /// 计算目标的位置
        /// </summary>
        Vector3 GetTargetPosition()
        {
            if (data.bulletType == BulletType.Bullet)
            {
                Transform anchor = GetAnchor(target.model.transform, data.targetAnchor);
                return anchor.position;
            }
            else if (data.bulletType == BulletType.Bomb)
            {
                Vector3 vecT = Vector3.zero;

                // A Bomb aims at the mean of all target anchors; for example, anchors at x=0 and
                // x=4 give x=2.
                for (int i = 0; i < targets.Length; ++i)
                {
                    ClientRole role = targets[i];
                    vecT += GetAnchor(role.model.transform, data.targetAnchor).position;
                }

                vecT /= targets.Length;
                return vecT;
            }

            // Any other bulletType aims at the world origin.
            Debug.LogWarning("The Bullet can't get target position");
            return (Vector3.zero);
        }
        /// <summary>
        /// 加载子弹
        /// </summary>
        public virtual void LoadModel()
        {
            // With an empty model name nothing is shown, but Ticker still times the bullet and
            // explodes it.
            if (!string.IsNullOrEmpty(data.Model))
            {
                GameObject model = Singleton<ObjectsPoolMgr>.me.CreateEffectObject("Effects/", data.Model, true);
                DestroyByTimeCtrl dbtCtrl = model.getComponentSingleton<DestroyByTimeCtrl>();
                dbtCtrl.Init(true, "Effects/", 0.2f);
                // The effect's timer gets the same Duation as the tween and endTime.
                dbtCtrl.duation = data.Duation;

                Transform anchor = GetAnchor(caster.model.transform, data.casterAnchor);
                Vector3 targetPos = GetTargetPosition();

                model.transform.position = anchor.position;
                model.transform.LookAt(targetPos);
                Singleton<ObjectsPoolMgr>.me.SelGameObjectClearParticles(model);
                // Turning the object off and on again reruns OnDisable and OnEnable on the reused
                // pooled object after its particles are cleared.
                model.SetActive(false);
                model.SetActive(true);
                // BulletLine tweens in a straight line in global coordinates; every other
                // trackType flies a parabola, and both last Duation seconds.
                if (data.trackType == BulletTrackType.BulletLine)
                {
                    mTweenPosition.TweenPosition(model, data.Duation, anchor.position, targetPos, 0, mTweenPosition.TweenType.FromPosToPos, mTweenPosition.CoordinateType.Global, true, 0);
                }
                else
                {
                    TweenPosAsParabola.Begin(model, data.Duation, anchor.position, targetPos, null);
                }
            }
        }

        /// <summary>
        /// 子弹目标处理
        /// </summary>
        public void ExplosionTarget(ClientRole target)
        {
        }

        /// <summary>
        /// 爆炸
        /// </summary>
        public void Explosion()
        {
            // A Bullet processes its one target, and a Bomb processes each entry of targets.
            if (data.bulletType == BulletType.Bullet)
            {
                ExplosionTarget(target);
            }
            else if (data.bulletType == BulletType.Bomb)
            {
                for (int i = 0; i < targets.Length; ++i)
                {
                    ExplosionTarget(targets[i]);
                }
            }
        }

        public void Ticker()
        {
            counter--;

            // The comparison is strict, so the bullet lives at least Duation seconds before
            // Explosion runs and it leaves the list.
            if (Time.time > endTime)
            {
                Explosion();
                BattleClient.me.bullets.Remove(this);
            }
        }

        public void onEvent(BattleEvent evt)
        {

        }
    }
}
