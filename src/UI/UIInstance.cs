/*
 * Drives the chapter map panel for instance stages in two tabs, a common list and an elite list,
 * both built from the chapter table and split by chapter id. Paging, tab switches and direct jumps
 * all go through PageSwitch, which loads mItemData for mChapterIndex and reports whether that
 * chapter is open. OnTriggerChapterClick then builds the chapter's stage prefab, fills mInstanceId
 * from the chapter's start id and marks passed stages. GameData.Ins.mCurrentInstanceType selects
 * which list is read, so it must be set through UpdateInstanceView before PageSwitch or
 * recoverNormalData run. Clicking a stage records it in GameData and opens the description panel,
 * and m_isStillStop lets the next show return to that same chapter.
 */
namespace UI
{
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using BattleClient;
using Client.Data;
using Common;
using DataMgr;
using EnumType;
using Net.Data;
using UnityEngine;
	public class UIInstance : PanelBase
	{
	    public UIInstance():
			base()
		{
		}
		//////fields

		public bool m_isStillStop;
		/// <summary>
		/// Chapter index to restore on the next onShow when m_isStillStop is true; only meaningful
		/// while that flag is set.
		/// </summary>
		public int m_stillStopIndex;
		/// <summary>
		/// Stage buttons of the current chapter prefab, taken from its UiInstanceGroup; index i
		/// pairs with mInstanceId[i].
		/// </summary>
		private GameObject[] mInstanceGroup;
		/// <summary>
		/// Stage ids parallel to mInstanceGroup, rebuilt for each chapter as the chapter's Start id
		/// plus the slot index.
		/// </summary>
		private int[] mInstanceId;
		private GameObject mGridParent;
		private GameObject mInstanceParent;
		private UILabel mTitleLbl;
		/// <summary>
		/// Every chapter row from the table; it stays null until InitInstanceData runs, and that
		/// null check keeps the split into the two lists from running twice.
		/// </summary>
		private ArrayList mAllData;
		private ArrayList mCommonData;
		private ArrayList mEliteData;
		private int InstanceId;
		private const PanelID id = PanelID.InstancePanel;
		private GameObject mCurInstanceObject;
		/// <summary>
		/// Index into mCommonData or mEliteData, chosen by GameData.Ins.mCurrentInstanceType.
		/// PageSwitch may clamp it, so callers restore it after a failed page move.
		/// </summary>
		private int mChapterIndex;
		/// <summary>
		/// Selected tab: 0 for the common list, 1 for the elite list; it matches the position in
		/// buttons.
		/// </summary>
		private int mInstanceIndex;
		private GameObject pHandTipObj;
		/// <summary>
		/// The single hand-tip object, created on first use and then moved under whichever stage
		/// needs it.
		/// </summary>
		private GameObject mHandTipIns;
		/// <summary>
		/// Chapter row currently shown. PageSwitch overwrites it even when it reports the chapter
		/// as closed, which is why recoverNormalData is called after a refused move.
		/// </summary>
		private InstanceChapterData mItemData;
		private bool isHideRightBtn = false;
		/// <summary>
		/// Number of chapters in the active list; the right arrow is hidden when paging would reach
		/// this count.
		/// </summary>
		private int mTotalPage;
		private GameObject m_rightBtn;
		private GameObject m_leftBtn;
		/// <summary>
		/// Tab button names; the position of each name is the tab id passed to TabTrigger and
		/// SetBunState.
		/// </summary>
		private string[] buttons = new string[] { "Button_Normal", "Button_jingYing" };
		private GameObject mTipItem;
		private GameObject JingYingInsTip;
		public GameObject JingYingBtn;
		public GameObject m_passItem;
		public bool IsShowCurEffect = true;
		public GameObject m_backBtn;
		private GameObject objBackGround = null;
		private UiStarRewards starRewards = null;
		private GameObject XuZhangObj;
		private MeshRenderer xuzhangMeshRenderer;
		private string BgImgId;
		/// <summary>
		/// Background textures cached by image id for the time the panel is shown; onHide unloads
		/// and clears them.
		/// </summary>
		private Dictionary<string, Texture2D> mTextures;
		/// <summary>
		/// Blocks stage clicks from onShow until delayShowGuide has finished choosing a guide.
		/// </summary>
		private bool m_bIsCanClick = true;
		/// <summary>
		/// Message text set by PageSwitch when it returns -1; YouBtnClick shows it as the tip.
		/// </summary>
		private string ShowText;
		/// <summary>
		/// One multi-drop banner: a root object with a drop-type label and a rate label, located by
		/// child name under the panel root.
		/// </summary>
		private class UiDoubleReward
		{
			private GameObject main;
			private UILabel dropTypeLbl;
			private UILabel dropRateLbl;
			public UiDoubleReward(GameObject root, string name)
			{
				this.main = PanelTools.FindChild(root, name);
				this.dropTypeLbl = PanelTools.Find<UILabel>(root, string.Format("{0}/WuPinMingCheng", name));
			    this.dropRateLbl = PanelTools.Find<UILabel>(root, string.Format("{0}/BeiShu", name));
			}
			public void Update(string dropType, float dropRate)
			{
				this.dropTypeLbl.text = dropType;
				// The rate is inserted into a localized format string, so the shown wording comes
				// from the string table.
				this.dropRateLbl.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name1009), dropRate.ToString());
			}
			public void Show()
			{
				this.main.SetActive(true);
			}
			public void Hide()
			{
				this.main.SetActive(false);
			}
			
		}
		/// <summary>
		/// Slot 0 and slot 1 match the two banner roots built in Initimp; UpdateDropRateDisplay
		/// maps drop-rate keys onto these slots.
		/// </summary>
		UiDoubleReward[] doubleRewards = new UiDoubleReward[2];
	
		public override string GetResPath()
		{
			return "UIInstance.prefab";
		}
	
		public override PanelID GetPanelID()
		{
			return id;
		}
	
		/// <summary>
		/// Looks up all fixed child objects and wires the click handlers once. prefabs[2] is the
		/// hand-tip template and prefabs[3] the tip item. The panel starts hidden and the left
		/// arrow starts off, because paging begins at the first chapter.
		/// </summary>
		protected override void Initimp(List<GameObject> prefabs)
		{
			this.mTextures = new Dictionary<string, Texture2D>();
			this.mCommonData = new ArrayList();
			pHandTipObj = prefabs[2];
			mTipItem =prefabs[3];
			doubleRewards[0] = new UiDoubleReward(this.Root, "DuoBeiJiangLi1");
			doubleRewards[1] = new UiDoubleReward(this.Root, "DuoBeiJiangLi2");
			XuZhangObj = PanelTools.FindChild(this.Root, "XuZhangTeXiao");
			xuzhangMeshRenderer = PanelTools.Find<MeshRenderer>(Root, "XuZhangTeXiao/TexTureXuZhang/UI_Effect_XuZhangTeXiao/UI_Effect_XuZhang_WenZi");
			m_backBtn = PanelTools.Find(Root, "AnchorTopLeft/Button_Back");
            UIEventListener.Get(m_backBtn).onClick = BackButtonClick;
			mInstanceParent = PanelTools.FindChild(this.Root, "Items");
			mTitleLbl = PanelTools.Find(this.Root, "PanelTitle/TitleLbl").GetComponent<UILabel>();
			m_rightBtn = PanelTools.Find(this.Root, "AnchorRight/ButtonYou");
			m_leftBtn = PanelTools.Find(this.Root, "AnchorLeft/ButtonZuo");
			UIEventListener.Get(m_leftBtn).onClick = this.ZuoBtnClick;
			UIEventListener.Get(m_rightBtn).onClick = this.YouBtnClick;
			m_leftBtn.SetActive(false);
			// Both tabs share one handler, which tells them apart by the clicked object's name.
			for (int j = 0; j < buttons.Length; ++j)
			{
                UIEventListener.Get(PanelTools.Find(Root, "BtnGroup/" + buttons[j])).onClick = TriggerInstaceClick;
			}
			JingYingBtn = PanelTools.Find(Root, "BtnGroup/" + buttons[1]);
			starRewards = new UiStarRewards(Root);
			SetVisible(false);
		}
		/// <summary>
		/// Clicks stay disabled until delayShowGuide runs. That happens at once, or two seconds
		/// later when the current instance id is below 10102 and guide bit 41 is not yet set in
		/// ClickFunc. The chapter shown is either the one saved by IntoInstance (m_isStillStop) or
		/// the furthest open chapter found by SeekFinialCanChapter.
		/// </summary>
		protected override void onShow()
		{
			base.onShow();
			m_bIsCanClick = false;
			// The quick menu is told its parent panel before it is shown, so it can link back to
			// this panel.
			PanelManage.me.GetPanel<UIQuickMenu>(PanelID.QuickMenu).m_parentID = GetPanelID();
			Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel,PanelID.QuickMenu,null,true);
			showGuide();
			SetBunState(mInstanceIndex);
			bool isFindGuide = false;
			if(GameData.Ins.currentInsanceId<10102 && !Utils.getGuideCommonValue(41,Singleton<UserData>.me.player.Guide.ClickFunc))
			{
				isFindGuide = true;
			}
			if(m_isStillStop)
			{
				mChapterIndex = m_stillStopIndex;
				this.recoverNormalData();
				this.OnTriggerChapterClick();
			}
			else
			{
				SeekFinialCanChapter();
			}
				
			if(!isFindGuide)
			{
				this.delayShowGuide();
			}
			else
			{
				Game.Ins.InvokeFun(this.delayShowGuide, 2.0f);
			}
			// Runs after the chapter is set up because StarInit reads mInstanceGroup and
			// mItemData; false is passed to the box-open flag of the star rewards.
			StarInit(false);
			SingletonMonoBehaviour<AudioManager>.me.PlayRegistPanel("Audios/bgm/uibgm/main",GetPanelID(), AudioManager.ChannelName.BgMusic, true);
			
			// One-shot flag: it is cleared before the tip panel opens, so the tip appears only
			// once per request.
			if(DataManager.getInstaceDescData().isShowHighShopTip)
			{
				DataManager.getInstaceDescData().isShowHighShopTip = false;
				Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel,PanelID.UIHighShopTip,null,true);
			}
			
			
			this.UpdateDropRateDisplay();
	
			PanelManage.me.GetPanel<UiInstanceDesc>(PanelID.InstanceDescPanel).UpdateExtDrop();
			
			Singleton<GameUIManager>.me.SetTopPanelDepth(XuZhangObj, 1);
			UPdateRedPoint();
		}
		/// <summary>
		/// Must run after Initimp, because it adds into mCommonData created there. Chapter ids
		/// below 200 go to the common list and ids of 200 or more go to the elite list, in table
		/// order. mTotalPage starts at the common count.
		/// </summary>
		public void InitInstanceData()
		{
			if (mAllData == null)
			{
				mAllData = Singleton<Table<InstanceChapterData>>.me.GetAllData();
				for (int i = 0; i < mAllData.Count; i++)
				{
					InstanceChapterData itemData = mAllData[i] as InstanceChapterData;
					if (itemData.Id < 200)
					{
						mCommonData.Add(itemData);
					}
				}
				mTotalPage = mCommonData.Count;
				mEliteData = new ArrayList();
				for (int i = 0; i < mAllData.Count; i++)
				{
					InstanceChapterData itemData = mAllData[i] as InstanceChapterData;
					if (itemData.Id >= 200)
					{
						mEliteData.Add(itemData);
					}
				}
			}
		}
		/// <summary>
		/// Shows the chapter-intro effect at most once per chapter, and only for chapter ids whose
		/// hundreds digit is 1. Example: chapter 103 checks guide bit 40 + 3 = 43, loads the
		/// texture whose name ends in "03", then sets bit 43 and saves the guide state so the
		/// effect does not show again.
		/// </summary>
		private void CheckXuZhangShow()
		{
			XuZhangObj.SetActive(false);
			if (mItemData.Id / 100 != 1)
			{
				return;
			}
			if (!Utils.getGuideCommonValue(40 + (mItemData.Id % 100), Singleton<UserData>.me.player.Guide.ClickFunc))
			{
				string path = "UiTexUseCode/XuZhang/UI_Effect_XuZhang_WenZi_PT_" + mItemData.Id.ToString().Substring(1, 2);
				Texture2D ob = Resources.Load<Texture2D>(path);
				xuzhangMeshRenderer.material.mainTexture = ob;
				XuZhangObj.SetActive(true); 
				Singleton<UserData>.me.player.Guide.ClickFunc = Utils.setGuideCommonValue(40 + (mItemData.Id % 100), Singleton<UserData>.me.player.Guide.ClickFunc);
				Singleton<GuideManager>.me.SendToSeverSave(true);
			}
		}
		
		/// <summary>
		/// Tries the forced guides in a fixed order and stops at the first one that starts. Only
		/// when none starts does it try the two optional guides, and then the first-chapter entry.
		/// Clicks are re-enabled in every case.
		/// </summary>
		private void delayShowGuide()
		{
			Debuger.LogWarning("delayShowGuide:");
			Singleton<GuideManager>.me.ReGuideInstance();
			// 获取引导
			if (!Singleton<GuideManager>.me.StartGuide(GuideType.InstanceIntoPass))
				if (!Singleton<GuideManager>.me.StartGuide(GuideType.InstanceBack1))
					if (!Singleton<GuideManager>.me.StartGuide(GuideType.GuideStep34))
						if (!Singleton<GuideManager>.me.StartGuide(GuideType.GuideStep39))
					       if (!Singleton<GuideManager>.me.StartGuide(GuideType.InstanceBack2))
						        if (!Singleton<GuideManager>.me.StartGuide(GuideType.GuideStepInstance4))
					                if (!Singleton<GuideManager>.me.StartGuide(GuideType.InstanceBack4))
						                 if (!Singleton<GuideManager>.me.StartGuide(GuideType.GridGuide64))
					                          if (!Singleton<GuideManager>.me.StartGuide(GuideType.Instance5Back))
						                           if (!Singleton<GuideManager>.me.StartGuide(GuideType.GuideStep81))
					                                  if (!Singleton<GuideManager>.me.StartGuide(GuideType.Instance6_74))
					                                      if (!Singleton<GuideManager>.me.StartGuide(GuideType.InstanceBack5))
					                                          if (!Singleton<GuideManager>.me.StartGuide(GuideType.InstanceBack6))
					                                              if (!Singleton<GuideManager>.me.StartGuide(GuideType.InstanceElite))
			{
				// Optional guides are checked in order; the first whose condition fits runs, and
				// otherwise the chapter-entry guide is handed the current chapter index.
				GuideBase guidebase =Singleton<GuideManager>.me.GetGuideNotForced(GuideNotForced.Guide16);
				GuideBase guidebase1 =Singleton<GuideManager>.me.GetGuideNotForced(GuideNotForced.GuideUpSkill);
				if(guidebase.IsFitCondition())
				{
					guidebase.ProcessGuide();
				}else
					if(guidebase1.IsFitCondition())
				{
					guidebase1.ProcessGuide();
				}else
				{
				Singleton<GuideManager>.me.FirstChapterInto(mChapterIndex);
				}
				
			}
			m_bIsCanClick = true;
		}
	    /// <summary>
	    /// Needs mItemData and mChapterIndex already set by PageSwitch or recoverNormalData. It
	    /// replaces the old chapter prefab with the one named after the chapter id, reads its stage
	    /// buttons and background id, and assigns consecutive stage ids. Example: Start 10301 with
	    /// ten buttons gives 10301 through 10310. It then refreshes stage states and arrows and may
	    /// show the intro effect.
	    /// </summary>
	    private void OnTriggerChapterClick()
		{
			if (mCurInstanceObject != null)
			{
				PanelTools.DestroyGameObjectItem(mCurInstanceObject);
			}
			GameData.Ins.currentInsanceChapter = mChapterIndex;
			mCurInstanceObject = Resources.Load("UIPrefab/instance/InstanceItem" + mItemData.Id) as GameObject;
			mCurInstanceObject = PanelTools.AddChild(mInstanceParent, mCurInstanceObject);
			mInstanceGroup = mCurInstanceObject.GetComponent<UiInstanceGroup>().InstanceGroup;
			BgImgId = mCurInstanceObject.GetComponent<UiInstanceGroup>().ImgId;
			// The background texture object is the child named "BackGround1" inside the new
			// prefab, and the image id gets the "_01" suffix.
			ShowBackGroundTexture(BgImgId + "_01" , "BackGround1");
			
			mTitleLbl.text = mItemData.Desc + " " + mItemData.Name;
			mInstanceId = new int[mInstanceGroup.Length];
	        for (int i = 0; i < mInstanceId.Length; i++)
	        {
	            mInstanceId[i] = mItemData.Start + i;
	        }
	        for (int i = 0; i < mInstanceGroup.Length; i++)
	        {
	            UIEventListener.Get(mInstanceGroup[i]).onClick = IntoInstance;
	        }
	        UnlockInstance();
	        Check_L_R_Btn_State();
			
			CheckXuZhangShow();
		}
		/// <summary>
		/// Steps one chapter back. If PageSwitch refuses, the index goes back up and mItemData is
		/// restored, and the tip shows the returned level. Stepping below 0 resets to chapter 0 and
		/// only fixes the arrows.
		/// </summary>
		void ZuoBtnClick(GameObject go)
		{
			mChapterIndex--;
			if (mChapterIndex >= 0)
			{
				if (mChapterIndex == 0)
                {
                    m_leftBtn.SetActive(false);
                }
				// PageSwitch reloads mItemData for the new index; a result of 0 means the chapter
				// is open.
				int result = this.PageSwitch();
				if (result == 0)
				{
					OnTriggerChapterClick();
				}else{
					mChapterIndex++;
					recoverNormalData();
					PanelManage.me.ShowCommonTips(string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name63),result), ErrorID.Def);
				}
			}
			else
			{
				m_rightBtn.SetActive(true);
				m_leftBtn.SetActive(false);
				mChapterIndex = 0;
			}
			StarInit();
			UPdateRedPoint();
		}
		/// <summary>
		/// Red dots are only updated on arrows that are visible; each one asks whether the
		/// neighbouring chapter has a star reward to claim.
		/// </summary>
		private void UPdateRedPoint()
		{
			if(m_rightBtn.activeSelf)
			PanelTools.FindChild(m_rightBtn,"RedPoint").SetActive(checkRedPoint(false));
			if(m_leftBtn.activeSelf)
			PanelTools.FindChild(m_leftBtn,"RedPoint").SetActive(checkRedPoint(true));
		}
		private bool checkRedPoint(bool left)
		{
			// The neighbour is found by chapter id plus or minus one, not by list index. Example:
			// from chapter 104, the left arrow checks 103 and the right arrow checks 105.
			int currentID = left?mItemData.Id-1:mItemData.Id+1;
			return starRewards.checkGetReward(currentID);
		}
		/// <summary>
		/// Steps one chapter forward. On -1 (previous chapter cleared but level too low) it shows
		/// ShowText. On a positive result it shows the required level. Both cases undo the step.
		/// Stepping past the last chapter pins the index to the last one and hides the right arrow.
		/// </summary>
		void YouBtnClick(GameObject go)
		{
			mChapterIndex++;
			if (mChapterIndex < mTotalPage)
			{
				int result = this.PageSwitch();
				if (result == 0)
				{
					m_leftBtn.SetActive(true);
					OnTriggerChapterClick(); 
				}else if(result == -1)
				{
					mChapterIndex--;
					recoverNormalData();
					PanelManage.me.ShowCommonTips(ShowText, ErrorID.Def);
				}else{
					mChapterIndex--;
					recoverNormalData();
					PanelManage.me.ShowCommonTips(string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name63),result), ErrorID.Def);
				}
			}
			else
			{
				m_rightBtn.SetActive(false);
                m_leftBtn.SetActive(true);
				mChapterIndex = mTotalPage - 1;
			}
			StarInit();
			UPdateRedPoint();
		}
	
		/// <summary>
		/// Peeks at the next chapter by moving the index forward, asking PageSwitch, then moving
		/// back and restoring mItemData. The right arrow stays visible when the next chapter is
		/// open, or when it returns -1 so that a click can explain the level gap. Any positive
		/// result hides it.
		/// </summary>
		private void Check_L_R_Btn_State()
		{
		mChapterIndex ++;
		if(mChapterIndex < mTotalPage)
		{
			int result = this.PageSwitch();
			if(result == 0)  //我们自己的页面  不用更改状态   （开放出来的页面）
			{
				m_rightBtn.SetActive(true);
			}else   //别人的挑战页面 且 等级不足先隐藏右箭头  决定页面
			{
				m_rightBtn.SetActive(false);
				if(result == -1)
				{
					m_rightBtn.SetActive(true);
				}
				
				// The index is still the peeked one here, so a value above 1 means the current
				// chapter is at least the second.
				if(mChapterIndex > 1)
				{
				   m_leftBtn.SetActive(true);
				}
			}
			mChapterIndex --;
			this.recoverNormalData();
		}else
		{
			m_rightBtn.SetActive(false);
		    m_leftBtn.SetActive(true);
		    mChapterIndex = mTotalPage - 1;
		}
		
		}
	    /// <summary>
	    /// Maps the clicked tab's name to its index in buttons; an unmatched name falls back to tab
	    /// 0.
	    /// </summary>
	    public void TriggerInstaceClick(GameObject go)
	    {
			int id = 0;
	        for (int i = 0; i < buttons.Length; ++i)
	        {
	            if (go.name == buttons[i])
	            {
	                id = i;
	            }
	        }
	        TabTrigger(id);
			StarInit();
	    }
		/// <summary>
		/// Tab 0 always switches to the common list. Tab 1 switches only when the elite system
		/// unlock check passes; otherwise the current view stays as it is. Either way, an active
		/// elite tip is hidden and guide bit 5 is saved.
		/// </summary>
		public void TabTrigger(int id)
		{
			if(id == 0)
			{
				mTotalPage = mCommonData.Count;
				UpdateInstanceView(id);
				// UpdateInstanceView has reset the index to 0, so the search for the furthest open
				// chapter starts from the first chapter.
				SeekFinialCanChapter();
			}
			else
			{
				if(Singleton<SystemUnlockShowData>.me.CanOpen(SystemUnlockType.HighInstanceOpen, true))
				{
					m_leftBtn.SetActive(false);
					mTotalPage = mEliteData.Count;
				    UpdateInstanceView(id);
					SeekFinialCanChapter();
				}
				if (JingYingInsTip && JingYingInsTip.activeSelf)
                	{
                    	JingYingInsTip.SetActive(false);
						Singleton<UserData>.me.player.Guide.ClickFunc = Utils.setGuideCommonValue(5, Singleton<UserData>.me.player.Guide.ClickFunc);
						Singleton<GuideManager>.me.SendToSeverSave(false);
               		}
			}
		}
		/// <summary>
		/// Sets the shared instance type first, because PageSwitch and recoverNormalData read it to
		/// pick a list. The chapter index returns to 0.
		/// </summary>
		private void UpdateInstanceView(int id)
		{
			GameData.Ins.mCurrentInstanceType = id;
			this.mChapterIndex = 0;
			this.mInstanceIndex = id;
			SetBunState(mInstanceIndex);
		}
	    /// <summary>
	    /// Both tabs are first drawn unselected; only ids 0 and 1 then select one, so any other id
	    /// leaves neither selected.
	    /// </summary>
	    private void SetBunState(int id)
	    {
	        for (int j = 0; j < 2; ++j)
	        {
				PanelTools.Find(Root, "BtnGroup/" + buttons[j] + "/huitai").SetActive(true);
				PanelTools.Find(Root, "BtnGroup/" + buttons[j] + "/xuanzhong").SetActive(false);
			}
	        switch (id)
	        {
	            case 0:
                    PanelTools.Find(Root, "BtnGroup/" + buttons[id] + "/xuanzhong").SetActive(true);
					PanelTools.Find(Root, "BtnGroup/" + buttons[id] + "/huitai").SetActive(false);
	                break;	               
	            case 1:
					PanelTools.Find(Root, "BtnGroup/" + buttons[id] + "/xuanzhong").SetActive(true);
					PanelTools.Find(Root, "BtnGroup/" + buttons[id] + "/huitai").SetActive(false);
	                break;
	        }
	    }
		/// <summary>
		/// 获取chapter
		/// </summary>
		/// <param name="chaperId"></param>
		/// <returns></returns>
		private InstanceChapterData GetChapter(int chaperId)
		{
			for (int i = 0; i < mAllData.Count; i++)
			{
				InstanceChapterData itemData = mAllData[i] as InstanceChapterData;
				if (itemData.Id == chaperId)
				{
					return itemData;
				}
			}
			return null;
		}
		
		/// <summary>
		/// Gathers the star values of the current chapter's passed stages, in slot order, and
		/// stores them under the chapter id, replacing any earlier list. It then rebuilds the star
		/// reward box for that chapter. mInstanceGroup and mInstanceId must already be filled.
		/// </summary>
		public void StarInit(bool BoxOpenDefault = true)
		{
		    List<int> m_ListStar = new List<int>();
			for (int i = 0; i < mInstanceGroup.Length; i++)
			{
				if (Singleton<UserData>.me.player.Instance.Instances.ContainsKey(mInstanceId[i]))
				{
					m_ListStar.Add(Singleton<UserData>.me.player.Instance.Instances[mInstanceId[i]]);
				}
			}
			if (DataManager.getStarRewardsData().startCount.Keys.Contains(mItemData.Id))
			{
				DataManager.getStarRewardsData().startCount[mItemData.Id] = m_ListStar;
			}
			else
			{
				DataManager.getStarRewardsData().startCount.Add(mItemData.Id, m_ListStar);
			}

			starRewards.Init(mItemData.Id, BoxOpenDefault);
		}
		/// <summary>
		/// 当点击GameObject是检验是否存在引导
		/// </summary>
		private void showGuide()
		{
			// The check runs 0.1 seconds later through the game's invoke helper, not right away.
			Game.Ins.InvokeFun(this.onDelayFun, 0.1f);
		}
		
		private void onDelayFun()
		{
			if(Singleton<SystemUnlockShowData>.me.CanOpen(SystemUnlockType.HighInstanceOpen,false))
			{
			}
		}
		/// <summary>
		/// Walks forward from the current index for as long as PageSwitch reports open, then steps
		/// back to the last open chapter. Example: chapters 0 and 1 open and 2 locked, starting at
		/// 0, ends on index 1. If the first chapter checked is locked, the index drops to -1 and is
		/// then clamped to 0. Saved still-stop state is cleared first.
		/// </summary>
		private void SeekFinialCanChapter()
		{
			m_stillStopIndex = 0;
			m_isStillStop = false;
			int result = this.PageSwitch();
			if(result == 0)
			{
				mChapterIndex++;
				
				if(mChapterIndex < this.mTotalPage)
				{
					// Each recursive call handles the display itself, so this level returns
					// without showing the chapter a second time.
					SeekFinialCanChapter();
					return;
				}else
				{
					mChapterIndex--;
				}
			}else
			{
				mChapterIndex--;
			}	
			if(this.mChapterIndex < 0)
			{
				this.mChapterIndex = 0;
			}
			// PageSwitch may have loaded the refused chapter into mItemData, so it is reloaded for
			// the final index before display.
			this.recoverNormalData();
			this.OnTriggerChapterClick();
		}
		/// <summary>
		/// Reloads mItemData from the active list at mChapterIndex; the index must be within that
		/// list.
		/// </summary>
		private void recoverNormalData()
		{
			if(GameData.Ins.mCurrentInstanceType == 0)
           	{
               mItemData = mCommonData[mChapterIndex] as InstanceChapterData;
			}else
			{
				mItemData = mEliteData[mChapterIndex] as InstanceChapterData;
			}
		}
		/// <summary>
		/// 助手开放 页面开放的关联度
		/// 备注:进来的时候mChapterIndex和mItemData已做处理
		/// </summary>
		/// <returns>判断页面是否开放</returns>
		private int PageSwitch()
		{
			
			switch (GameData.Ins.mCurrentInstanceType)
           	{
	            case 0:
					if(mChapterIndex >= mCommonData.Count || mChapterIndex < 0)
					{
						mChapterIndex = mCommonData.Count - 1;
						mTotalPage = mCommonData.Count;
					}
					mItemData = mCommonData[mChapterIndex] as InstanceChapterData;
					// A common chapter with PreId 0 has no prerequisite, leaves the switch and
					// ends with 0, which means open.
					if(mItemData.PreId == 0)
				     {}else
				    {
						InstanceChapterData preChapterTD = Singleton<Table<InstanceChapterData>>.me.GetById(mItemData.PreId);
						if(	Singleton<UserData>.me.player.Instance.Instances.ContainsKey(preChapterTD.End) 
							&& mItemData.Level <= Singleton<UserData>.me.player.TeamLevel)
						{
							return 0;
						}else if(Singleton<UserData>.me.player.Instance.Instances.ContainsKey(preChapterTD.End))
						{
							ShowText = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name325), mItemData.Level);
							return -1;
						}else
						{
							return mItemData.Level;
						}
					}
				break;
	            case 1:
					if(mChapterIndex >= mEliteData.Count  || mChapterIndex < 0)
					{
						mChapterIndex = mEliteData.Count - 1;
						mTotalPage = mEliteData.Count;
					}
					mItemData = mEliteData[mChapterIndex] as InstanceChapterData;
					// Elite chapters whose Type is not 2 always report 1000000, so callers treat
					// them as closed with that value.
					if(mItemData.Type == 2)
				    {
						InstanceChapterData preChapterTD = Singleton<Table<InstanceChapterData>>.me.GetById(mItemData.PreId);
						// Chapter 201 only needs the linked common chapter cleared plus the level.
						// Later elite chapters also need the previous elite chapter (id minus one)
						// cleared.
						if(mItemData.Id == 201)
						{
							if(	Singleton<UserData>.me.player.Instance.Instances.ContainsKey(preChapterTD.End) 
								&& mItemData.Level <= Singleton<UserData>.me.player.TeamLevel)
							{
								return 0;
							}else
							{
								return mItemData.Level;
							}
						}else
						{	
							InstanceChapterData preChapter = GetChapter(mItemData.Id-1);
							if(	Singleton<UserData>.me.player.Instance.Instances.ContainsKey(preChapterTD.End) 
							&& Singleton<UserData>.me.player.Instance.Instances.ContainsKey(preChapter.End)
							&& mItemData.Level <= Singleton<UserData>.me.player.TeamLevel)
							{
								return 0;
							}else if(Singleton<UserData>.me.player.Instance.Instances.ContainsKey(preChapter.End))
							{
								ShowText = Singleton<StringManager>.me.GetById(StringIndex.Name326);
								return -1;
							}else
							{
								return mItemData.Level;
							}
						}
					}else
					{
						return 1000000;
					}
           }
			return 0;
		}
	    // 解锁副本
	    private void UnlockInstance()
	    {   
	        {
				bool isFaileClick = false;
				if(mInstanceIndex == 0)
				{
					
					for (int i = 0; i < mInstanceGroup.Length; ++i)
			        {
			            GameObject gobj = mInstanceGroup[i];
						UiInstanceItem item = gobj.GetComponent<UiInstanceItem>();
						item.InitHead(Singleton<Table<InstanceData>>.me.GetById(mInstanceId[i]).Icon);
						item.ShowPassIndex(i);
						item.m_isMove = false;
						// 已经通过
			            if (Singleton<UserData>.me.player.Instance.Instances.ContainsKey(mInstanceId[i]))
			            {
			                item.UpdateStar(Singleton<UserData>.me.player.Instance.Instances[mInstanceId[i]]);
			                item.SetLock(false);
			            }
			            else if (!isFaileClick)
			            {
			                isFaileClick = true;
			                item.UpdateStar(0);
			                this.addAnimalTips(i);
			                item.SetLock(false);
							item.SetDialogShow(Singleton<Table<InstanceData>>.me.GetById(mInstanceId[i]).Greet);
							m_passItem = gobj;
			            }
			            else
			            {
			                item.SetShuZi(false);
			            }
			        }	
				}else
				{
					for (int i = 0; i < mInstanceGroup.Length; ++i)
					{
						
						GameObject gobj = mInstanceGroup[i];
						
						UiInstanceItem item = gobj.GetComponent<UiInstanceItem>();
						item.InitHead(Singleton<Table<InstanceData>>.me.GetById(mInstanceId[i]).Icon);
						item.ShowPassIndex(i);
						// Elite stages use a different sprite for the unopened state.
						item.mUnOpenState.GetComponent<UISprite>().spriteName = "FuBen/jingying1";
						// 已经通过
			            if (Singleton<UserData>.me.player.Instance.Instances.ContainsKey(mInstanceId[i]))
			            {
			                item.UpdateStar(Singleton<UserData>.me.player.Instance.Instances[mInstanceId[i]]);
			                item.SetLock(false);
			            }
			            else if (!isFaileClick)
			            {
			                isFaileClick = true;
			                item.UpdateStar(0);
			                this.addAnimalTips(i);
			                item.SetLock(false);
							item.SetDialogShow(Singleton<Table<InstanceData>>.me.GetById(mInstanceId[i]).Greet);
			            }
			        }
				}
	        }
			
		}
		/// <summary>
		/// Clears the saved chapter so the next show searches for the furthest open chapter again.
		/// When the panel was opened from the gain panel's source panel, that gain panel is
		/// reopened.
		/// </summary>
		public void BackButtonClick(GameObject go)
		{
			m_stillStopIndex = 0;
			m_isStillStop = false;
			base.OnCloseBtnClick(go);
			
			// 如果为宝石获取渠道传来，返回时回到宝石获取渠道
			if (DataManager.getGainData().m_panelType != PanelFromType.Null && GameData.m_curPanelId == DataManager.getGainData().m_panelId)
			{
				Debuger.LogWarning("打开获取路径界面");
				Game.Ins.SwitchPanel(SwitchPanelType.SwitchSceneAndPanel ,PanelID.GainPanel, GameData.MainSceneName, true);
			}
		}
	    /// <summary>
	    /// The stage number comes from the button name after "Mission". Example: "Mission3" splits
	    /// into "" and "3", which selects mInstanceId[2] and step 2. Replaying a passed stage whose
	    /// item is not moving saves the chapter, so onShow returns to it after the battle.
	    /// </summary>
	    public void IntoInstance(GameObject go)
	    {
			if (!m_bIsCanClick)
				return;
			// Ignored while clicks are locked or while the item reports it is already handling a
			// click.
			if (go.GetComponent<UiInstanceItem>().isClick) return;
			GameData.Ins.LoveDialogIndex = 0;
	        Debuger.Log("UIButton.current = " + go.name);
	        string name = go.name;
	        string[] sArray = Regex.Split(name, "Mission");
	        InstanceId = int.Parse(sArray[1]);
	        GameData.Ins.currentInsanceId = mInstanceId[InstanceId - 1];
			
	        Debuger.Log("当前的currentInstaceId为：" + GameData.Ins.currentInsanceId + "_______________");
	        GameData.Ins.currentInstanceStep = InstanceId - 1;
	        Debuger.Log("当前的currentInstanceStep为：" + GameData.Ins.currentInstanceStep + "_______________");
			
	        if (Singleton<UserData>.me.player.Instance.Instances.ContainsKey(GameData.Ins.currentInsanceId))
			{
				m_isStillStop = !go.GetComponent<UiInstanceItem>().m_isMove;
				m_stillStopIndex = mChapterIndex;
			}else
			{
				m_isStillStop = false;
				m_stillStopIndex = 0;
			}
			GameData.Ins.SceneTypeEnum = SceneTypeEnum.Battle_Result_To_Default;
			DataManager.getInstaceDescData().curretInstanceId = GameData.Ins.currentInsanceId;
			DataManager.getInstaceDescData().UpdateInstanceData();
			SetVisible(false);
			DataManager.getGridData().m_gridType = Client.Data.GridType.InstanceGrid;
			// This panel is hidden before the description panel is switched in, and the grid type
			// is marked as the instance grid.
			Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel,PanelID.InstanceDescPanel,null,true);
			CheckNextClick();
	    }
		/// <summary>
		/// Reports a guide tracking step for a fixed set of stage ids; any other id reports
		/// nothing.
		/// </summary>
		private void CheckNextClick()
		{
			switch(DataManager.getInstaceDescData().curretInstanceId)
			{
				case 10104:
					Singleton<GuideManager>.me.DataeyeStep(GuideTypeData.V41);
					break;
				case 10105:
					Singleton<GuideManager>.me.DataeyeStep(GuideTypeData.V51);
					break;
				case 10106:
					Singleton<GuideManager>.me.DataeyeStep(GuideTypeData.V60);
					break;
				case 10107:
					Singleton<GuideManager>.me.DataeyeStep(GuideTypeData.V69);
					break;
				case 10108:
					Singleton<GuideManager>.me.DataeyeStep(GuideTypeData.V74);
					break;
				case 10109:
					Singleton<GuideManager>.me.DataeyeStep(GuideTypeData.V82);
					break;
				case 10110:
					Singleton<GuideManager>.me.DataeyeStep(GuideTypeData.V88);
					break;
				default:
					break;
			}
		}
	    /// <summary>
	    /// Jumps straight to a stage. 1 and 2 mean the latest progress in the common or elite list,
	    /// and any other value is a full stage id whose MapType picks the list. Requests beyond the
	    /// next unplayed stage, or above the team level in the common list, fall back to the latest
	    /// progress with a tip. The right arrow is hidden when the tenth stage of the target's
	    /// chapter is not yet passed.
	    /// </summary>
	    public void UpdataInsView(int instanceId)
	    {
			// Example: 10305 gives 10305 / 100 * 100 + 10 = 10310.
			int tenthStageId = instanceId / 100 * 100 + 10;
			Debuger.Log("====================="+tenthStageId);
	        
			if (!Singleton<UserData>.me.player.Instance.Instances.ContainsKey(tenthStageId))
               isHideRightBtn = true;
	        
			
			int curinstanceId = 10101;
	        if (instanceId == 1 || instanceId == 2)
	        {
	            switch (instanceId)
                {   
	                case 1:
                        // GetEndInstanceID returns 10000 when no common progress is stored, so the
                        // first stage 10101 is used instead.
                        curinstanceId = GetEndInstanceID(1) == 10000 ? 10101 : GetEndInstanceID(1);
					UpdateInstanceView(0);
	                break;
	                case 2:
                        curinstanceId = GetEndInstanceID(2) == 20000 ? 20101 : GetEndInstanceID(2);
					UpdateInstanceView(1);
	                break;
	                default:
	                    break;
	            }
	        }
	        else
	        {
	            switch (Singleton<Table<InstanceData>>.me.GetById(instanceId).MapType)
	            {
	                case 1:
						// With no progress the fallback is 10100, so the next-stage lookup works
						// from just before the first stage.
						var maxInsId = GetEndInstanceID(1) == 10000 ? 10100 : GetEndInstanceID(1);
						Debuger.LogWarning(Singleton<UserData>.me.player.Instance.Chapter[0] + "/" + Singleton<UserData>.me.player.Instance.Chapter[1]+"当前最高章节id：---"+maxInsId+"下一章节id：----"+DataManager.getInstaceDescData().GetNextInsId(maxInsId));
	                    if (instanceId <= DataManager.getInstaceDescData().GetNextInsId(maxInsId))
	                    {
		                    if (Singleton<UserData>.me.player.TeamLevel < Singleton<Table<InstanceData>>.me.GetById(instanceId).NeedLevel )
		                   {
							   curinstanceId = maxInsId;
		                       PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name327), ErrorID.Def);
		                   }
		                    else
		                   {
		                       curinstanceId = instanceId;
		                   }
	                    }
	                    else
	                    {
	                        
	                        PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name328), ErrorID.Def);
	                        if (Singleton<UserData>.me.player.TeamLevel < Singleton<Table<InstanceData>>.me.GetById(instanceId).NeedLevel) 
	                        {
	                            curinstanceId = maxInsId;
	                        }
							else
	                        {
	                            curinstanceId = DataManager.getInstaceDescData().GetNextInsId(maxInsId);
	                        }
	                        
	                    }
	                    UpdateInstanceView(0);
	                    break;
	                case 2:
						var maxHighInsId = GetEndInstanceID(2) == 20000 ? 20101 : GetEndInstanceID(2);
						Debuger.LogWarning(Singleton<UserData>.me.player.Instance.HighChapter[0] + "/" + Singleton<UserData>.me.player.Instance.HighChapter[1] + "nEndInsId:" + maxHighInsId+"NextInsId"+ DataManager.getInstaceDescData().GetNextInsId(maxHighInsId));
	                    if (instanceId <= DataManager.getInstaceDescData().getNextInsId(maxHighInsId))
	                    {
		                        curinstanceId = instanceId;
	                    }
	                    else
	                    {
	                        PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name328), ErrorID.Def);
	                        curinstanceId = maxHighInsId;
	                    }
	                    UpdateInstanceView(1);
	                    break;
	                default:
	                    break;
	            }
	        }
			
			// The five-digit id is split by position. Example: 10305 gives chapter index 3 - 1 =
			// 2, chapter id 103, and stage slot 5 - 1 = 4. A slot of -1, from an id ending in 00,
			// is clamped to 0.
			mChapterIndex = int.Parse(curinstanceId.ToString().Substring(1, 2))-1;
			int exiInstanceId = int.Parse(curinstanceId.ToString().Substring(0, 3));
			int curInstanceId = int.Parse(curinstanceId.ToString().Substring(3, 2))-1;
			if (curInstanceId < 0)
			{
				curInstanceId = 0;	
			}
			mItemData = Singleton<Table<InstanceChapterData>>.me.GetById(exiInstanceId);
			OnTriggerChapterClick();
			int Num = 1 + mChapterIndex;
			// Both arrows are shown first and then hidden at the first or last page, or by the
			// tenth-stage rule above.
			m_rightBtn.SetActive(true);
			m_leftBtn.SetActive(true);
			if (isHideRightBtn)
			{
				isHideRightBtn = false;
                m_rightBtn.SetActive(false);
            }
			if (Num == mTotalPage) 
			{
				m_rightBtn.SetActive(false);
			}
			if(Num == 1) 
			{
				m_leftBtn.SetActive(false);
			}					
			// The target stage gets the hand tip with its hand visible, unless the guide panel is
			// open.
			addAnimalTips(curInstanceId,true);
	    }
		/// <summary>
		/// 进入推图中最大的关卡
		/// </summary>
		/// <returns>The end instance I.</returns>
		public static int GetEndInstanceID(int mapType)
		{
			int maxInstanceId = 0;
			if (mapType == 1)
			{
				maxInstanceId = mapType*10000 + Singleton<UserData>.me.player.Instance.Chapter[0] * 100 + Singleton<UserData>.me.player.Instance.Chapter[1];
			}
			else
			{
				maxInstanceId = mapType*10000 + Singleton<UserData>.me.player.Instance.HighChapter[0] * 100 + Singleton<UserData>.me.player.Instance.HighChapter[1];
			}
			return maxInstanceId;
		}
	    /// <summary>
	    /// Creates the hand tip once under the first target stage, then moves it under
	    /// mInstanceGroup[index] at a fixed offset below the button. Its hand child is hidden
	    /// unless isShowHand is set and the guide panel is not visible.
	    /// </summary>
	    private void addAnimalTips(int index, bool isShowHand = false)
	    {
	        if (mHandTipIns == null)
	        {
	            mHandTipIns = PanelTools.AddChild(mInstanceGroup[index], pHandTipObj);
				mHandTipIns.GetComponent<UITexture>().depth = 7;
	        }
	        GameObject hand = PanelTools.FindChild(mHandTipIns, "hand");
	        if (isShowHand)
	        {
	            if (PanelManage.me.IsVisiblePanelById(PanelID.GuidePanel))
	            {
	                hand.SetActive(false);
	            }
	            else
	            {
	                hand.SetActive(true);
	            }
	        }
	        else
	        {
	            hand.SetActive(false);
	        }
	        mHandTipIns.transform.parent = mInstanceGroup[index].transform;
	        mHandTipIns.transform.localPosition = new Vector3(0, -68.0f, 0);
	    }
	    
	    /// <summary>
	    /// Hides the quick menu together with this panel. Every cached background texture is
	    /// unloaded and the cache is cleared, so the next chapter display loads them again.
	    /// </summary>
	    protected override void onHide()
	    {
	        base.onHide();
            
			Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel,PanelID.QuickMenu,null,true);
			objBackGround = null;
			
			foreach (KeyValuePair<string, Texture2D> pair in mTextures)
			{
                #pragma warning disable 612,618
                Resources.UnloadAsset(pair.Value);
                #pragma warning restore 612,618
			}
			
			mTextures.Clear();
	    }
	    
	    /// <summary>
	    /// 更新下多倍奖励概率
	    /// </summary>
	    public void UpdateDropRateDisplay()
	    {
			foreach (var pair in DataManager.getNewActivityData().dropRateConf)
			{
				var key = pair.Key;
				DropRate value = pair.Value;
	            if (value == null)
	                continue;
				
				int index = key / 10000 - 1;	
				if (index == 0 || index == 1)
				{
					if (doubleRewards[index] == null)
						continue;
					if(Singleton<ServerTime>.me.serverTime > value.StartTime && Singleton<ServerTime>.me.serverTime < value.EndTime)
					{
		               doubleRewards[index].Update(value.GetItemTypeName(),value.Rate);
		               doubleRewards[index].Show();
					}else
					{
						doubleRewards[index].Hide();
					}
				}
			}
	    }
		/// <summary> 显示背景图片 </summary>
	    private void ShowBackGroundTexture(string strBgImgId , string strBackGroundObject)
	    {
			objBackGround = null;
            if (!mTextures.ContainsKey(strBgImgId))
            {
              if(ResourceLoadConfig.IsUseBundle())
				{
					ImagesResource resuceData = Singleton<ResourceDownManager>.me.getResource(ResourceLoadType.Images,strBgImgId) as ImagesResource;
					mTextures[strBgImgId] = resuceData.mainData as Texture2D;
				}
				else//editor 方式
				{
					mTextures[strBgImgId] = Resources.Load("UiTexUseCode/Mission/" + strBgImgId) as Texture2D;
			  }
            }
			objBackGround = Utils.FindGameObjectInChildren(strBackGroundObject, mCurInstanceObject.transform);
	        if (objBackGround != null)
	        {
	            objBackGround.GetComponent<UITexture>().mainTexture = mTextures[strBgImgId];
				//与res中的宽高一样，这样和之前的缩放一样
				objBackGround.GetComponent<UITexture>().width = 1400;
				Vector3 vecTemp = objBackGround.transform.localPosition;
				vecTemp.x = -95;
				objBackGround.transform.localPosition = vecTemp;
	        }
			else
			{
				Debuger.LogWarning("OnTriggerChapterClick:strBgImgId(" + strBgImgId + ")");
			}
	    }

		/// <summary>
		/// Resets paging to the first chapter and drops any saved chapter, so the next onShow
		/// searches for the furthest open chapter.
		/// </summary>
		public void ResetData()
		{
			m_stillStopIndex = 0;
			m_isStillStop = false;
			mChapterIndex = 0;
		}
	}
}
