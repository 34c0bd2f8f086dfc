/*
 * Shows one artifact's icon, quality frame, talent badge, level and a single star for the artifact
 * picked by the artifact data's indexDetail in the main panel's artifact list. Init must run
 * first, since it caches the child widgets that UpdateShow writes to; isAfter raises the shown
 * star by one.
 */
using UnityEngine;
using Client.Data;
using DataMgr;

namespace UI
{
    public class ArtifactSuccessItem
    {
        public UISprite sprIcon;
        public UISprite sprKuang;
        public UISprite talent;
        public UILabel enhanceLv;
        public GameObject[] objStars = new GameObject[5];
        /// <summary>
        /// When true, the lit star is one higher than the artifact's current Star value.
        /// </summary>
        private bool isAfter;

        public void Init(GameObject obj, bool misAfter)
        {
            sprIcon = PanelTools.Find<UISprite>(obj, "Icon");
            sprKuang = PanelTools.Find<UISprite>(obj, "IconBianKuang");
            talent = PanelTools.Find<UISprite>(obj, "ZiZhi");
            for (int i = 0; i < objStars.Length; i++)
            {
                objStars[i] = PanelTools.Find(obj, "Stars/Star" + (i + 1));
            }
            enhanceLv = PanelTools.Find<UILabel>(obj, "Level");
            isAfter = misAfter;
            UpdateShow();
        }

        public void UpdateShow()
        {
            ArtifactData artifaceData = DataManager.getArtifaceData();
            int index = DataManager.getArtifaceData().indexDetail;
            Artifact data = UiCardData.me.mainPanel.artifacts[index];
            ItemData itemData = Table<ItemData>.me.GetById(data.artifectData.Id);
            ParameterDef.SetItemAtlasAndIcon(sprIcon, itemData.Icon, false);
            sprKuang.spriteName = CardUtils.getTalentBoxName(data.artifect.Quality);
            talent.spriteName = Utils.ArtifactTalent(data.artifect.Quality);
            enhanceLv.text = data.artifect.Level.ToString();
            // Only star index showTalent - 1 is lit. Example: Star 3 gives showTalent 2 and lights
            // objStars[1], or objStars[2] when isAfter is set; a showTalent of 0 or above 5 lights
            // none.
            int showTalent = data.artifect.Star - 1;
            if (isAfter)
            {
                showTalent++;
            }
            for (int i = 0; i < 5; i++)
            {
                if (i < showTalent && i == showTalent - 1)
                {
                    objStars[i].gameObject.SetActive(true);
                }
                else
                {
                    objStars[i].gameObject.SetActive(false);
                }
            }
        }
    }
}
