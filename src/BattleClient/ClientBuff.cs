/*
 * Holds one buff's client-side state. The constructor copies the step, status type and buff type
 * out of BuffData, keeps the caster, an optional caster buff and the unique id, and starts
 * smallStep at zero. It leaves suffer unset. BuffDestroy is an empty virtual hook that subclasses
 * can override.
 */
using BattleInterface;

namespace BattleClient
{
    public class ClientBuff
    {
        public BuffData data;
        public BuffType buffType;
        public BuffStatusType type;
        public ClientRole suffer;
        public ClientRole caster;
        public ClientBuff casterBuff;
        public int step;
        public int smallStep;
        public int m_iUID;

        public ClientBuff(BuffData data, ClientRole caster, int iUID, ClientBuff casterBuff = null)
        {
            this.data = data;
            this.caster = caster;
            this.casterBuff = casterBuff;
            this.step = data.Step;
            this.type = data.Type;
            this.buffType = data.BuffType;
            this.smallStep = 0;
            this.m_iUID = iUID;
        }

        public virtual void BuffDestroy()
        {

        }
    }
}
