/*
 * Each class turns one comma-split line of a skill performance script into fields and then
 * performs that step when the skill plays. Parse reads words[1] as the delay through the base
 * class and reads words[2] onward by fixed position for its own type. Do usually adds a component
 * to the attacker's model and copies the parsed values onto it, and that component handles the
 * timing. Hit effects run through DoBehit, once for each defender. GetTotalDuation reports when
 * the step ends, measured from the start of the skill. Bounce calls FireBullet's Do twice to chain
 * a second flight.
 */
using System;
using System.Collections.Generic;

using UnityEngine;


namespace BattleClient
{
    /// <summary>
    /// 技能添加角色攻击力加成
    /// </summary>
    class SkillExp_AddAttackDown : SkillExpParser
    {
        /// <summary>
        /// 是否是体系的第一个ReleaseExp
        /// </summary>
        private bool isFirstReleaseSkill = true;
        /// <summary>
        /// 是否是体系的最后一个ReleaseExp
        /// </summary>
        public bool isLastReleaseSkill = true;

        /// <summary>
        /// Passing the type to the base sets the field that the group's type checks match on. This
        /// step reads no columns beyond the delay.
        /// </summary>
        public SkillExp_AddAttackDown() : base(SkillExpType.AddAttackDown) { }

        public bool IsFirstReleaseSkill
        {
            get { return isFirstReleaseSkill; }
            set { isFirstReleaseSkill = value; }
        }

        public override void Parse(string[] words)
        {
            base.Parse(words);
            
        }

        public override void Do(SkillProcessData skillProcessData)
        {
        }

        /// <summary>
        /// It has no length of its own, so it ends at its delay. That value still takes part in the
        /// group's maximum.
        /// </summary>
        public override float GetTotalDuation()
        {
            return this.delay;
        }
    }

    /// <summary>
    /// 动态受击效果
    /// </summary>
    class SkillExp_BeHitEffect : SkillExpParser
    {
        public float duation;
        public EffectPlacementType placement;
        public string effect;
        public string anchor;

        public SkillExp_BeHitEffect() : base(SkillExpType.BehitEffect) { }

        public override void Parse(string[] words)
        {
            base.Parse(words);
            // words[2] is the effect length in seconds. The base class parses the delay with
            // InvariantCulture, but float.Parse here uses the current culture.
            duation = float.Parse(words[2]);
            // The prefix builds the resource path. For example, "spark" becomes "Effects/spark",
            // and GetEffects in the group returns this prefixed string.
            effect = "Effects/" + words[3];
            // Enum.Parse throws ArgumentException if the text is not an EffectPlacementType member
            // name, and the exception ends parsing of the whole script.
            placement = (EffectPlacementType)Enum.Parse(typeof(EffectPlacementType), words[4]);
            anchor = words[5];
        }

        /// <summary>
        /// 加载RoleBehitEffect 组件
        /// </summary>
        /// <param name="defender"></param>
        public override void DoBehit(ClientRole defender)
        {
            // SkillExpParserGroup.DoBehit calls this once per defender, and each call adds a new
            // RoleBehitEffect to that defender's model. If the same defender is hit twice, it
            // carries two components.
            RoleBehitEffect component = defender.model.AddComponent<RoleBehitEffect>();
            component.delay = this.delay;
            component.duation = this.duation;
            component.effect = this.effect;
            component.anchor = this.anchor;
            component.placement = this.placement;
        }

        public override float GetTotalDuation()
        {
            // The end time is delay plus length. For example, delay 0.3 and duation 0.5 end at
            // 0.8.
            return delay + duation;
        }
    }


    /// <summary>
    /// 子弹弹射
    /// </summary>
    class SkillExp_Bounce : SkillExp_FireBullet
    {
        /// <summary>
        /// No base type is passed here, so the FireBullet constructor sets type to FireBullet. The
        /// group therefore counts a Bounce in GetReleaseSkillCount and lists its model in
        /// GetEffects.
        /// </summary>
        public SkillExp_Bounce()
        {
        }

        public override void Parse(string[] words)
        {
            // It uses the same column layout as FireBullet: duration, model|track|bullet type,
            // anchorA, anchorB.
            base.Parse(words);
        }

