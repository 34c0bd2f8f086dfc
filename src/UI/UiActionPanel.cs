/*
 * Shows a horizontally scrolling strip of activity tabs, one per entry in the new-activity data's
 * activityPanels, and opens the matching activity panel when a tab is clicked. UpdateList rebuilds
 * the strip each time the panel is shown and records the tab count. The arrow buttons, SetTag and
 * SetIcon all rely on that count. The arrows and SetTag move the scroll body and the panel clip
 * offset together in steps of 100, and only do so when there are more than five tabs.
 */
using Client;
using System.Collections.Generic;
using UnityEngine;
using Client.Data;
using System;
using Common;
using DataMgr;
using Net.Data;
namespace UI
{
	public class UiActionPanel : PanelBase
	{
		public const PanelID id = PanelID.ActionPanel;
		GameObject activityItem;
		UIGrid mGrid;
		GameObject ScrollObj;
		GameObject jianTouRight;
		UISprite leftIcon;
		UISprite RightIcon;
		GameObject jianTouLeft;
		UITexture m_bgTex;
		UIScrollView _scrollview;
		/// <summary>
		/// Tab components in display order, used for state and red point updates.
		/// </summary>
		List<SingleActivityData> mTabItems = new List<SingleActivityData>();
		//向左偏移量
		float moveDic = 100f;
		//条目最大值
		int minNum = 5;

		UIPanel ScrollPanel;

		//当前条目
		int acItemNum;

		/// <summary>
		/// Counts tabs while UpdateList builds them; afterwards it equals acItemNum and sets
		/// SetIcon's thresholds.
		/// </summary>
		int indexCount = 0;

		public override PanelID GetPanelID()
		{
			return PanelID.ActionPanel;
		}
		public override string GetResPath()
		{
			return "UiOperateMain.prefab";
		}
		static UIScrollView.OnDragNotification ajx;
		protected override void Initimp(List<GameObject> prefabs)
		{
			// prefabs[1] is the tab template that UpdateList clones for each activity.
			activityItem = prefabs[1];

			//背景贴图
			m_bgTex = PanelTools.Find<UITexture>(Root, "Texture");
			Singleton<ResourceManager>.me.SetTexture(m_bgTex, "UiTexUseCode/Card/Bg1", "Bg1");
			mGrid = PanelTools.Find<UIGrid>(Root, "ScrollView/ScrollViewBody/Grid");
			ScrollObj = PanelTools.Find(Root, "ScrollView/ScrollViewBody");
			jianTouRight = PanelTools.Find(Root,"ButtonXia/Background1");
			RightIcon = PanelTools.Find<UISprite>(Root,"ButtonXia/Background1/Sprite1");
			jianTouLeft= PanelTools.Find(Root, "ButtonXia/Background");
			leftIcon = PanelTools.Find<UISprite>(Root,"ButtonXia/Background/Sprite");

			UIEventListener.Get(jianTouRight).onClick = (sender) => OnJianTouClick(sender);
			UIEventListener.Get(jianTouLeft).onClick = (sender) => OnJianTouClick(sender);
			_scrollview = PanelTools.Find<UIScrollView>(Root, "ScrollView/ScrollViewBody");
			m_clostBtn = PanelTools.Find(Root,"AnchorTopLeft/ButtonBack");

			SetVisible(false);

			// ScrollPanel is fetched inside this branch, so it is assigned only when no
			// drag-finished handler was attached yet.
			if (ScrollObj.GetComponent<UIScrollView>().onDragFinished == null)
			{
				ScrollObj.GetComponent<UIScrollView>().onDragFinished += () =>
				{
				};
				ScrollPanel = ScrollObj.GetComponent<UIPanel>();
			}

		}
		//箭头点击
		void OnJianTouClick(GameObject go)
		{
			//没有超过5个条目 不显示
			if (acItemNum <= minNum)
				return;
			// Only the right arrow's object, Background1, has "1" in its name. It moves the body
			// left by 100 and the clip offset right by 100; the left arrow does the reverse.
			int num = 1;
			if (!go.name.Contains("1"))
				num = -1;
			//获取当前条目最大偏移量
			float x = ((acItemNum - minNum) * moveDic);

			// With 8 tabs the farthest offset x is (8 - 5) * 100 = 300, so the checks below keep
			// the body between -311 and -11 and the clip offset between 11 and 311.
			ScrollObj.transform.localPosition -= new Vector3(moveDic, 0, 0) * num;
			ScrollPanel.clipOffset += new Vector2(moveDic, 0) * num;

			//判断右侧
			if (ScrollObj.transform.localPosition.x >= -11f)
			{
				ScrollObj.transform.localPosition = new Vector3(-11f, ScrollObj.transform.localPosition.y, 0);
				ScrollPanel.clipOffset = new Vector3(11f, 0);
			}
			//判断左侧
			if (ScrollObj.transform.localPosition.x <= (-11f - x))
			{
				ScrollObj.transform.localPosition = new Vector3(-11f - x, ScrollObj.transform.localPosition.y, 0);
				ScrollPanel.clipOffset = new Vector3(11f + x, 0);
			}
		}
		public void SetTag(ActivityType type)
		{

			// num ends as the 1-based position of type in activityPanels, or as the entry count if
			// type is absent.
			int num = 0;
			foreach (var v in DataManager.getNewActivityData().activityPanels )
			{
				num++;
				if (v.Key == type)
					break;
			}
			//默认选中第一个位置
			_scrollview.ResetPosition();

			//按钮小于指定个数不用设置偏移量
			if (num <= minNum)
				return;

			//不为5的倍数,增加偏移量,参照物5个
			float offsetX = ((num - minNum)* moveDic);
			// Scrolls along x, keeping the vertical reset position used in UpdateList.
			ScrollObj.transform.localPosition = new Vector3(-offsetX, ScrollObj.transform.localPosition.y, 0);
			// For example, the 7th entry gives (7 - 5) * 100 = 200, so the body moves to x = -200
			// and the clip offset to x = 200, with y kept.
			ScrollPanel.clipOffset = new Vector2(offsetX, ScrollPanel.clipOffset.y);
		}
			
