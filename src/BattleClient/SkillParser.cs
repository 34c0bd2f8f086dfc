/*
 * A skill performance script is turned into an ordered list of SkillExpParser steps and then
 * driven. The constructor that takes content calls Parse, which calls ParseContent; that reads one
 * step per line and then marks which ReleaseSkill entries are first and last, and the constructor
 * then counts release steps. At play time Do runs every step except BehitEffect against a
 * SkillProcessData, DoBehit runs the BehitEffect steps for each defender, and GetTotalDuation
 * gives the latest end time. GetEffects and GetSounds collect the resource names the steps will
 * use.
 */
using System;
using System.Collections.Generic;

namespace BattleClient
{
    /// <summary>
    /// 技能表演解析器
    /// 解析对应Type的SkillExp解析类
    /// </summary>
    public class SkillExpParser
    {
        /// <summary>
        /// 要表演的角色
        /// </summary>
        public ClientRole role;
        /// <summary>
        /// 技能表演的类型
        /// </summary>
        public SkillExpType type;
        /// <summary>
        /// 技能表演延时。
        /// 通常在所有技能表演的时间轴上，延时是核心！
        /// 将每个技能表演开始时间（延时）统一起来
        /// </summary>
        public float delay;

        /// <summary>
        /// Subclasses pass their type here. The group's type checks, casts and filters all depend
        /// on this value.
        /// </summary>
        public SkillExpParser(SkillExpType type)
        {
            this.type = type;
        }

        /// <summary>
        /// 解析（解析成功会重载）
        /// </summary>
        /// <param name="words"></param>
        public virtual void Parse(string[] words)
        {
            // An empty delay only logs, and the float.Parse below then throws FormatException.
            // ParseContent passes at least three words, so words[1] exists.
            if (string.IsNullOrEmpty(words[1]))
            {
                Debuger.LogWarning("Error:words[0](" + words[0] + "),words[1](null)");
            }

            // With InvariantCulture, "0.5" always means one half, whatever the device locale.
            delay = float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 获得技能总时长（重载有意义）
        /// </summary>
        /// <returns>返回解析</returns>
        public virtual float GetTotalDuation()
        {
            // The delay is the default end time for steps that have no length of their own.
            return delay;
        }

        /// <summary>
        /// 执行组件功能
        /// </summary>
        /// <param name="skillProcessData"></param>
        public virtual void Do(SkillProcessData skillProcessData)
        {
            // Types without an override log this warning each time Do runs instead of throwing.
            // Because BeHitEffect has no Do override, the group's Do skips it.
            Debuger.LogWarning("No Implement Function for " + type.ToString() + " type of SkillExp");
        }

        /// <summary>
        /// 攻击者执行的效果
        /// </summary>
        /// <param name="defender"></param>
        public virtual void DoBehit(ClientRole defender)
        {
            // Only BeHitEffect overrides this; the group's DoBehit calls it for entries of that
            // type only.
            Debuger.LogWarning("No Implement Function for " + type.ToString() + " type of SkillExp");
        }
    }
    /// <summary>
    /// 技能表演组件组
    /// </summary>
    public class SkillExpParserGroup
    {
        public string name;


        /// <summary>
        /// 是否显示剧情cutin
        /// </summary>
        public static Boolean isShowCutin = false;//global


        /// <summary>
        /// 记录多段打击个数
        /// </summary>
        public int mMultiSkillCount;

        /// <summary>
        /// 记录使用该组件的角色
        /// </summary>
        ClientRole role;
        /// <summary>要表现的技能数据
        /// 
        /// </summary>

        public List<SkillExpParser> parseGroup;

        
        /// <summary>
        /// This leaves the list empty and sets no multi-hit count.
        /// </summary>
        public SkillExpParserGroup(ClientRole role,int skillindex)
        {
            this.role = role;
            this.parseGroup = new List<SkillExpParser>();
        }

        public SkillExpParserGroup(ClientRole role, string content, int skillindex)
        {
            this.role = role;
            this.parseGroup = new List<SkillExpParser>();
            // Parse must run before GetReleaseSkillCount, because the count is taken from the
            // filled list.
            Parse(content,skillindex);
            //获得技能段数
            mMultiSkillCount = GetReleaseSkillCount();
            //如果从配置文件得到的段数为0,会导致接下来的逻辑会死循环
            if (skillindex < 3 && mMultiSkillCount==0)
            {
                //技能文件配置错误
                throw new System.NotImplementedException(role.data.Name + "多段打击表中获取值为0,skillid为" + skillindex);
            }
            
            
        }