        public override void Do(SkillProcessData skillProcessData)
        {
            // The targets are split in two. The first target receives the initial bullet, and
            // every later target receives the bounce fired from that first target.
            ClientRole[] beHittedRoles = skillProcessData.skillTargets;
            List<ClientRole> clientRoleList = new List<ClientRole>();
            List<ClientRole> list2 = new List<ClientRole>();

            // If the targets are null or empty, both lists stay empty. skillTargets is left as it
            // was, one normal flight still fires, and no bounce is built.
            if (beHittedRoles != null && beHittedRoles.Length > 0)
            {
                clientRoleList.Add(beHittedRoles[0]);
                for (int i = 1; i < beHittedRoles.Length; i++)
                {
                    list2.Add(beHittedRoles[i]);
                }
            }
            if (clientRoleList.Count > 0)
            {
                // This replaces the caller's array with the single first target, and the caller's
                // SkillProcessData keeps the trimmed array after Do returns.
                skillProcessData.skillTargets = clientRoleList.ToArray();
            }
            // The FireBullet component holds a reference to skillProcessData, so it sees the
            // one-element target array.
            base.Do(skillProcessData);//一次子弹飞行
            if (list2.Count > 0)
            {
                //构建弹射
                SkillProcessData data = new SkillProcessData();

                // A fresh SkillProcessData is built so the second bullet's component gets its own
                // attacker and targets. Without it, both components would share one object.
                data.attacker = skillProcessData.attacker;
                data.skill = skillProcessData.skill;
                data.curSkillTarget = skillProcessData.curSkillTarget;
                data.curBuffTarget = skillProcessData.curBuffTarget;
                data.isPassiveSkillAttack = skillProcessData.isPassiveSkillAttack;
                data.isNeedToChangeMp = skillProcessData.isNeedToChangeMp;

                if (skillProcessData.skillTargets != null)
                {
                    // The copied targets are replaced by the remaining targets further down; only
                    // the array copy of buffTargets carries through unchanged.
                    data.skillTargets = new ClientRole[skillProcessData.skillTargets.Length];
                    for (int index = 0; index < skillProcessData.skillTargets.Length; ++index)
                    {
                        data.skillTargets[index] = skillProcessData.skillTargets[index];
                    }
                }
                if (skillProcessData.buffTargets != null)
                {
                    data.buffTargets = new ClientRole[skillProcessData.buffTargets.Length];
                    for (int index = 0; index < skillProcessData.buffTargets.Length; ++index)
                    {
                        data.buffTargets[index] = skillProcessData.buffTargets[index];
                    }
                }

                string strAnchorA = this.anchorA;
                // The bounce starts from the anchor name the first bullet flew toward, because it
                // now launches from the first target.
                this.anchorA = this.anchorB;
                // The bounce starts when the first flight lands. For example, delay 0.2 and
                // duation 0.4 give the bounce a delay of 0.6.
                this.delay += this.duation;
                // The first target becomes the shooter, so base.Do attaches the second FireBullet
                // to its model and sets it as the component's role.
                data.attacker = clientRoleList[0];
                data.skillTargets = list2.ToArray();
                // base.Do copies delay and anchorA into the component at once, so restoring the
                // fields afterwards does not change the bounce. Restoring them lets the same
                // parser fire correctly on the next cast, and it means GetTotalDuation still
                // reports delay plus a single flight.
                base.Do(data);               
                this.delay -= this.duation;
                this.anchorA = strAnchorA;
            }
        }
    }

    /// <summary>
    /// 子弹特效
    /// </summary>
    class SkillExp_BulletEffect : SkillExpParser
    {
        /// <summary>
        /// 充能时间
        /// </summary>
        public float m_fDuation;
        /// <summary>
        /// 发射时间
        /// </summary>
        public float m_fFireStartTime;
        /// <summary>
        /// 特效资源
        /// </summary>
        public string m_strEffect;
        /// <summary>
        /// 发射节点
        /// </summary>
        public string m_strFireBone;
        /// <summary>
        /// 目标节点
        /// </summary>
        public string m_strTargetBone;

        public SkillExp_BulletEffect() : base(SkillExpType.BulletEffect) { }

        public override void Parse(string[] words)
        {
            base.Parse(words);
            // words[2] holds "fireStart|duration". For example, "0.2|1.5" sets m_fFireStartTime to
            // 0.2 and m_fDuation to 1.5.
            string[] array = words[2].Split(new char[] { '|' });
            // This only logs, and parsing goes on. With a single part, reading array[1] throws
            // IndexOutOfRangeException.
            if (array.Length != 2)
            {
                UnityEngine.Debug.LogWarning("Warning aTimeArray(" + array + ")");
            }
            this.m_fFireStartTime = float.Parse(array[0]);
            this.m_fDuation = float.Parse(array[1]);
            // The effect name is stored as written, with no "Effects/" prefix, unlike PlayEffect
            // and BeHitEffect.
            this.m_strEffect = words[3];
            this.m_strFireBone = words[4];
            this.m_strTargetBone = words[5];
        }


