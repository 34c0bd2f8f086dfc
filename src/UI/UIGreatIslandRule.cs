/*
 * Shows a static island rule prefab. Initimp binds ButtonClose as the close button and starts
 * hidden, and closing only hides the panel again.
 */
using UnityEngine;

namespace UI
{


	public class UIGreatIslandRule : PanelBase
	{



		private const PanelID id = PanelID.GreatIslandRule;

		public override PanelID GetPanelID()
		{
			return PanelID.GreatIslandRule;
		}

		public override string GetResPath()
		{
			return "UiSeawayIslandRule.prefab";
		}


		protected override void Initimp(System.Collections.Generic.List<GameObject> prefabs)
		{
			m_clostBtn = PanelTools.Find(Root, "ButtonClose");
			Root.SetActive(false);
		}

		protected override void OnCloseBtnClick(GameObject go)
		{
			SetVisible(false);
		}

	}
}