        public int GetSkillParserCount()
        {
            // This includes the cut-in entry that Parse may add for skill index 2.
            return parseGroup.Count;
        }

        /// <summary>
        /// Names are returned in list order, and duplicates are kept, unlike in GetSounds. A
        /// LinkCtrl with no bar in its column adds null. Bounce entries carry type FireBullet, so
        /// their model is listed through the base-class cast.
        /// </summary>
        public List<string> GetEffects()
        {
            List<string> list = new List<string>();
            for (int i = 0; i < parseGroup.Count; ++i)
            {
                SkillExpParser skillExpParser = parseGroup[i];
                if (skillExpParser.type == SkillExpType.PlayEffect)
                {
                    SkillExp_PlayEffect playEffect = skillExpParser as SkillExp_PlayEffect;
                    list.Add(playEffect.effect);
                }
                else if (skillExpParser.type == SkillExpType.BehitEffect)
                {
                    SkillExp_BeHitEffect behitEffect = skillExpParser as SkillExp_BeHitEffect;
                    list.Add(behitEffect.effect);
                }
                else if (skillExpParser.type == SkillExpType.FireBullet)
                {
                    SkillExp_FireBullet fireBullet = skillExpParser as SkillExp_FireBullet;
                    list.Add(fireBullet.model);
                }
                else if (skillExpParser.type == SkillExpType.LinkCtrl)
                {
                    SkillExp_LinkCtrl linkCtrl = skillExpParser as SkillExp_LinkCtrl;
                    list.Add(linkCtrl.m_strLineRes);
                }
                else if (skillExpParser.type == SkillExpType.BulletEffect)
                {
                    SkillExp_BulletEffect bulletEffect = skillExpParser as SkillExp_BulletEffect;
                    list.Add(bulletEffect.m_strEffect);
                }
            }
            return list;
        }


        /// <summary>
        /// 获得该段落的RealeaseSkillCount
        /// </summary>
        /// <returns></returns>
        public int GetReleaseSkillCount()
        {
            // ReleaseSkill and FireBullet entries both count, and Bounce counts too because its
            // type is FireBullet. For example, two FireBullet lines plus one ReleaseSkill line
            // give 3.
            int skillCount = 0;
            for (int i = 0; i < parseGroup.Count; ++i)
            {
                SkillExpParser skillExpParser = parseGroup[i];
                if (skillExpParser.type == SkillExpType.ReleaseSkill)
                {
                    ++skillCount;
                }
                //添加多段打击的配置文件中，不写ReleaseSkill的判断
                if (skillExpParser.type == SkillExpType.FireBullet)
                {
                    ++skillCount;
                }
            }
            return skillCount;
        }

        /// <summary>
        /// 解析
        /// </summary>
        /// <param name="strAllContent"></param>
        public virtual void ParseContent(string strAllContent)
        {
            // Lines are split on '\n' only; a trailing '\r' is removed by the Trim below.
            string[] list = strAllContent.Split('\n');
            // index starts at 1 so that only the first ReleaseSkill line gets IsFirstReleaseSkill
            // true. count totals the ReleaseSkill lines for DealReleaseSkillExp.
            int index = 1;
            int count = 0;
            for (int j = 0; j < list.Length; j++)
            {
                string strLine = list[j];

                // Everything from the first "//" on a line is dropped, including a "//" that
                // appears inside a value.
                int indexFind = strLine.IndexOf("//");
                string str = indexFind == -1 ? strLine : strLine.Substring(0, indexFind);
                // Blank lines and lines left with fewer than two characters after cutting comments
                // are skipped.
                if (str.Length < 2)
                    continue;

                string[] words = str.Split(',');
                for (int i = 0; i < words.Length; ++i)
                {
                    // Each field is trimmed of spaces, tabs and line-break characters, so
                    // "PlayEffect, 0.2" reads cleanly.
                    words[i] = words[i].Trim(new char[] { ' ', '\r', '\n', '\t' });
                }
                // Lines with fewer than three fields are ignored silently.
                if (words.Length >= 3)
                {
                    // An unknown type name throws from Enum.Parse. Known names with no class
                    // (PlayLift, FloatEffect, AnimEffect) return null and the line is skipped.
                    SkillExpParser exp = CreateSkillExpParser(words[0]);
                    if (exp == null)
                        continue;
                    // role is set before Parse so that steps such as PlayAnimation can use it
                    // later in GetTotalDuation and Do.
                    exp.role = role;
                    if (exp.type == SkillExpType.ReleaseSkill)
                    {
                        SkillExp_ReleaseSkill release = exp as SkillExp_ReleaseSkill;
                        ///<summary> 每个技能存在的ReleaseSkillExp组件
                        ///不是当前这一次（多段打击）的,IsRerelease=false
                        /// 通过IsFirstReleaseSkill能确定这是每个技能的"第一个"ReleaseSkillExp，也就是这一次（多段打击）
                        /// </summary>
                        if (index == 1)
                        {
                            release.IsFirstReleaseSkill = true;
                        }
                        else
                        {
                            release.IsFirstReleaseSkill = false;
                        }

                        ++index;
                        ++count;
                    }

                    // Parse runs after the first-release flag is set. An exception from any step's
                    // Parse leaves this method and the constructor.
                    exp.Parse(words);
                    parseGroup.Add(exp);
                }
            }
            //整理ReleaseSkillExp
            DealReleaseSkillExp(count);
        }


