/*
 * Shows a static rule prefab. Initimp binds ButtonClose as the close button and hides the root,
 * and closing only sets the panel invisible.
 */
using UnityEngine;

namespace UI
{


	public class UIGreatBoatRule : PanelBase
	{



		private const PanelID id = PanelID.GreatBoatRule;

		public override PanelID GetPanelID()
		{
			return PanelID.GreatBoatRule;
		}

		public override string GetResPath()
		{
			return "UiSeawayCarryRule.prefab";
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
