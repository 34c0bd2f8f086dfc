using UnityEngine;
using UI;
using DataMgr;
using Client.Data;

/// <summary>
/// The artifact slots of the card on the artifact screen (one UIArtifactItem a slot): each shows
/// the artifact the card wears there; the chosen slot carries the red point asked for; a click
/// chooses that slot and the screen shows its artifact.
/// </summary>
public class ArtifactBaseInfoCommon : UiCommon
{
    private UIArtifactItem[] m_slots;

    public override void Init()
    {
        base.Init();
        int count = Singleton<UiCardData>.me.mainPanel.artifacts.Length;
        m_slots = new UIArtifactItem[count];
        for (int i = 0; i < count; i++)
        {
            GameObject slot = PanelTools.FindChild(gameObject, "Item" + i);
            m_slots[i] = slot.GetComponent<UIArtifactItem>() ?? slot.AddComponent<UIArtifactItem>();
            m_slots[i].SetIndex(i);
            UIEventListener.Get(slot).onClick = OnSlotClick;
        }
    }

    /// <summary>Shows the card's artifacts; redType marks the chosen slot.</summary>
    public void UpdateItemData(ArtifactRedType redType = ArtifactRedType.none)
    {
        ArtifactData data = DataManager.getArtifaceData();
        Artifact[] artifacts = Singleton<UiCardData>.me.mainPanel.artifacts;
        for (int i = 0; i < m_slots.Length; i++)
        {
            m_slots[i].SetArtifact(artifacts[i], i == data.indexDetail ? redType : ArtifactRedType.none);
            if (m_slots[i].pSelectObj != null)
            {
                m_slots[i].pSelectObj.SetActive(i == data.indexDetail);
            }
        }
    }

    private void OnSlotClick(GameObject go)
    {
        int index = go.GetComponent<UIArtifactItem>().index;
        ArtifactData data = DataManager.getArtifaceData();
        data.indexDetail = index;
        data.IndexPos = index;
        Artifact artifact = Singleton<UiCardData>.me.mainPanel.artifacts[index];
        data.SetData(artifact);
        PanelManage.me.GetPanel<UIArtifactMain>(PanelID.ArtifactMain).UpdateTag(artifact == null ? ArtifactType.nohaveArtifact : data.mType);
        UpdateItemData(data.mRedType);
    }
}