		protected override void onShow()
		{
			base.onShow();
			mGrid.enabled = true;
			UpdateList();
		}

		/// <summary>
		/// 更新列表
		/// </summary>
		public void UpdateList()
		{
			Singleton<GameUIManager>.me.SetUIPanelDepth(ScrollObj);
			PanelTools.DestroyGameObject(mGrid.gameObject);
			mTabItems.Clear();

			ScrollObj.GetComponent<UIScrollView>().ResetPosition();
			indexCount = 0;
			// Resets to the base position, y 46 with the opposite clip offset, so the arrows and
			// SetTag start counting from x = 0.
			_scrollview.gameObject.transform.localPosition = new Vector3(0, 46, 0);
			_scrollview.GetComponent<UIPanel>().clipOffset = new Vector2(0, -46);
			//主界面检测
			if (DataManager.getNewActivityData().CheckMainBtnShow())
			{
				// Removes the seven-bags entry from the shared dictionary itself, not only from
				// this strip, whenever the main button check passes.
				DataManager.getNewActivityData().activityPanels.Remove(ActivityType.SevenBags);
			}

			foreach (var item in DataManager.getNewActivityData().activityPanels)
			{
				//邮件图标 右上角
				if (DataManager.getNewActivityData().IsMainPanelActivity(item.Key))
					continue;
				GameObject addItem = PanelTools.AddChild(this.mGrid.gameObject, activityItem);
				// Tabs are laid out 150 apart starting at x = -300, so the fifth tab sits at x =
				// 300.
				addItem.transform.localPosition = new Vector3(-300 + 150 * indexCount, 0, 0);

				var activityData = addItem.GetComponent<SingleActivityData>();
				activityData.id = (int)item.Key;
				mTabItems.Add(activityData);
				UIEventListener.Get(addItem).onClick = (sender) => OnItemHandle(sender);
				indexCount++;
			}
			// Main-panel activities are skipped above, so this count can be smaller than the
			// dictionary's.
			acItemNum = indexCount;

			//超过5个按钮显示箭头
			jianTouRight.SetActive(indexCount > minNum ? true : false);
			jianTouLeft.SetActive(indexCount > minNum ? true : false);
		}
		//当偏移后Icon
		public override void update()
		{
			SetIcon();
		}
		//设置Icon
		public void SetIcon()
		{

			// With 8 tabs, a clip x under 160 shows only the right icon, between 296 and 444 only
			// the left, and between 160 and 296 both. A value exactly on a bound keeps the
			// previous icons.
			float itemQuantity = ScrollPanel.clipOffset.x;
			base.update();
			if (itemQuantity < 160)
			{
				RightIcon.spriteName = "BasicNew014";
				leftIcon.spriteName = "";

			}
			else if (itemQuantity > (indexCount - 6) * 148 && itemQuantity < (indexCount - 5) * 148)
			{
				RightIcon.spriteName = "";
				leftIcon.spriteName = "BasicNew014";
			}
			else if (itemQuantity > 160 && itemQuantity < (indexCount - 6) * 148)
			{
				RightIcon.spriteName = "BasicNew014";
				leftIcon.spriteName = "BasicNew014";
			}
		}
		/// <summary>
		/// 列表条目点击响应
		/// </summary>
		void OnItemHandle(GameObject go)
		{
			DataManager.getNewActivityData().OpenSingleActivityPanel((ActivityType)go.GetComponent<SingleActivityData>().id);
		}

		/// <summary>
		/// 更新Tab状态
		/// </summary>
		public void UpdateTabState()
		{
			for (var i = 0; i < mTabItems.Count; i++)
			{
				mTabItems[i].ShowState();
			}
		}

		public void Close()
		{
			SetVisible(false);
		}

		protected override void OnCloseBtnClick(GameObject go)
		{
			base.OnCloseBtnClick(go);

			// Also hides the single activity panel that nowShow names, which the base close does
			// not cover.
			PanelManage.me.getPanelById(DataManager.getNewActivityData().nowShow).SetVisible(false);
		}

		protected override void onHide()
		{
			base.onHide();
			//刷新主界面气泡提示
			PanelManage.me.GetPanel<UiMain>(PanelID.MainPanel).RefreshRedPoint();
		}

		public void UpdateSingleRedPoint(ActivityType eventid)
		{
			for (int i = 0; i < mTabItems.Count; i++)
			{
				// Only the first tab with a matching id is updated.
				if (mTabItems[i].id == (int)eventid)
				{
					mTabItems[i].UpdateRedPoint();
					break;
				}
			}
		}



	}
}