        public override void Do(SkillProcessData skillProcessData)
        {
            // The component receives the whole SkillProcessData, so it reaches the attacker and
            // targets through that shared object.
            RoleBulletEffect component = skillProcessData.attacker.model.AddComponent<RoleBulletEffect>();
            component.m_fDelay = this.delay;
            component.m_fDuation = this.m_fDuation;
            component.m_fFireStartTime = this.m_fFireStartTime;
            component.m_strEffect = this.m_strEffect;
            component.m_strFireBone = this.m_strFireBone;
            component.m_strTargetBone = this.m_strTargetBone;
            component.m_SkillProcessData = skillProcessData;
        }

        public override float GetTotalDuation()
        {
            // m_fFireStartTime is not added. For example, delay 0.1 and duration 1.5 end at 1.6.
            return this.delay + this.m_fDuation;
        }
    }

    /// <summary>
    /// 相机抖动
    /// </summary>
    class SkillExp_CameraShake : SkillExpParser
    {
        public float duation;
        public float count;
        public float amplitude;
        public float angle;

        public SkillExp_CameraShake() : base(SkillExpType.CameraShake) { }

        public override void Parse(string[] words)
        {
            base.Parse(words);
            // The columns are duration, shake count, amplitude and angle, in that order, from
            // words[2] through words[5].
            duation = float.Parse(words[2]);
            count = float.Parse(words[3]);
            amplitude = float.Parse(words[4]);
            angle = float.Parse(words[5]);
        }

        public override void Do(SkillProcessData skillProcessData)
        {
            // The delay goes to CameraShakeClient, which handles the wait. Camera.main is null
            // when no camera carries the MainCamera tag, and the .gameObject access would then
            // throw.
            CameraShakeClient.Begin(Camera.main.gameObject, CameraShakeClient.Waveform.SineWave, delay, duation, count, amplitude, angle);
        }

        public override float GetTotalDuation()
        {
            return delay + duation;
        }
    }

    /// <summary>
    /// 颜色替换
    /// </summary>
    class SkillExp_ChangeColor : SkillExpParser
    {
        float duation;
        Vector3 color;

        public SkillExp_ChangeColor() : base(SkillExpType.ChangeColor)
        {
        }

        /// <summary>
        /// This reads three 0–255 channel values and scales them to 0–1. For example, "255|128|0"
        /// gives (1, 0.502, 0); only the first three parts are read, and fewer than three throw.
        /// </summary>
        public static Vector3 ParseVector(string txt, char separator = ',')
        {
            Vector3 v = new Vector3();
            string[] arr = txt.Split(separator);
            v.x = float.Parse(arr[0]) / 255;
            v.y = float.Parse(arr[1]) / 255;
            v.z = float.Parse(arr[2]) / 255;
            return v;
        }

        public override void Parse(string[] words)
        {
            base.Parse(words);

            duation = float.Parse(words[2]);
            // The channels use '|' because commas already separate the script columns.
            color = ParseVector(words[3], '|');
        }

        public override void Do(SkillProcessData skillProcessData)
        {
            ChangeColorSingle changeColor;
            changeColor = Utils.getComponentSingleton<ChangeColorSingle>(skillProcessData.attacker.model);
            // The Unity Color built from three values has alpha 1. The delay and duration go to
            // ChangeColorSingle, which times the change.
            changeColor.AddChangeColor(delay, duation, new Color(color.x, color.y, color.z));
        }

        public override float GetTotalDuation()
        {
            // Only the delay is returned, so the colour duration never lengthens the group's total
            // time.
            return delay;
        }
    }

    /// <summary>
    /// 破碎效果
    /// </summary>
    class SkillExp_DestEffect : SkillExpParser
    {
        public float m_fDuation;
        //破碎的材质
        public string m_strEffectLeft;
        public string m_strEffectRight;

        public SkillExp_DestEffect() : base(SkillExpType.DestEffect) { }

