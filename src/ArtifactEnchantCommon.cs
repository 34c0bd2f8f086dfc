using System.Collections.Generic;
using UnityEngine;
using UI;
using Net;
using DataMgr;
using Client.Data;

/// <summary>
/// The strengthening tab of the artifact screen: the chosen artifact's level and experience;
/// its button asks the server to strengthen it (the answer, ACK_ARTIFACT_LEVEL_AND_EXP, updates
/// the artifact and this tab).
/// </summary>
public class ArtifactEnchantCommon : UiCommon
{
    private UILabel m_level;
    private UILabel m_exp;

    public override void Init()
    {
        base.Init();
        m_level = PanelTools.FindChild<UILabel>(gameObject, "Level");
        m_exp = PanelTools.FindChild<UILabel>(gameObject, "Exp");
        UIEventListener.Get(PanelTools.FindChild(gameObject, "QiangHuaButton")).onClick = OnEnchantClick;
    }

    public override void UpdateUi()
    {
        Artifact artifact = DataManager.getArtifaceData()._detailData;
        if (artifact == null)
        {
            return;
        }
        m_level.text = artifact.artifect.Level.ToString();
        m_exp.text = artifact.artifect.Exp.ToString();
    }

    private void OnEnchantClick(GameObject go)
    {
        Artifact artifact = DataManager.getArtifaceData()._detailData;
        if (artifact == null)
        {
            return;
        }
        SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg(ReqURL.EQUIP_ENCHANT, (List<MsgData> data) => UpdateUi(), false,
            UrlParam.GenParams("artifactId", artifact.artifect.Id));
    }
}
