/*
 * Holds an animation line's name, length and hit time; Do does nothing, so the line only affects
 * parsing.
 */
using UnityEngine;

namespace BattleHost
{
    class SkillExp_PlayAnimation : SkillExpParser
    {
        public float duation;    // 动画时长 只能是数字
        public string anim;      // 动画参数 可以是字符串
        public float m_fHitTime;

        public SkillExp_PlayAnimation()
            : base(SkillExpType.PlayAnimation)
        { }

        public override void Parse(string[] words)
        {
            base.Parse(words);
            anim = words[2];
            duation = 0;
            // TryParse uses the current culture, unlike the base delay, and leaves 0 when the text
            // is not a number.
            float.TryParse(words[3], out duation);
            float.TryParse(words[4], out m_fHitTime);
        }

        public override void Do(SkillProcessData skillProcessData)
        {
        }
    }
}