        /// <summary>
        /// 创建SkillExp对象
        /// </summary>
        /// <param name="strTypeName"></param>
        /// <returns></returns>
        private SkillExpParser CreateSkillExpParser(string strTypeName)
        {
            SkillExpParser exp = null;
            // The name must match a SkillExpType member exactly, since this Enum.Parse overload is
            // case-sensitive.
            switch ((SkillExpType)Enum.Parse(typeof(SkillExpType), strTypeName))
            {
                case SkillExpType.PlayAnimation: exp = new SkillExp_PlayAnimation(); break;//播放动作
                case SkillExpType.PlaySound: exp = new SkillExp_PlaySound(); break;//播放声音
                case SkillExpType.PlayEffect: exp = new SkillExp_PlayEffect(); break;//角色上播放特效
                case SkillExpType.PlayLift: break;//升降台特效
                case SkillExpType.SwitchCamera: exp = new SkillExp_SwitchCamera(); break;//切换相机
                case SkillExpType.SwitchVisible: exp = new SkillExp_SwitchVisible(); break;//角色显示/隐藏
                case SkillExpType.FloatEffect: break;//角色上方飘字
                case SkillExpType.CameraShake: exp = new SkillExp_CameraShake(); break;//相机抖动
                case SkillExpType.MoveRole: exp = new SkillExp_MoveRole(); break;//移动角色
                case SkillExpType.Jump: exp = new SkillExp_Jump(); break;//原地跳跃
                case SkillExpType.ResetRole: exp = new SkillExp_ResetRole(); break;//重置角色位置
                case SkillExpType.TimeScale: exp = new SkillExp_TimeScale(); break;//时间缩放
                case SkillExpType.ChangeColor: exp = new SkillExp_ChangeColor(); break;//换颜色
                case SkillExpType.FireBullet: exp = new SkillExp_FireBullet(); break;//发射子弹
                case SkillExpType.Bounce: exp = new SkillExp_Bounce(); break;//弹射
                case SkillExpType.RemoveBuff: exp = new SkillExp_RemoveBuff(); break;//移除buff
                case SkillExpType.ReleaseBuff: exp = new SkillExp_ReleaseBuff(); break;//释放buff
                case SkillExpType.ReleaseSkill: exp = new SkillExp_ReleaseSkill(); break;//释放连带技
                case SkillExpType.BehitEffect: exp = new SkillExp_BeHitEffect(); break;//受击特效
                case SkillExpType.AnimEffect: break;//动画特效
                case SkillExpType.FlyStart: exp = new SkillExp_FlyStart(); break;//飞行开始
                case SkillExpType.RepeatFly: exp = new SkillExp_RepeatFly(); break;//重复飞行
                case SkillExpType.ReleaseFly: exp = new SkillExp_ReleaseFly(); break;//解除飞行
                case SkillExpType.AddAttackDown: exp = new SkillExp_AddAttackDown(); break;//技能取消施放前摇
                case SkillExpType.PlayCameraTexture: exp = new SkillExp_PlayCameraTexture(); break;//相机特效
                case SkillExpType.RotateModel: exp = new SkillExp_RotateModel(); break;//转向
                case SkillExpType.LinkCtrl: exp = new SkillExp_LinkCtrl(); break;//连线Ctrl
                case SkillExpType.BulletEffect: exp = new SkillExp_BulletEffect(); break;//子弹特效
                case SkillExpType.DestEffect: exp = new SkillExp_DestEffect(); break;//动态破碎
            }

            // A null result here comes only from the three types that have no class.
            if (exp == null)
            {
                UnityEngine.Debug.LogWarning("Warning CreateSkillExpParser:strTypeName(" + strTypeName + ")");
            }
            return exp;
        }

