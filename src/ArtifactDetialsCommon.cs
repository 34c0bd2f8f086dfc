/*
 * Fills the details tab from the artifact that the artifact data holds as its detail entry, and
 * sends the player to the picker. Init finds the labels and wires the button once. UpdateUi then
 * copies the artifact's name, level, star and the first four values from Utils.SetArtifactProper.
 */
using UnityEngine;
using UI;
using DataMgr;
using Client.Data;

/// <summary>
/// The details tab of the artifact screen: the chosen artifact's name, level, star and first
/// four stats (Utils.SetArtifactProper); its button opens the picker to change it.
/// </summary>
public class ArtifactDetialsCommon : UiCommon
{
    private UILabel m_name;
    private UILabel m_level;
    private UILabel m_star;
    private UILabel[] m_values = new UILabel[4];

    public override void Init()
    {
        base.Init();
        m_name = PanelTools.FindChild<UILabel>(gameObject, "Name");
        m_level = PanelTools.FindChild<UILabel>(gameObject, "Level");
        m_star = PanelTools.FindChild<UILabel>(gameObject, "Star");
        for (int i = 0; i < m_values.Length; i++)
        {
            m_values[i] = PanelTools.Find<UILabel>(gameObject, "ShuXing/Value" + i);
        }
        UIEventListener.Get(PanelTools.FindChild(gameObject, "GengHuan")).onClick = OnChangeClick;
    }

    public override void UpdateUi()
    {
        Artifact artifact = DataManager.getArtifaceData()._detailData;
        // With no artifact chosen, the method returns early and the labels keep whatever they
        // showed last.
        if (artifact == null)
        {
            return;
        }
        m_name.text = artifact.artifectData.Name;
        m_level.text = artifact.artifect.Level.ToString();
        m_star.text = artifact.artifect.Star.ToString();
        int[] values = Utils.SetArtifactProper(artifact);
        // Only four entries are read, so the array from SetArtifactProper must hold at least four.
        for (int i = 0; i < m_values.Length; i++)
        {
            m_values[i].text = values[i].ToString();
        }
    }

    private void OnChangeClick(GameObject go)
    {
        // The card is set on the artifact data before the switch to the picker panel.
        DataManager.getArtifaceData().SetCard(Singleton<UiCardData>.me.card);
        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ArtifactSelect, null, true);
    }
}
