/*
 * Displays an artifact's name, icon, two star-tier attributes and star marker inside a given UI
 * object. Init finds the child widgets by path and records whether the view shows the next star.
 * Init must run before UpdateShow, which reads the star table row for the current or next star and
 * fills the labels and stars from it.
 */
using UnityEngine;
using UI;
using Client.Data;

public class AtifactItemBase
{
	protected UILabel lblName;
	protected UILabel lblProType1;
	protected UILabel lblProType2;
	public UITexture artifactIcon;
	private GameObject[] stars = new GameObject[5];
	private GameObject starPar;
	private bool isAfter;
	private Artifact artifactData;

	public void Init(GameObject obj, bool isafter)
	{
		this.lblName = PanelTools.Find<UILabel>(obj, "ArtifactName");
		this.lblProType1 = PanelTools.Find<UILabel>(obj, "ShuXing1");
		this.lblProType2 = PanelTools.Find<UILabel>(obj, "ShuXing2");
        this.artifactIcon = PanelTools.Find<UITexture>(obj, "ArtifactTexture");
 		for (int i = 0; i < this.stars.Length; i++)
		{
			this.stars[i] = PanelTools.Find(obj, "Stars/Star" + (i + 1));
		}
		this.starPar = PanelTools.Find(obj, "Stars");
		this.isAfter = isafter;
	}

	public void UpdateShow(Artifact data)
	{
		this.artifactData = data;
		this.lblName.text = this.artifactData.artifectData.Name;

        ItemData itemData = Singleton<Table<ItemData>>.me.GetById(data.artifectData.Id);
        this.artifactIcon.mainTexture = 
            Resources.Load<Texture2D>("UiTexUseCode/Artifact/"+itemData.Icon);

        int starLevel = this.artifactData.artifect.Star;
		// In the next-star view the star is raised by one while it is below StarNeed.Length. With
		// Star 2 and five entries it shows 3, and at the top it stays unchanged.
		if (this.isAfter && starLevel < this.artifactData.artifectData.StarNeed.Length)
		{
			starLevel++;
		}
		// Star rows are keyed ArtifactId * 10 + star, so artifact 1001 at star 3 reads row 10013.
		// If no row exists, the labels and stars keep their earlier values.
		ArtifactStarTableData starData = Singleton<Table<ArtifactStarTableData>>.me.GetById(this.artifactData.artifect.ArtifactId * 10 + starLevel);
		if (starData != null)
		{
			this.lblProType1.text = Utils.GetProTypeDesc((ENUM_EQUIPATT)starData.StarAttr[0]) + ":" + starData.StarAttrValue[0];
			this.lblProType2.text = Utils.GetProTypeDesc((ENUM_EQUIPATT)starData.StarAttr[1]) + ":" + starData.StarAttrValue[1];
			for (int i = 0; i < 5; i++)
			{
				// Only the star at index starLevel - 1 is lit.
				this.stars[i].SetActive(i == starLevel - 1);
			}
			this.starPar.SetActive(true);
		}
	}
}