        public override void Parse(string[] words)
        {
            base.Parse(words);
            this.m_fDuation = float.Parse(words[2]);
            // words[3] is "left|right". A single name is used for both sides, so "shard" sets both
            // fields to "shard".
            string[] array = words[3].Split(new char[] { '|' });
            this.m_strEffectLeft = array[0];
            this.m_strEffectRight = this.m_strEffectLeft;
            if (array.Length > 1)
            {
                this.m_strEffectRight = array[1];
            }
        }

        public override void Do(SkillProcessData skillProcessData)
        {
            // Like the other attacker-side steps, each Do adds a new RoleDestEffect to the
            // attacker's model.
            RoleDestEffect component = skillProcessData.attacker.model.AddComponent<RoleDestEffect>();
            component.m_fDelay = this.delay;
            component.m_fDuation = this.m_fDuation;
            component.m_strEffectLeft = this.m_strEffectLeft;
            component.m_strEffectRight = this.m_strEffectRight;
            component.skillProcessData = skillProcessData;
        }

        public override float GetTotalDuation()
        {
            return this.delay + this.m_fDuation;
        }
    }

    /// <summary>
    /// 子弹飞行
    /// </summary>
    class SkillExp_FireBullet : SkillExpParser
    {
        public float duation;
        public string model;
        public BulletTrackType trackType;
        public BulletType bulltType;
        public string anchorA;
        public string anchorB;

        public SkillExp_FireBullet() : base(SkillExpType.FireBullet) { }

        public override void Parse(string[] words)
        {
            base.Parse(words);
            duation = float.Parse(words[2]);
            // words[3] is "model|trackType|bulletType", and the trailing parts are optional.
            // "arrow" alone gives BulletLine and Bullet. Split always returns at least one
            // element, so model is always set from array[0].
            string[] array = words[3].Split(new char[] { '|' });
            model = string.Empty;
            if (array.Length >= 1)
                model = array[0];
            trackType = BulletTrackType.BulletLine;
            if (array.Length >= 2)
                trackType = (BulletTrackType)Enum.Parse(typeof(BulletTrackType), array[1]);
            bulltType = BulletType.Bullet;
            if (array.Length >= 3)
                bulltType = (BulletType)Enum.Parse(typeof(BulletType), array[2]);
            // anchorA is where the bullet starts and anchorB is where it flies to; Bounce swaps in
            // anchorB as the start for its second flight.
            anchorA = words[4];
            anchorB = words[5];
        }

        public override void Do(SkillProcessData skillProcessData)
        {
            // The component keeps references to the attacker and to skillProcessData, so later
            // changes to that object are visible to it.
            FireBullet component = skillProcessData.attacker.model.AddComponent<FireBullet>();
            component.delay = delay;
            component.duation = duation;
            component.role = skillProcessData.attacker;
            component.model = model;
            component.anchorA = anchorA;
            component.anchorB = anchorB;
            component.trackType = trackType;
            component.bulletType = bulltType;
            component.skillProcessData = skillProcessData;
        }

        public override float GetTotalDuation()
        {
            // The end time is the delay plus the flight time. For example, 0.2 plus 0.4 ends at
            // 0.6.
            return delay + duation;
        }
    }

    /// <summary>
    /// 飞行开始
    /// </summary>
    class SkillExp_FlyStart : SkillExpParser
    {
        /// <summary>
        /// 是否是体系的第一个ReleaseExp
        /// </summary>
        private bool isFirstReleaseSkill = true;
        /// <summary>
        /// 是否是体系的最后一个ReleaseExp
        /// </summary>
        public bool isLastReleaseSkill = true;
        public SkillExp_FlyStart() : base(SkillExpType.FlyStart) { }
        public bool IsFirstReleaseSkill
        {
            get { return isFirstReleaseSkill; }
            set { isFirstReleaseSkill = value; }
        }
        public override void Parse(string[] words)
        {
            base.Parse(words);
        }

        public override void Do(SkillProcessData skillProcessData)
        {
            // This only logs the delay; nothing is added to the scene.
            Debuger.Log("SkillExp_FlyStart.Do:" + delay);
        }

        public override float GetTotalDuation()
        {
            return delay;
        }
    }

    /// <summary>
    /// 原地跳跃
    /// </summary>
    class SkillExp_Jump : SkillExpParser
    {
        public float duation;
        /// <summary>
        /// The default of 1 applies only until Parse reads words[3].
        /// </summary>
        public float distanceToTarget = 1;

        public SkillExp_Jump() : base(SkillExpType.Jump) { }

