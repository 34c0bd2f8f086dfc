/*
 * A popup with two buttons that starts hidden once initialised. One button invokes the gotoGrid
 * callback and then hides the popup; the other just hides it, as does the close override.
 */
using UnityEngine;

namespace UI
{
	/// <summary>
	/// 海战预约提示界面
	/// </summary>
	public class UiSeawayYuyueTishi : PanelBase
	{
		private const PanelID id = PanelID.SeawayYuYueTip;
		public System.Action gotoGrid;
		UILabel lblleftTime;
		public override string GetResPath()
		{
			return string.Empty;
		}
		public override PanelID GetPanelID()
		{
			return id;
		}
		protected override void Initimp(System.Collections.Generic.List<UnityEngine.GameObject> prefabs)
		{
			UIEventListener.Get(PanelTools.Find(this.Root, "ShiJian/Time2/Button")).onClick = this.OnYuYueClickClick;
			UIEventListener.Get(PanelTools.Find(this.Root, "ShiJian/Time1/Button")).onClick = this.OnCloseBtnClick;
			this.m_clostBtn = PanelTools.Find(this.Root, "ButtonClose");
			lblleftTime = PanelTools.Find<UILabel>(Root, "ShowLbl2");
			SetVisible(false);
		}
		protected override void onShow()
		{
			base.onShow();
		}
		protected override void OnCloseBtnClick(UnityEngine.GameObject go)
		{
			SetVisible(false);
		}
		void OnYuYueClickClick(UnityEngine.GameObject go)
		{
			// The callback runs before hiding, and gotoGrid must be assigned before this button is
			// clicked.
			gotoGrid();
			SetVisible(false);
		}
	}
}
