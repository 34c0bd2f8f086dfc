/*
 * Shows the enchant step of the card and step slot chosen in the advanced-card data: its frame,
 * icon, coloured step name and one star. The level comes from the card's StepEnchantLevel entry
 * and is one lower in the before view. If no enchant row exists for that level, the level below is
 * tried; if there is still none, the stars are hidden. Init caches the widgets and must run before
 * UpdateShow.
 */
using UnityEngine;
using Client.Data;
using DataMgr;

namespace UI
{
    public class TalentEnchantItem
    {
        public UISprite kuang;
        public UISprite Icon;
        public UILabel talentName;
        private GameObject starPar;
        private GameObject number;
        private bool isafter;
        private GameObject[] stars = new GameObject[5];

        public void Init(GameObject obj, bool isafter)
        {
            kuang = PanelTools.Find<UISprite>(obj, "Kuang");
            Icon = PanelTools.Find<UISprite>(obj, "Icon");
            talentName = PanelTools.Find<UILabel>(obj, "Name");
            for (int i = 0; i < stars.Length; i++)
            {
                stars[i] = PanelTools.Find(obj, "Stars/Star" + (i + 1));
                stars[i].SetActive(true);
            }
            starPar = PanelTools.Find(obj, "Stars");

            number = PanelTools.Find(obj, "Number");
            number.SetActive(false);
            this.isafter = isafter;
            UpdateShow();
        }

        public void UpdateShow()
        {
            Card card = DataManager.getUiCardAdvancedData().m_showCard;
            int talentIndex = DataManager.getUiCardAdvancedData().ItemIndex;
            // ItemIndex is 1-based here. Example: a StepEnchantLevel of 3 gives level 2 in the
            // before view and 3 in the after view.
            int nowTalentLevel = card.card.StepEnchantLevel[talentIndex - 1] - 1;
            if (isafter)
            {
                nowTalentLevel++;
            }
            CardEnchantData enchantData = EnchantData.getEnchantData(card.data.Id, talentIndex, nowTalentLevel);
            // The second argument is true only for the after view while the advanced data's mType
            // is TuPo.
            CardQualityLevelData talentData = TupoData.getCardQualityLevelData(talentIndex, isafter && DataManager.getUiCardAdvancedData().mType == UiAdvancedType.TuPo);

            if (enchantData == null)
            {
                enchantData = EnchantData.getEnchantData(card.data.Id, talentIndex, nowTalentLevel - 1);
            }

            if (enchantData != null)
            {
                talentName.text = Utils.GetProTypeDesc((ENUM_EQUIPATT)enchantData.Property) + ":" + enchantData.PropertyValue;
                kuang.spriteName = CardUtils.getQualityBoxName(talentData.Quality);
                talentName.text = talentData.StepName;

                // Entries 0, 1 and 2 of the returned colours set the label's gradient top,
                // gradient bottom and effect colour.
                Color[] tempColors = UiCardData.me.GetColorsByQuality(talentData.Quality);
                talentName.gradientTop = tempColors[0];
                talentName.gradientBottom = tempColors[1];
                talentName.effectColor = tempColors[2];

                Icon.spriteName = talentData.StepIcon;
                for (int i = 0; i < 5; i++)
                {
                    // Only star nowTalentLevel - 1 is lit: level 2 lights stars[1], and level 0
                    // lights none.
                    stars[i].SetActive(i == nowTalentLevel - 1);
                }
                starPar.SetActive(true);
            }
            else
            {
                starPar.SetActive(false);
            }
        }
    }
}