        public override void Parse(string[] words)
        {
            base.Parse(words);
            duation = float.Parse(words[2]);
            distanceToTarget = float.Parse(words[3]);
        }

        public override void Do(SkillProcessData skillProcessData)
        {
            RoleJump component = skillProcessData.attacker.model.AddComponent<RoleJump>();
            component.delay = delay;
            component.duation = duation;
            // curSkillTarget must be non-null here. The end point is the target model's current
            // position moved along the forward axis of the target's station transform; for
            // example, distance 1.5 places the jump 1.5 units ahead of the target along that axis.
            Transform roleTransform = BattleClientScene.GetInstance().GetRoleTransform(skillProcessData.curSkillTarget.statioin);
            component.endPos = skillProcessData.curSkillTarget.model.transform.position + roleTransform.forward * distanceToTarget;
        }

        public override float GetTotalDuation()
        {
            return delay + duation;
        }
    }

    /// <summary>
    /// This step draws link lines from the attacker to every skill target. It parses the timing and
    /// the line resource, then hands everything to a LinkCtrl component on the attacker.
    /// </summary>
    class SkillExp_LinkCtrl : SkillExpParser
    {
        /// <summary>持续的时间
        /// 
        /// </summary>
        public float m_fDuation;

        /// <summary>0 是一条线+buff  1.表示多条线
        /// 
        /// </summary>
        public int m_iLinkType;


        /// <summary>模型名称
        /// 
        /// </summary>
        public string m_strLineRes;

        /// <summary>骨骼开始
        /// 
        /// </summary>
        public string m_strFireBone;
        /// <summary>目标骨骼节点
        /// 
        /// </summary>
        public string m_strTargetBone;

        /// <summary>开始时间
        /// 
        /// </summary>
        public float m_fFireStartTime;

        /// <summary>结束时间
        /// 
        /// </summary>
        public float m_fFireFinishTime;

        public SkillExp_LinkCtrl() : base(SkillExpType.LinkCtrl) { }

        public override void Parse(string[] words)
        {
            base.Parse(words);
            // words[2] is "duration|fireStart|fireFinish", for example "2|0.3|1.8". A mismatch
            // only logs, and a part that is missing makes the array reads throw.
            string[] array = words[2].Split(new char[] { '|' });
            if (array.Length != 3)
            {
                Debuger.LogWarning("Warning aTimeArray(" + array + ")");
            }
            this.m_fDuation = float.Parse(array[0]);
            this.m_fFireStartTime = float.Parse(array[1]);
            this.m_fFireFinishTime = float.Parse(array[2]);
            // words[3] is "lineRes|linkType", for example "line|1", with an int after the first
            // bar. Without a bar, a warning is logged and the fields keep their defaults: null
            // resource and type 0.
            int index = words[3].IndexOf("|");
            if (index != -1)
            {
                this.m_strLineRes = words[3].Substring(0, index);
                this.m_iLinkType = int.Parse(words[3].Substring(index + 1));
                Debuger.Log("m_strLineRes(" + this.m_strLineRes + "),m_iLinkType(" + this.m_iLinkType + ")");
            }
            else
            {
                Debuger.LogWarning("Error SkillExp_LinkCtrl.Parse:" + words[3]);
            }
            this.m_strFireBone = words[4];
            this.m_strTargetBone = words[5];
        }

        public override void Do(SkillProcessData skillProcessData)
        {
            LinkCtrl linkCtrl = skillProcessData.attacker.model.AddComponent<LinkCtrl>();
            // The int is cast to LinkType without a range check, so any number is accepted.
            linkCtrl.m_eLineType = (LinkType)this.m_iLinkType;
            linkCtrl.m_strLineRes = this.m_strLineRes;
            linkCtrl.m_fDuation = this.m_fDuation;
            linkCtrl.m_fDelay = this.delay;
            linkCtrl.m_strFireBone = this.m_strFireBone;
            linkCtrl.m_strTargetBone = this.m_strTargetBone;
            linkCtrl.m_attacker = skillProcessData.attacker;
            // This holds the same array instance as skillProcessData.skillTargets.
            linkCtrl.m_aTargetRoles = skillProcessData.skillTargets;
            linkCtrl.m_fFireStartTime = this.m_fFireStartTime;
            linkCtrl.m_fFireFinishTime = this.m_fFireFinishTime;
        }

        public override float GetTotalDuation()
        {
            return this.delay + this.m_fDuation;
        }
    }