        /// <summary>
        /// 修改释放技能组件
        /// </summary>
        /// <param name="releaseSkillExpCount"></param>
        private void DealReleaseSkillExp(int releaseSkillExpCount)
        {
            // With zero or one ReleaseSkill, every entry keeps its default isLastReleaseSkill
            // value of true.
            if (releaseSkillExpCount == 0 || releaseSkillExpCount == 1)
                return;

            //修改每个不表明“最后释放技能ReleaseSkillExp”的状态
            for (int i = 0; i < parseGroup.Count; ++i)
            {
                if (parseGroup[i].type == SkillExpType.ReleaseSkill)
                {
                    // The count runs down so that only the final ReleaseSkill stays marked last.
                    // With three entries, the first two are set false and the third stays true.
                    --releaseSkillExpCount;
                    if (releaseSkillExpCount != 0)
                    {
                        SkillExp_ReleaseSkill skillExp_ReleaseSkill = parseGroup[i] as SkillExp_ReleaseSkill;
                        skillExp_ReleaseSkill.isLastReleaseSkill = false;
                    }
                }
            }
        }
        
        /// <summary>
        /// 解析技能表演
        /// </summary>
        /// <param name="content"></param>
        /// <param name="skillindex"></param>
        public virtual void Parse(string content,int skillindex)
        {
            // Every skillindex ends up in exactly one ParseContent call, through the ≤2, ==3 or ≥4
            // branch. Only index 2 also adds the cut-in.
            if (skillindex <= 2)
            {
                ParseContent(content);
            }
            if (skillindex == 2 && role.type != RoleType.CardAnimal && role.type != RoleType.MonsterAniaml)
            {
                // The cut-in is added after the script entries and without Parse, so it has a
                // delay of 0. It is not added for the two animal role types.
                parseGroup.Add(new SkillExp_PlayCutin());//这个不在配置文件中读取，手动添加一条剧情cutin
            }
            if (skillindex == 3)
            {
                ParseContent(content);
            }
            if (skillindex >= 4)
            {
                ParseContent(content);
            }
        }


        /// <summary>
        /// 执行组件功能
        /// </summary>
        /// <param name="skillProcessData"></param>
        public virtual void Do(SkillProcessData skillProcessData)
        {
            // Steps run in script order. Each one starts its own timing from its delay, so this
            // loop finishes at once and the steps play out later.
            foreach (SkillExpParser exp in parseGroup)
            {
                if (exp.type != SkillExpType.BehitEffect)
                {
                    exp.Do(skillProcessData);
                }
            }
        }
        /// <summary>
        /// 执行受击组件功能
        /// </summary>
        /// <param name="defender"></param>
        public virtual void DoBehit(ClientRole defender)
        {
            // Only hit-effect steps run here, once for each defender passed in.
            foreach (SkillExpParser exp in parseGroup)
            {
                if (exp.type == SkillExpType.BehitEffect)
                {
                    exp.DoBehit(defender);
                }
            }
        }

        /// <summary>
        /// 技能组件表演组持续时间
        /// </summary>
        /// <returns></returns>
        public virtual float GetTotalDuation()
        {
            //多段攻击动作大于部分技能时间
            float time = 0.0f;
            // The total is the latest end time, not a sum. For example, steps ending at 0.8, 1.5
            // and 2.0 give 2.0, and an empty list gives 0.
            foreach (SkillExpParser exp in parseGroup)
            {
                float itemDuation = exp.GetTotalDuation();
                if (time < itemDuation)
                    time = itemDuation;
            }
            return time;
        }

        /// <summary>
        /// 按照表演组件类型，获得某个组件
        /// </summary>
        /// <param name="eType"></param>
        /// <returns></returns>
        public SkillExpParser GetSkillExpParser(SkillExpType eType)
        {
            SkillExpParser skillExpParser = null;

            // The loop does not stop at a match, so the last entry of the type is returned, or
            // null if there is none.
            for (int i = 0; i < this.parseGroup.Count; ++i)
            {
                if (this.parseGroup[i].type == eType)
                {
                    skillExpParser = this.parseGroup[i];
                }
            }
            return skillExpParser;
        }

        /// <summary>
        /// Each sound name appears only once, in order of first appearance.
        /// </summary>
        public List<string> GetSounds()
        {
            List<string> list = new List<string>();
            for (int i = 0; i < parseGroup.Count; ++i)
            {
                SkillExpParser skillExpParser = parseGroup[i];
                if (skillExpParser.type == SkillExpType.PlaySound)
                {
                    SkillExp_PlaySound playSound = skillExpParser as SkillExp_PlaySound;
                    if (!list.Contains(playSound.sound))
                    {
                        list.Add(playSound.sound);
                    }
                }
            }
            return list;
        }
    }
}
