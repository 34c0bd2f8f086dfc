/*
 * Shows five skill rows for one artifact taken from the card data's main panel. Initimp caches the
 * row template and scroll view, wires the close button and hides the panel. Each onShow picks the
 * artifact again and calls UpdateSkillData, which builds the rows on the first show and only
 * refills them afterward. Closing just hides the panel.
 */
using System.Collections.Generic;
using Client.Data;
using UnityEngine;
using Common;
using Net.Data;
using DataMgr;

namespace UI
{
	public class ArtifaceSkillPanel : PanelBase
	{

		GameObject itemInstance;
		public GameObject closeBtn;
		public GameObject mGrid;
		public UIScrollView mView;
		public List<ArtifactSkillItem> skills;
		Artifact data;
		PanelID id = PanelID.ArtifactSkill;
		public override string GetResPath()
		{
			return "UiArtifactSkill";
		}
		public override PanelID GetPanelID()
		{
            return id;
		}
		protected override void Initimp(List<GameObject> prefabs)
		{
			// The skill row template is the second loaded prefab; it is the only prefab used here.
			itemInstance = prefabs[1];
			closeBtn = PanelTools.Find(Root, "CloseButton");
			UIEventListener.Get(closeBtn).onClick = CloseHandle;
			mView = PanelTools.Find<UIScrollView>(Root, "ScrollViewBody/ScrollView");
			mGrid = PanelTools.Find(mView.gameObject, "Grid");
			skills = new List<ArtifactSkillItem>();
			SetVisible(false);
		}

		protected override void onShow()
		{		
			// data is reassigned on every show so that reused rows pick up the newly chosen
			// artifact before UpdateData runs.
			base.onShow();
			// indexDetail selects which of the main panel's artifacts to show.
			data= Singleton<UiCardData>.me.mainPanel.artifacts[DataManager.getArtifaceData().indexDetail];
			UpdateSkillData();
			Singleton<GameUIManager>.me.SetUIPanelDepth(mView.gameObject);
			
		}
		public void UpdateSkillData()
		{
			// Five rows are created only once; later shows reuse them.
			if (skills.Count == 0)
			{
				CreatObjects();
			}
			else
			{
				UpdateData();
			}
		}
        public void CreatObjects() 
        {
            for (int i = 0; i < 5; i++) 
            {
                GameObject skill = PanelTools.AddChild(mGrid, itemInstance);
                ArtifactSkillItem item = new ArtifactSkillItem();
                skills.Add(item);
                item.Init(skill);
				// Rows stack downward 210 units apart at x 35. For example, the fifth row (i = 4)
				// lands at y = -840.
				skill.transform.localPosition = new Vector3(35, -210 * i, 0);
            }
			UpdateData();
        }
		public void UpdateData()
		{
			for (int i = 0; i < skills.Count; i++)
			{
				// Skill slots are numbered from 1.
				skills[i].UpdateShow(data,i+1);
			}
		}
		
		
		/// <summary>
		/// Closing only hides the panel; the rows and the cached artifact stay for the next show.
		/// </summary>
		void CloseHandle(GameObject go)
		{
			SetVisible(false);
		}
	}

}
