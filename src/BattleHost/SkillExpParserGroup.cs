/*
 * Turns one script section into an ordered list of line parsers and runs them. ParseContent builds
 * one parser for each recognised line, sets its role, and flags the first and last ReleaseSkill,
 * FireBullet and Bounce lines. Do then calls every parser except BeHitEffect ones, in script
 * order, with the same SkillProcessData. mMultiSkillCount is counted once, right after parsing.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using BattleInterface;


namespace BattleHost
{
    class SkillExpParserGroup
    {
        Role role;
        public List<SkillExpParser> parseGroup;
        /// <summary>
        /// Counts lines of type ReleaseSkill or FireBullet. Bounce parsers carry the type
        /// FireBullet, so they count too.
        /// </summary>
        public int mMultiSkillCount;

        public SkillExpParserGroup(Role role, int skillindex)
        {
            // Builds an empty group; mMultiSkillCount stays 0.
            this.role = role;
            parseGroup = new List<SkillExpParser>();
        }

        public SkillExpParserGroup(Role role, string content, int skillindex)
        {
            this.role = role;
            parseGroup = new List<SkillExpParser>();
            Parse(content, skillindex);
            mMultiSkillCount = GetReleaseSkillCount();
        }

        public SkillExpParser GetByType(SkillExpType type)
        {
            // Returns the first parser of the type, while GetSkillExpParser returns the last one.
            foreach (SkillExpParser p in parseGroup)
            {
                if (p.type == type)
                    return p;
            }
            return null;
        }

        /// <summary>
        /// 技能总数
        /// </summary>
        public int GetSkillParserCount()
        {
            return parseGroup.Count;
        }

        /// <summary>
        /// 释放技能与子弹的条数
        /// </summary>
        public int GetReleaseSkillCount()
        {
            // Example: a section with ReleaseSkill, Bounce and PlayAnimation lines gives 2.
            int count = 0;
            for (int i = 0; i < parseGroup.Count; i++)
            {
                SkillExpParser parser = parseGroup[i];
                if (parser.type == SkillExpType.ReleaseSkill)
                {
                    count++;
                }
                if (parser.type == SkillExpType.FireBullet)
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// 解析技能配置脚本
        /// </summary>
        public virtual void ParseContent(string strAllContent)
        {
            string[] lines = strAllContent.Split('\n');
            // 解析技能脚本
            SkillExp_ReleaseSkill _Skill_JumpReleaseFirst = null;
            SkillExp_ReleaseSkill _Skill_JumpReleaseLast = null;
            SkillExp_FireBullet _Skill_FireBulletFirst = null;
            SkillExp_FireBullet _Skill_FireBulletLast = null;
            SkillExp_Bounce _Skill_BounceFirst = null;
            SkillExp_Bounce _Skill_BounceLast = null;
            for (int i = 0; i < lines.Length; i++)
            {
                string line = lines[i];
                // Text after "//" is dropped, and what remains is skipped if it is shorter than
                // two characters.
                int indexOfSplashSplash = line.IndexOf("//");
                string strWithoutDescription = indexOfSplashSplash == -1 ? line : line.Substring(0, indexOfSplashSplash);
                if (strWithoutDescription.Length < 2)
                    continue;

                string[] words = strWithoutDescription.Split(',');
                for (int j = 0; j < words.Length; j++)
                {
                    // Trims spaces, tabs and line breaks, which also removes the "\r" left by
                    // "\r\n" endings, since the split was only on '\n'.
                    words[j] = words[j].Trim(new char[] { ' ', '\r', '\n', '\t' });
                }

                // Lines with fewer than three fields are ignored, but some parsers read further:
                // FireBullet and Bounce read up to words[5], PlayAnimation words[4] and RemoveBuff
                // words[3]. A line shorter than that throws from Parse.
                if (words.Length >= 3)
                {
                    SkillExpParser parser = null;
                    // Keywords are compared case-sensitively, and a line with any other first word
                    // makes no parser.
                    if (words[0].CompareTo("ReleaseSkill") == 0)
                    {
                        parser = new SkillExp_ReleaseSkill();
                        if (_Skill_JumpReleaseFirst == null)
                        {
                            _Skill_JumpReleaseFirst = parser as SkillExp_ReleaseSkill;
                        }
                        _Skill_JumpReleaseLast = parser as SkillExp_ReleaseSkill;
                    }
                    else if (words[0].CompareTo("FireBullet") == 0)
                    {
                        parser = new SkillExp_FireBullet();
                        if (_Skill_FireBulletFirst == null)
                        {
                            _Skill_FireBulletFirst = parser as SkillExp_FireBullet;
                        }
                        _Skill_FireBulletLast = parser as SkillExp_FireBullet;
                    }
                    else if (words[0].CompareTo("Bounce") == 0)
                    {
                        parser = new SkillExp_Bounce();
                        if (_Skill_BounceFirst == null)
                        {
                            _Skill_BounceFirst = parser as SkillExp_Bounce;
                        }
                        _Skill_BounceLast = parser as SkillExp_Bounce;
                    }
                    else if (words[0].CompareTo("RemoveBuff") == 0)
                    {
                        parser = new SkillExp_RemoveBuff();
                    }
                    else if (words[0].CompareTo("ReleaseBuff") == 0)
                    {
                        parser = new SkillExp_ReleaseBuff();
                    }
                    else if (words[0].CompareTo("PlayAnimation") == 0)
                    {
                        parser = new SkillExp_PlayAnimation();
                    }
                    if (parser != null)
                    {
                        parser.role = role;
                        parser.Parse(words);
                        // Parsers are kept in script order, which is the order Do runs them in.
                        parseGroup.Add(parser);
                    }
                }
            }
            // A kind that appears once is both first and last. Example: ReleaseSkill lines in
            // positions 1, 3 and 5 make 1 the first, 5 the last, and 3 neither.
            if (_Skill_JumpReleaseFirst != null)
            {
                _Skill_JumpReleaseFirst.isFirstReleaseSkill = true;
            }
            if (_Skill_JumpReleaseLast != null)
            {
                _Skill_JumpReleaseLast.isLastReleaseSkill = true;
            }
            if (_Skill_FireBulletFirst != null)
            {
                _Skill_FireBulletFirst.isFirstReleaseSkill = true;
            }
            if (_Skill_FireBulletLast != null)
            {
                _Skill_FireBulletLast.isLastReleaseSkill = true;
            }
            if (_Skill_BounceFirst != null)
            {
                _Skill_BounceFirst.isFirstReleaseSkill = true;
            }
            if (_Skill_BounceLast != null)
            {
                _Skill_BounceLast.isLastReleaseSkill = true;
            }
        }

        public virtual void Parse(string content, int skillindex)
        {
            // The three ranges cover every int exactly once, so ParseContent runs once for any
            // skillindex.
            if (skillindex <= 2)
            {
                ParseContent(content);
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

        public virtual void Do(SkillProcessData skillProcessData)
        {
            foreach (SkillExpParser parser in parseGroup)
            {
                if (parser.type != SkillExpType.BeHitEffect)
                    parser.Do(skillProcessData);
            }
        }

        public SkillExpParser GetSkillExpParser(SkillExpType eType)
        {
            SkillExpParser skillExpParser = null;
            // Scans the whole list and keeps the last match, or returns null if there is none.
            for(int i=0;i<parseGroup.Count;i++)
            {
                if(parseGroup[i].type==eType)
                {
                    skillExpParser=parseGroup[i];
                }
            }
            return skillExpParser;
        }
    }
}