    /// <summary>
    /// 右下左上，左上右下，左右
    /// </summary>
    class SkillExp_MoveRole : SkillExpParser
    {
        public float duation;
        MoveTo moveto;
        Vector3 offcet;

        public SkillExp_MoveRole() : base(SkillExpType.MoveRole) { }

        /// <summary>
        /// Unlike ChangeColor.ParseVector, the values are used as they are, with no division by
        /// 255.
        /// </summary>
        public static Vector3 ParseVector(string txt, char separator = ',')
        {
            Vector3 v = new Vector3();
            string[] arr = txt.Split(separator);
            v.x = float.Parse(arr[0]);
            v.y = float.Parse(arr[1]);
            v.z = float.Parse(arr[2]);
            return v;
        }

        public override void Parse(string[] words)
        {
            base.Parse(words);

            // The column order differs from other steps: words[2] is the MoveTo mode name and
            // words[3] is the duration.
            duation = float.Parse(words[3]);
            moveto = (MoveTo)Enum.Parse(typeof(MoveTo), words[2]);
            // The offset is "x|y|z" in the attacker's station space.
            offcet = ParseVector(words[4], '|');
        }

        public override void Do(SkillProcessData skillProcessData)
        {
            Vector3 posTo = GetMoveTo(skillProcessData);
            // This tweens the attacker's model to the world position from GetMoveTo over duation,
            // starting after delay. Global coordinates match the world positions GetMoveTo
            // returns.
            mTweenPosition.TweenPosition(skillProcessData.attacker.model, duation, Vector3.zero, posTo, delay, mTweenPosition.TweenType.ToPos, mTweenPosition.CoordinateType.Global, true, 0);
        }

        public override float GetTotalDuation()
        {
            return delay + duation;
        }

        private Vector3 GetMoveTo(SkillProcessData skillProcessData)
        {
            // trans is the attacker's station transform, not its model, so the offsets follow the
            // station's rotation and scale.
            Transform trans = BattleClientScene.GetInstance().GetRoleTransform(skillProcessData.attacker.statioin);

            // Original is the offset turned into a world-space vector relative to the station. For
            // example, offset (0,0,1) on an unscaled station facing world +x gives about (1,0,0).
            Vector3 Original = trans.TransformPoint(offcet) - trans.position;
            //右侧角色的偏移改为左边
            Vector3 offcet2 = offcet;
            // Roles with roleIndex 9 or above get a mirrored x. The mirrored vector is used only
            // by the Target mode.
            if (skillProcessData.attacker.roleIndex >= 9)
            {
                offcet2.x = -offcet2.x;
            }

            Vector3 Purposive = trans.TransformPoint(offcet2) - trans.position;
            if (moveto == MoveTo.Target)
            {
                // With no current target, Target returns the attacker's current position, so the
                // attacker stays in place.
                if (skillProcessData.curSkillTarget != null)
                {
                    return BattleClientScene.GetInstance().GetRoleTransform(skillProcessData.curSkillTarget.statioin).position + Purposive;
                }
                // Here the tween goes to where the model already is, so the attacker does not
                // move.
                return skillProcessData.attacker.model.transform.position;
            }
            else if (moveto == MoveTo.TargetColumnTargetFrontRow)
            {
                // This branch and the next three read curSkillTarget without a null check, so a
                // null target throws.
                BattleInterface.Stations targetRoleStation = skillProcessData.curSkillTarget.statioin;
                targetRoleStation = AnimalBattleChangeStation(skillProcessData.curSkillTarget, targetRoleStation);

                // The attacker lands at the station in front of the target, plus the unmirrored
                // offset.
                BattleInterface.Stations front = BattleClientScene.GetFrontStation(targetRoleStation);
                return BattleClientScene.GetInstance().GetRoleTransform(front).position + Original;
            }
            else if (moveto == MoveTo.TargetColumnSelfFrontRow)  //继续位移
            {
                BattleInterface.Stations targetRoleStation = skillProcessData.curSkillTarget.statioin;
                targetRoleStation = AnimalBattleChangeStation(skillProcessData.curSkillTarget, targetRoleStation);
                BattleInterface.Stations station1 = BattleClientScene.GetFrontStation(skillProcessData.attacker.statioin);
                // The target's (possibly remapped) station and the station in front of the
                // attacker are combined by GetStationByColumnAndRow.
                BattleInterface.Stations station = BattleClientScene.GetStationByColumnAndRow(targetRoleStation, station1);
                return BattleClientScene.GetInstance().GetRoleTransform(station).position + Original;

            }
            else if (moveto == MoveTo.MiddleColumnTargetFrontRow)
            {
                BattleInterface.Stations targetRoleStation = skillProcessData.curSkillTarget.statioin;
                targetRoleStation = AnimalBattleChangeStation(skillProcessData.curSkillTarget, targetRoleStation);

                BattleInterface.Stations station = BattleClientScene.GetInstance().GetMiddleColumnTargetFrontRow(targetRoleStation);
                return BattleClientScene.GetInstance().GetRoleTransform(station).position + Original;
            }
            else if (moveto == MoveTo.Self)
            {
                // Self returns the offset point in the attacker's station space directly, rather
                // than adding a vector to another station.
                return trans.TransformPoint(offcet);
            }
            else if (moveto == MoveTo.TargetRowCenter)   //继续位移
            {
                BattleInterface.Stations targetRoleStation = skillProcessData.curSkillTarget.statioin;
                // This mode does not pass through AnimalBattleChangeStation, unlike the three
                // modes above.
                BattleInterface.Stations station = BattleClientScene.GetInstance().GetTargeRowCenter(targetRoleStation);
                return BattleClientScene.GetInstance().GetRoleTransform(station).position + Original;
            }
            // All six named MoveTo values return earlier. This line is reached only by a value
            // outside them, such as a number string accepted by Enum.Parse, and that sends the
            // tween to the world origin.
            return Vector3.zero;
        }

