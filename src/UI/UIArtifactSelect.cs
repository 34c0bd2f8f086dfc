using System.Collections.Generic;
using Client.Data;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// The artifact picker of a card's artifact slot (prefab UiArtifact/UiArtifactSelect): the bag
    /// artifacts no card wears, one ArtifactSelectItem each (its button puts it on).
    /// </summary>
    public class UIArtifactSelect : UIListPopup
    {
        public UIArtifactSelect()
            : base(PanelID.ArtifactSelect, "UiArtifactSelect.prefab")
        {
        }

        protected override void onShow()
        {
            base.onShow();
            ClearRows();
            List<Item> artifacts = Singleton<UiBagData>.me.GetAllArtifactFromBag();
            for (int i = 0; i < artifacts.Count; i++)
            {
                Artifact artifact = artifacts[i] as Artifact;
                if (artifact == null || artifact.artifect.CardId != 0)
                {
                    continue;
                }
                AddRow(m_itemPrefab).GetComponent<ArtifactSelectItem>().UpdateShow(artifact);
            }
            Reposition();
        }
    }
}
