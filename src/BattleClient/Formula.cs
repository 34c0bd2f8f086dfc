using Client.Data;

namespace BattleClient
{
    /// <summary>
    /// The client's property sums. A card's fighting properties come worked out from the server
    /// (Card.Fight.Props: row 0 the base, row 1 what equipment, bonds and the rest add, one column
    /// per PropertyType); the card's shown final values are their sums.
    /// </summary>
    public static class Formula
    {
        /// <summary>
        /// The columns of Card.Fight.Props, numbered as ENUM_EQUIPATT.
        /// </summary>
        public enum PropertyType
        {
            None = 0,
            Ap = 1,
            Dpp = 2,
            Dmp = 3,
            Hp = 4,
            Sp = 5,
            Cp = 6,
            Dcp = 7,
            Tp = 8,
            Dtp = 9,
            OriMp = 10,
            HpRe = 11,
            MpRe = 12,
            HpTake = 13,
        }

        public static void UpdatePropertyForCard(ref Card card)
        {
            ApplyServerProperties(card);
        }

        public static void UpdatePropertyForAnimal(ref Card card)
        {
            ApplyServerProperties(card);
        }

        /// <summary>
        /// Sets the card's final values from the server's sums; a card the server sent no
        /// properties for keeps its table values.
        /// </summary>
        private static void ApplyServerProperties(Card card)
        {
            if (card.card == null || card.card.Fight == null || card.card.Fight.Props == null || card.card.Fight.Props.Length < 2)
            {
                return;
            }
            int[] baseValues = card.card.Fight.Props[0];
            int[] otherValues = card.card.Fight.Props[1];
            CardTableData d = card.data;
            d.FinalAttack = Sum(baseValues, otherValues, PropertyType.Ap);
            d.FinalPhysicalDefense = Sum(baseValues, otherValues, PropertyType.Dpp);
            d.FinalMagicDefense = Sum(baseValues, otherValues, PropertyType.Dmp);
            d.FinalHp = Sum(baseValues, otherValues, PropertyType.Hp);
            d.FinalSpeed = Sum(baseValues, otherValues, PropertyType.Sp);
            d.FinalCrit = Sum(baseValues, otherValues, PropertyType.Cp);
            d.FinalCriteDefense = Sum(baseValues, otherValues, PropertyType.Dcp);
            d.FinalTp = Sum(baseValues, otherValues, PropertyType.Tp);
            d.FinalDtp = Sum(baseValues, otherValues, PropertyType.Dtp);
            d.FinalInitEnergy = Sum(baseValues, otherValues, PropertyType.OriMp);
            d.FinalBloodRecover = Sum(baseValues, otherValues, PropertyType.HpRe);
            d.FinalEnergyRecover = Sum(baseValues, otherValues, PropertyType.MpRe);
        }

        private static int Sum(int[] baseValues, int[] otherValues, PropertyType type)
        {
            int i = (int)type;
            return (i < baseValues.Length ? baseValues[i] : 0) + (i < otherValues.Length ? otherValues[i] : 0);
        }

        /// <summary>
        /// The hp of a monster group: the final hp of its monsters added up.
        /// </summary>
        public static float GetAllHpByMonstergroups(int groupId)
        {
            MonsterGroupData group = Singleton<Table<MonsterGroupData>>.me.GetById(groupId);
            if (group == null)
            {
                return 0;
            }
            int[] monsters = { group.M1, group.M2, group.M3, group.M4, group.M5, group.M6 };
            float hp = 0;
            for (int i = 0; i < monsters.Length; i++)
            {
                CardTableData monster = monsters[i] != 0 ? Singleton<Table<CardTableData>>.me.GetById(monsters[i]) : null;
                if (monster != null)
                {
                    hp += monster.FinalHp;
                }
            }
            return hp;
        }

        /// <summary>
        /// A card's stat at a star for the star-up preview: the star's base value grown over the
        /// levels with the battle host's growth rule (level is zero-based, so level 0 shows the base;
        /// quality adds nothing here).
        /// </summary>
        public static int StarUpValue(int level, int star, float growth, int starValue)
        {
            return (int)Singleton<BattleHost.BattleHostHelperImpl>.me.PropertyFormula(BattleInterface.RoleProperty.Ap, growth, starValue, level + 1, star, 1);
        }

        /// <summary>
        /// The coin one diamond exchange gives: the Diamond2Coin row's coin, as the server grants it.
        /// </summary>
        public static int GetDiamondToCoin(int coin)
        {
            return coin;
        }
    }
}
