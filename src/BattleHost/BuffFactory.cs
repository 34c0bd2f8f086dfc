/*
 * Builds Buff objects from buff table data. The id overload looks up the BuffData and forwards to
 * the data overload. That overload checks the BuffType first, then the status Type, and otherwise
 * returns a plain Buff. Both New methods are static and do not touch the singleton instance, which
 * only carries uidCounter for Reset to set back to zero.
 */
namespace BattleHost
{
    using BattleInterface;
    /// <summary>
    /// Picks the Buff subclass: the Aura buff type wins over any status type, and unlisted types
    /// get a plain Buff.
    /// </summary>
    class BuffFactory : Singleton<BuffFactory>
    {
        public int uidCounter;
        public void Reset()
        {
            uidCounter = 0;
        }

        /// <summary>
        /// Returns null for an unknown id; every caller must check.
        /// </summary>
        public static Buff New(int buffid,Role caster, Buff casterBuff = null)
        {
            BuffData data = Table.GetBuffData(buffid);
            // The id overload never passes a root, so the data overload always receives casterroot
            // as null from this path.
            if (data != null)
                return New(data, caster, casterBuff);
            else
                return null;
        }

        /// <summary>
        /// data must not be null, because the first switch reads data.BuffType before any check.
        /// </summary>
        public static Buff New(BuffData data, Role caster, Buff casterBuff = null,Role casterroot = null)
        {
            switch (data.BuffType)
            {
                case BuffType.Aura:
                    // Only Aura and plain buffs receive casterroot; the specialised subclasses
                    // fall back to caster as the root.
                    return new BuffArna(data, caster, casterBuff, casterroot);
            }

            // Reached only when BuffType is not Aura. For example, data with BuffType Aura and
            // Type JiSi yields a BuffArna, never a BuffJiSi.
            switch (data.Type)
            {
                // Each subclass here gets only data, caster and casterBuff. Any casterroot given
                // to New is dropped for these types.
                case BuffStatusType.BianYang:
                    return new BuffBianYang(data, caster, casterBuff);
                case BuffStatusType.QuSanJianYi:
                    return new BuffQuSanJianYi(data, caster, casterBuff);
                case BuffStatusType.QuSanZengYi:
                    return new BuffQuSanZengYi(data, caster, casterBuff);
                case BuffStatusType.JiSi:
                    return new BuffJiSi(data, caster, casterBuff);
                case BuffStatusType.JingHua:
                    return new BuffJingHua(data, caster, casterBuff);
                case BuffStatusType.BianShenQiShi:
                    return new BuffBianShenQiShi(data, caster, casterBuff);
                case BuffStatusType.ZiBao:
                    return new BuffZiBao(data, caster, casterBuff);
                case BuffStatusType.BingheFlag:
                    return new Buff_BingheFlag(data, caster, casterBuff);
                case BuffStatusType.BinghePassiveSkill2:
                    return new Buff_BinghePassiveSkill2(data, caster, casterBuff);
                case BuffStatusType.BossDeGuLa:
                    return new Buff_BossDeGuLa(data, caster, casterBuff);
                case BuffStatusType.BossDaHuoQiu:
                    return new Buff_BossDaHuoQiu(data, caster, casterBuff);
                case BuffStatusType.BossGangGui:
                    return new Buff_BossGangGui(data, caster, casterBuff);
                case BuffStatusType.BossHuoYanLong:
                    return new Buff_BossHuoYanJuLong(data, caster, casterBuff);
                case BuffStatusType.BossJinMu:
                    return new Buff_BossJinMu(data, caster, casterBuff);
                case BuffStatusType.BossKuLouWang:
                    return new Buff_BossKuLouWang(data, caster, casterBuff);
                case BuffStatusType.BossSiWangZhiMao:
                    return new Buff_BossMoGu(data, caster, casterBuff);
                case BuffStatusType.BossShuangTouGou:
                    return new Buff_BossShuangTouQuan(data, caster, casterBuff);
                case BuffStatusType.BossYuanZhengLong:
                    return new Buff_BossYuanZhengLong(data, caster, casterBuff);
                case BuffStatusType.TianlongShield:
                    return new Buff_TianlongShield(data, caster, casterBuff);
            }
            // Every status type without a case above lands here, including any type added later,
            // and gets a plain Buff. This is the only branch besides Aura that keeps the supplied
            // casterroot.
            return new Buff(data, caster, casterBuff,casterroot);
        }
    }
}
