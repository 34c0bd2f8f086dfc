/*
 * Fills one star-tier row of an artifact's skill list. Init binds the tier label and, for each of
 * two skills, a description, icon and frame by child path. UpdateShow then reads the star row for
 * that tier, looks up both skills by its ids, and writes the tier title, descriptions, icons and
 * quality frames. The text is colored green once the artifact reaches the tier and gray before
 * that.
 */
using UnityEngine;
using Client.Data;
using UI;

namespace UI
{
    public class ArtifactSkillItem
    {
        public UILabel statName;
        public UILabel des1;
        public UILabel des2;
        public UISprite icon1;
        public UISprite icon2;
        public UISprite bianKuang1;
        public UISprite bianKuang2;
        private Artifact _data;

        public ArtifactSkillItem()
        {
        }

        public void Init(GameObject obj)
        {
            this.statName = PanelTools.Find<UILabel>(obj, "Label");
            this.des1 = PanelTools.Find<UILabel>(obj, "Skill1/MiaoShu");
            this.des2 = PanelTools.Find<UILabel>(obj, "Skill2/MiaoShu");
            this.icon1 = PanelTools.Find<UISprite>(obj, "Skill1/Icon");
            this.icon2 = PanelTools.Find<UISprite>(obj, "Skill2/Icon");
            this.bianKuang1 = PanelTools.Find<UISprite>(obj, "Skill1/IconBianKuang");
            this.bianKuang2 = PanelTools.Find<UISprite>(obj, "Skill2/IconBianKuang");
        }

        public void UpdateShow(Artifact data, int star)
        {
            this._data = data;
            // Tier 4 on a three-star artifact is gray; at four stars or more it is green.
            Color nameColor = (data.artifect.Star >= star) ? Color.green : Color.gray;
            this.statName.text = "【" + star + Singleton<StringManager>.me.GetById(StringIndex.Name1431) + "】";
            // Star rows use the key ArtifactId * 10 + star, matching the star table reads
            // elsewhere.
            ArtifactStarTableData starData = Singleton<Table<ArtifactStarTableData>>.me.GetById(data.artifect.ArtifactId * 10 + star);
            ArtifactSkillTableData t_skill1Data = Singleton<Table<ArtifactSkillTableData>>.me.GetById(starData.Skill1Id);
            this.des1.text = Singleton<StringManager>.me.GetById(StringIndex.Name1457) + t_skill1Data.SkillName + "：" + t_skill1Data.GetNewDesc();
            this.des1.color = (this.statName.color = (nameColor));
            this.icon1.spriteName = t_skill1Data.Icon;
            // The first frame takes its quality from the artifact's table row, the second from the
            // artifact instance.
            this.bianKuang1.spriteName = CardUtils.getQualityBoxName(data.artifectData.Quality);
            ArtifactSkillTableData t_skill2Data = Singleton<Table<ArtifactSkillTableData>>.me.GetById(starData.Skill2Id);
            this.des2.text = Singleton<StringManager>.me.GetById(StringIndex.Name1458) + t_skill2Data.SkillName + "：" + t_skill2Data.GetNewDesc();
            this.des2.color = (this.statName.color = (nameColor));
            this.icon2.spriteName = t_skill2Data.Icon;
            this.bianKuang2.spriteName = CardUtils.getQualityBoxName(data.artifect.Quality);
        }
    }
}
