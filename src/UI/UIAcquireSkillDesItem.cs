/*
 * Fills one skill slot (icon, name and description) of a card display, either for the hero show
 * card or for the first card of the call reward list. Both init methods find the three widgets
 * under the given root, store them with the slot position, and then fill them at once. The update
 * methods rely on those stored fields, so one of the init methods must run first. The skill name
 * comes from the skill table, while the description comes from the card table's big or small skill
 * text.
 */
using UnityEngine;

namespace UI
{
    public class UIAcquireSkillDesItem : UiCommon {
        UnityEngine.GameObject m_root;
        private UISprite spIcon;
        private UILabel lbName;
        private UILabel lbDes;
        /// <summary>
        /// Slot index; it picks both the skill and which description text is shown.
        /// </summary>
        private int pos;
        /// <summary>
        /// Sets up the slot for the call reward card and fills it through UpdateUi.
        /// </summary>
        public void InitInfo(GameObject go, int pos)
        {
            m_root = go;
            this.pos = pos;
            spIcon = PanelTools.Find<UISprite>(go, "Sprite/Icon");
            lbName = PanelTools.Find<UILabel>(go, "Sprite/SkName");
            lbDes = PanelTools.Find<UILabel>(go, "Sprite/SkDes");
            UpdateUi();
        }

        /// <summary>
        /// Does the same lookups as InitInfo, but fills the slot from the hero show card.
        /// </summary>
        public void InitHeroShow(GameObject go, int pos)
        {
            m_root = go;
            this.pos = pos;
            spIcon = PanelTools.Find<UISprite>(go, "Sprite/Icon");
            lbName = PanelTools.Find<UILabel>(go, "Sprite/SkName");
            lbDes = PanelTools.Find<UILabel>(go, "Sprite/SkDes");
            UpdateHeroShow();
        }

        public void UpdateHeroShow()
        {
            int cardid = DataMgr.DataManager.getBattleHeroShowData().getShowCardid();
            CardTableData _cd = Singleton<Table<CardTableData>>.me.GetById(cardid);
            // Position 2 is the big skill; any other position uses the small skill.
            int skillid = pos == 2 ? _cd.BigSkill : _cd.SmallSkill;
            spIcon.atlas = Game.Ins.m_atlasALlPrefab.atlasSkill;
            SkillTableData _skillData = Singleton<Table<SkillTableData>>.me.GetById(skillid);
            // When the skill id has no table row, the icon, name and description keep whatever
            // they showed before.
            if (_skillData != null)
            {
                ParameterDef.SetSkillAtlasAndIcon(spIcon, _skillData.Icon);
                // The loop only matches pos; position 0 sets the name but no description, and
                // positions outside 0 to 2 set neither.
                for (int i = 0; i < 3; i++)
                {
                    if (pos == i)
                    {
                        lbName.text = _skillData.SkillName;
                        if (pos == 2)
                        {
                            lbDes.text = _cd.BigSkillDesc;
                        }
                        else if (pos == 1)
                        {
                            lbDes.text = _cd.SmallSkillDesc;
                        }
                    }
                }
            }
        }


        public override void UpdateUi()
        {
            // Always reads the first card of the call reward list, so the list must be non-empty
            // and Skills must have an entry at pos.
            int skillid = DataMgr.DataManager.getCallRewardData().mCardList[0].Card.Skills[pos];
            spIcon.atlas = Game.Ins.m_atlasALlPrefab.atlasSkill;
            SkillTableData _skillData = Singleton<Table<SkillTableData>>.me.GetById(skillid);
            // The card row comes from the same first reward card, so the name and description
            // describe one card.
            int cardId = DataMgr.DataManager.getCallRewardData().mCardList[0].Card.Id;
            CardTableData _cardData = Singleton<Table<CardTableData>>.me.GetById(cardId);

            if (_skillData != null)
            {
                ParameterDef.SetSkillAtlasAndIcon(spIcon, _skillData.Icon);
                // Uses the same position matching as UpdateHeroShow: position 1 gets the small
                // skill description and position 2 the big one.
                for (int i = 0; i < 3; i++)
                {
                    if (pos == i)
                    {
                        lbName.text = _skillData.SkillName;
                        if (pos == 2)
                        {
                            lbDes.text = _cardData.BigSkillDesc;
                        }
                        else if (pos == 1)
                        {
                            lbDes.text = _cardData.SmallSkillDesc;
                        }
                    }
                }
            }
        }
    }
}
