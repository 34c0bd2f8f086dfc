/*
 * Drives the equipment panel for the card screen. It has four equipment slots and two artifact
 * slots, filled from the main panel's equipment and artifacts in the card data. Init gives each
 * slot its index, and UpdateUi fills the slots and shows or hides the artifact slots depending on
 * the team level. The remaining methods play an effect on given equipment slots and move or clear
 * the selection highlight.
 */
using UnityEngine;
using System.Collections.Generic;
using Client.Data;
using UI;

public class UiEquipsBg : UiCommon
{
    public UiEquipItem[] equips;
    public UIArtifactItem[] artifacts;

    public GameObject[] pEquipsBg = new GameObject[4];
    public GameObject[] pArtifactBg = new GameObject[2];

    /// <summary>
    /// Hands each slot its index. The loop assumes at least four equipment items are assigned.
    /// </summary>
    public override void Init()
    {
        base.Init();
        for (int i = 0; i < 4; i++)
        {
            equips[i].SetIndex(i);
        }
        for (int i = 0; i < artifacts.Length; i++)
        {
            artifacts[i].SetIndex(i);
        }
    }

    public override void UpdateUi()
    {
        for (int i = 0; i < 4; i++)
        {
            Equip equip = Singleton<UiCardData>.me.mainPanel.equips[i];
            UiEquipItem item = equips[i];
            item.SetEquip(equip);
        }
        // Both artifact slots check the unlock row for id 0, so they are shown or hidden together.
        // The data is filled in only when the team level has reached that row's PushLevel.
        for (int i = 0; i < 2; i++)
        {
            UI.SystemUnlockType unlcokArtifactId = Singleton<UiCardData>.me.getUnlcokArtifactId(0);
            SystemUnlockData unlockData = Singleton<Table<SystemUnlockData>>.me.GetById((int)unlcokArtifactId);
            if (Singleton<UserData>.me.player.TeamLevel >= unlockData.PushLevel)
            {
                pArtifactBg[i].gameObject.SetActive(true);
                Artifact data = Singleton<UiCardData>.me.mainPanel.artifacts[i];
                UIArtifactItem artifactItem = artifacts[i];
                artifactItem.SetArtifact(data, ArtifactRedType.none);
            }
            else
            {
                pArtifactBg[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Each entry in eqid is an index into the main panel's equipment list. Null entries are
    /// skipped. The effect plays on the slot at the equipment's type minus one, so type 1 maps to
    /// slot 0. The coroutine is started through Game.Ins.
    /// </summary>
    public void EffectPlay(List<int> eqid)
    {
        for (int i = 0; i < eqid.Count; i++)
        {
            if (Singleton<UiCardData>.me.mainPanel.equips[eqid[i]] != null)
            {
                Game.Ins.starupStartCoroutine(equips[Singleton<UiCardData>.me.mainPanel.equips[eqid[i]].EquipDatas.Type - 1].playEffect());
            }
        }
    }

    /// <summary>
    /// 更换特效目标
    /// </summary>
    /// <param name="index"></param>
    public void UpdateSelectDis(int index)
    {
        // Highlights only the slot at index. An index outside 0 to 3, such as -1, clears all four.
        for (int i = 0; i < 4; i++)
        {
            if (i == index)
            {
                equips[i].SetSelectDis(true);
            }
            else
            {
                equips[i].SetSelectDis(false);
            }
        }
    }

    /// <summary>
    /// Same as UpdateSelectDis, for the two artifact slots.
    /// </summary>
    public void UpdateSelectArtifactDis(int index)
    {
        for (int i = 0; i < 2; i++)
        {
            if (i == index)
            {
                artifacts[i].SetSelectDis(true);
            }
            else
            {
                artifacts[i].SetSelectDis(false);
            }
        }
    }
    /// <summary>
    /// 清除特效
    /// </summary>
    public void ResSelectDis()
    {
        // Clears the highlight on all four equipment slots and both artifact slots.
        for (int i = 0; i < 4; i++)
        {
            equips[i].SetSelectDis(false);
        }
        for (int i = 0; i < 2; i++)
        {
            artifacts[i].SetSelectDis(false);
        }
    }
}