        /// <summary>
        /// 动物城战报的第二个角色转第一个角色站位
        /// </summary>
        /// <param name="skillTarget"></param>
        /// <param name="inputStations"></param>
        /// <returns></returns>
        private BattleInterface.Stations AnimalBattleChangeStation(ClientRole skillTarget, BattleInterface.Stations inputStations)
        {
            // For the two animal role types, the input station is ignored and a fixed first
            // station is returned.
            if (skillTarget.type == RoleType.CardAnimal)
            {
                return BattleInterface.Stations.PlayerIndex1;
            }
            else if (skillTarget.type == RoleType.MonsterAniaml)
            {
                return BattleInterface.Stations.MonsterIndex1;
            }
            return inputStations;

        }

        /// <summary>
        /// The member names are the texts accepted in words[2] of a MoveRole line, and Enum.Parse
        /// is case-sensitive.
        /// </summary>
        enum MoveTo
        {
            Self,
            Target,//左右
            TargetColumnTargetFrontRow,//右下左上
            TargetColumnSelfFrontRow,//左上右下
            MiddleColumnTargetFrontRow,//中心右下
            TargetRowCenter //目标那排的中点，推的方式最符合（波浪分裂）
        }
    }

    /// <summary>
    /// 播放动作
    /// </summary>
    class SkillExp_PlayAnimation : SkillExpParser
    {
        public float duation;
        public string anim;
        public float m_fHitTime;//受击时间

        public SkillExp_PlayAnimation() : base(SkillExpType.PlayAnimation) { }

        public override void Parse(string[] words)
        {
            base.Parse(words);
            anim = words[2];
            duation = 0;
            // TryParse writes 0 on failure, so a blank or malformed duration or hit time becomes 0
            // instead of throwing.
            float.TryParse(words[3], out duation);
            float.TryParse(words[4], out m_fHitTime);
        }

        public override float GetTotalDuation()
        {
            // A duation of 0 means the clip length is used, read from the Animation on
            // role.realmodel. For example, delay 0.2 with a 1.3 s clip gives 1.5; if the role,
            // model or clip is missing, the result is just the delay.
            float realDuation = duation;
            if (duation == 0 && role != null && role.realmodel != null)
            {
                Animation aniApper = role.realmodel.GetComponent<Animation>();
                if (aniApper != null && aniApper.GetClip(anim) != null)
                {
                    realDuation = aniApper.GetClip(anim).length;
                }
            }
            return delay + realDuation;
        }

        public override void Do(SkillProcessData skillProcessData)
        {
            // This uses role, which the group set when parsing, not skillProcessData.attacker. The
            // raw duation is passed on, and it may be 0.
            role.AddPlayAnim(anim, duation, delay);
        }
    }

    /// <summary>
    /// 相机特效
    /// </summary>
    class SkillExp_PlayCameraTexture : SkillExpParser
    {
        float duation;
        string strBgName;
        public SkillExp_PlayCameraTexture() : base(SkillExpType.PlayCameraTexture) { }

