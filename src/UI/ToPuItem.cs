/*
 * Shows the breakthrough step for the advanced data's ItemIndex: its name, icon, a
 * quality-coloured label and a quality frame. The before view reads getCardQualityLevelData1 and
 * the after view reads getCardQualityLevelData with false. The stars and the number object are
 * hidden in Init and never shown here.
 */
using UnityEngine;
using Client.Data;
using DataMgr;

namespace UI
{
    public class ToPuItem
    {
        public UISprite kuang;
        public UISprite Icon;
        public UILabel talentName;
        private GameObject starPar;
        private GameObject number;
        private bool isafter;
        /// <summary>
        /// Fetched again on every UpdateShow, so it holds only the latest lookup.
        /// </summary>
        private CardQualityLevelData qualitydata;
        private GameObject[] stars = new GameObject[5];

        public void Init(GameObject obj, bool isafter)
        {
            kuang = PanelTools.Find<UISprite>(obj, "Kuang");
            Icon = PanelTools.Find<UISprite>(obj, "Icon");
            talentName = PanelTools.Find<UILabel>(obj, "Name");
            for (int i = 0; i < stars.Length; i++)
            {
                stars[i] = PanelTools.Find(obj, "Stars/Star" + (i + 1));
                stars[i].gameObject.SetActive(false);
            }
            starPar = PanelTools.Find(obj, "Stars");

            number = PanelTools.Find(obj, "Number");
            number.SetActive(false);

            this.isafter = isafter;
            UpdateShow();
        }

        public void UpdateShow()
        {
            UiCardAdvancedData advancedData = DataManager.getUiCardAdvancedData();
            qualitydata = TupoData.getCardQualityLevelData1(advancedData.ItemIndex);

            if (isafter)
            {
                qualitydata = TupoData.getCardQualityLevelData(advancedData.ItemIndex, false);
            }

            // When no quality row is found, the widgets keep whatever they showed before.
            if (advancedData != null && qualitydata != null)
            {
                talentName.text = qualitydata.StepName;
                Icon.spriteName = qualitydata.StepIcon;
                // Entries 0, 1 and 2 set the name's gradient top, gradient bottom and effect
                // colour.
                Color[] tempColors = UiCardData.me.GetColorsByQuality(qualitydata.Quality);
                talentName.gradientTop = tempColors[0];
                talentName.gradientBottom = tempColors[1];
                talentName.effectColor = tempColors[2];
                kuang.spriteName = CardUtils.getQualityBoxName(qualitydata.Quality);
            }
        }
    }
}
