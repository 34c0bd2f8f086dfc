/*
 * Base for one script line. Parse stores words[1] times 10000 as delay, so 0.5 gives 5000;
 * subclasses set the type and override Parse and Do.
 */
namespace BattleHost
{
    class SkillExpParser
    {
        public Role role;
        public SkillExpType type;
        public long delay;

        public SkillExpParser(SkillExpType type)
        {
            this.type = type;
        }

        public virtual void Parse(string[] words)
        {
            delay = (long)(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture) * 10000);
        }

        public virtual void Do(SkillProcessData skillProcessData)
        { }
    }
}