        public override void Parse(string[] words)
        {
            base.Parse(words);

            duation = float.Parse(words[2]);
            strBgName = words[3];//相机特效

            if (duation > 0)
            {
            } 
            if (strBgName != string.Empty)
            {
            }
        }

        public override void Do(SkillProcessData skillProcessData)
        {
            // Each Do adds a new PlayCameraTexture to the attacker's model carrying the background
            // name and timing.
            PlayCameraTexture playCameraTexture = skillProcessData.attacker.model.AddComponent<PlayCameraTexture>();
            playCameraTexture.delay = delay;
            playCameraTexture.duation = duation;
            playCameraTexture.strBgName = strBgName;
        }
        public override float GetTotalDuation()
        {
            // Only the delay is returned, so the texture's duration does not lengthen the group's
            // total.
            return delay;
        }
    }

    /// <summary>
    /// 播放剧情
    /// </summary>
    class SkillExp_PlayCutin : SkillExpParser
    {

        /// <summary>
        /// This step is not read from the script. SkillExpParserGroup.Parse adds it for skill index
        /// 2 without calling Parse, so the delay set here stays at 0.
        /// </summary>
        public SkillExp_PlayCutin() : base(SkillExpType.PlayCutin) 
        {
            delay = 0;
        }

        public override void Parse(string[] words)
        {
            base.Parse(words);
        }

        public override void Do(SkillProcessData skillProcessData)
        {
            // The voice is played only for RoleType.Card attackers; other types do nothing.
            if (skillProcessData.attacker.type == RoleType.Card)
            {
                string strCutInMic = skillProcessData.skill.data.CutInMic;
                // An empty value or "0" means no cut-in voice. In that case a warning is logged
                // and nothing is played.
                if (string.IsNullOrEmpty(strCutInMic) || strCutInMic == "0")
                {
                    Debuger.LogWarning("SkillExp_PlayCutin.Do:strCutInMic(" + strCutInMic + "),skill.data.Id(" + skillProcessData.skill.data.Id + ")");
                    return;
                }

                // Random.Range with int bounds excludes the maximum, so q is 1, 2 or 3 and the
                // path ends in "_1" to "_3".
                int q = UnityEngine.Random.Range(1, 4);
                string url = "Audios/cutin/" + skillProcessData.skill.data.CutInMic + "_" + q.ToString();
                AudioManager.me.Play(url, AudioManager.ChannelName.Cutin, false, true);
            }
        }

        public override float GetTotalDuation()
        {
            // A fixed 2 seconds is reserved for the cut-in, which stretches the group total to at
            // least 2 whenever this step is present.
            return delay + 2;
        }

    }

    /// <summary>
    /// 播放范围特效
    /// </summary>
    class SkillExp_PlayEffect : SkillExpParser
    {
        public float duation;
        public EffectPlacementType placement;
        public string effect;
        public string anchor;
        private bool reversed;

        public SkillExp_PlayEffect() : base(SkillExpType.PlayEffect) { }

        public override void Parse(string[] words)
        {
            base.Parse(words);
            duation = float.Parse(words[2]);
            string tempStr = words[3];

            // A "|reversed" suffix is cut off and sets the flag. For example, "blast|reversed"
            // gives "Effects/blast" with reversed true; the match is case-sensitive and anything
            // after the suffix is dropped.
            int indexFind = words[3].IndexOf("|reversed");
            if (indexFind != -1)
            {
                tempStr = words[3].Substring(0, indexFind);
                reversed = true;
            }
            else
            {
                reversed = false;
            }

            effect = "Effects/" + tempStr;
            // The placement must be an EffectPlacementType member name, or Enum.Parse throws.
            placement = (EffectPlacementType)Enum.Parse(typeof(EffectPlacementType), words[4]);
            anchor = words[5];
        }

        public override void Do(SkillProcessData skillProcessData)
        {
            // The component gets the whole SkillProcessData and the reversed flag. Every Do adds a
            // new RolePlayEffect to the attacker's model.
            RolePlayEffect component = skillProcessData.attacker.model.AddComponent<RolePlayEffect>();
            component.delay = delay;
            component.duation = duation;
            component.effect = effect;
            component.anchor = anchor;
            component.placement = placement;
            component.skillProcessData = skillProcessData;
            if (reversed)
            {
                component.isReversed = true;
            }
            else
            {
                component.isReversed = false;
            }
        }

        public override float GetTotalDuation()
        {
            return delay + duation;
        }
    }
}
