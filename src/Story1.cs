/*
 * Stages an opening story scene. BeginDialog stores the finish callback, then either ends at once
 * through SwitchScene when the start titles were already played, or shows the StartTitles panel.
 * After a scene load, OnSwitchSceneOver calls RoleOccur. RoleOccur sets the music, rebuilds a
 * "Roles" holder, requests two role models and arms a half-second timer. Update then starts the
 * dialog. Every path ends in OnPlayStoryOver, which destroys the holder and invokes DiaOver.
 */
using UnityEngine;
using BattleClient;

public class Story1 : SingletonMonoBehaviour<Story1>
{

    private BattleData m_currentBattleData;
    private GameObject m_objRoles;
    /// <summary>
    /// Armed by RoleOccur; Update polls it to start the dialog half a second after the roles are
    /// set up.
    /// </summary>
    private TimePoint timeToPlayStory = new TimePoint();
    /// <summary>
    /// Set by BeginDialog and run by OnPlayStoryOver, whether the dialog played or was skipped.
    /// </summary>
    public System.Action DiaOver;
    public void BeginDialog(System.Action action)
    {
        DiaOver = action;

        // If the titles were already shown, the story is skipped and DiaOver runs immediately.
        if (ParameterDef.IsAlreadyPlayStartTitles())
        {
            SwitchScene();
        }
        else
        {
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, UI.PanelID.StartTitles, null, true);
        }

        Game.Ins.ScreenBottomBg.SetActive(false);

    }

    public void SwitchScene()
    {
        OnPlayStoryOver(new UI.ActionObject());
    }


    /// <summary>
    /// Describes a single-wave battle with seven empty role slots in BattleScene024, the same scene
    /// whose config RoleOccur reads for music.
    /// </summary>
    private BattleData CreateBattleData()
    {
        BattleData battleData = new BattleData();
        battleData.Reset();
        battleData.roles = new BattleInterface.RoleData[7];
        battleData.battleType = BattleInterface.BattleType.BattleType_None;
        battleData.waveCount = 1;
        battleData.battleSceneForOnlyOneWave = "BattleScene024";
        return battleData;
    }


    public void OnSwitchSceneOver()
    {
        // Unregisters first, so later scene loads do not run RoleOccur again.
        Game.Ins.UnRegisterSceneLoadOver(OnSwitchSceneOver);

        RoleOccur();
    }

    void Update()
    {
        if (timeToPlayStory.Try())
        {
            PlayStory();
        }
    }


    void RoleOccur()
    {
        //改变背景音
        SceneConfigData config = Singleton<Table<SceneConfigData>>.me.GetByKey("SceneName", "BattleScene024");
        // Without a config row for the scene, the current music keeps playing.
        if (config != null)
        {
            SingletonMonoBehaviour<AudioManager>.me.Play("Audios/battle/" + config.BgMusic, AudioManager.ChannelName.BgMusic, true);
        }

        // Every model is parented under this holder, so destroying an earlier holder clears all
        // earlier models in one call.
        if (m_objRoles != null)
        {
            GameObject.Destroy(m_objRoles);
        }

        m_objRoles = new GameObject("Roles");

        // Origin position, identity rotation and unit scale make world and local coordinates match
        // for models placed under it.
        m_objRoles.transform.position = Vector3.zero;
        m_objRoles.transform.rotation = Quaternion.identity;
        m_objRoles.transform.localScale = Vector3.one;


        GameObject objPos = null;
        objPos = GameObject.Find("MonsterPos");
        // Without a MonsterPos object no models are created, but the dialog timer below is still
        // armed.
        if (objPos != null)
        {
            int iLeftRoleID = 0, iRightRoleID = 0;

            // IDs come from Csv/StoryRole; a missing key leaves an ID at 0.
            GetStoryRole(out iLeftRoleID, out iRightRoleID);

            CardTableData tabL = Singleton<Table<CardTableData>>.me.GetById(iLeftRoleID);

            CardTableData tabR = Singleton<Table<CardTableData>>.me.GetById(iRightRoleID);

            string strLModelName = Singleton<Client.Data.UiCardData>.me.GetCardModelName(tabL.Id, tabL.ModelName[0]);

            string strRModelName = Singleton<Client.Data.UiCardData>.me.GetCardModelName(tabR.Id, tabR.ModelName[0]);


            // The left role sits at x = 2.1, mirrored by the negative x scale and turned -90
            // degrees about up. The right role sits at x = -2.4 with +90 degrees.
            Vector3 vecLPos = new Vector3(2.1f, 0f, -3f);
            CreateModel(strLModelName, vecLPos, new Vector3(-1f, 1f, 1f), -90);


            Vector3 vecRPos = new Vector3(-2.4f, 0f, -3f);
            CreateModel(strRModelName, vecRPos, new Vector3(1f, 1f, 1f), 90);


        }

        timeToPlayStory.Reset(0.5f);

        Debug.Log("RoleOccur");

    }
    void PlayStory()
    {

        //播放台词
        bool ret = UI.PanelManage.me.GetPanel<UI.UiDialogCommon>(UI.PanelID.DialogPanel).Say(1000, 1, 103, OnPlayStoryOver);

        if (ret == false)
        {
            //有可能已经看过了，则不会触发我们要看的剧情，直接回调
            OnPlayStoryOver(new UI.ActionObject());
        }
    }
    void OnPlayStoryOver(UI.ActionObject o)
    {

        Debuger.Log("OnPlayStoryOver:");

        //清理模型
        if (m_objRoles != null)
        {
            // Destroy is deferred and leaves the field set, but Unity's equality reports a
            // destroyed object as null, which the guard in CreateModelOjbect relies on.
            GameObject.Destroy(m_objRoles);
        }

        if (DiaOver != null)
        {
            DiaOver();
        }
    }

    /// <summary>
    /// Always returns true.
    /// </summary>
    bool GetStoryRole(out int iLeftRoleID, out int iRightRoleID)
    {
        TextAsset asset = Resources.Load("Csv/StoryRole") as TextAsset;
        GemConfig config = new GemConfig(asset);

        iLeftRoleID = config.GetInt("leftrole", 0);
        iRightRoleID = config.GetInt("rightrole", 0);

        return true;
    }

    private void CreateModel(string strModelName, Vector3 vecPos, Vector3 vecLocalScale, float fAngle)
    {
        ModelObjectInfo objInfo = new ModelObjectInfo();
        objInfo.vecPos = vecPos;
        objInfo.vecScale = vecLocalScale;
        objInfo.fAngle = fAngle;
        objInfo.tranParent = m_objRoles.transform;   //平衡点多个挂一起


        ActorModelInfo actorInfo = new ActorModelInfo();
        actorInfo.objectInfo = objInfo;

        // The loaded prefab arrives through CreateModelOjbect together with this placement info.
        actorInfo.callBack = CreateModelOjbect;

        Singleton<ActorResMgr>.me.LoadActorModel(strModelName, actorInfo);
    }

    public void CreateModelOjbect(GameObject objPreb, ModelObjectInfo objectInfo)
    {
        // The story may have ended and its holder been destroyed before the load finished.
        if (m_objRoles == null)
        {
            return;
        }
        // Instantiated at the world position and parented afterwards. Setting parent keeps the
        // world position, which equals local position under the holder.
        GameObject obj = GameObject.Instantiate(objPreb, objectInfo.vecPos, Quaternion.identity);
        obj.transform.localScale = objectInfo.vecScale;
        obj.transform.Rotate(Vector3.up, objectInfo.fAngle);
        obj.transform.parent = m_objRoles.transform;
        // Keeps the model in its "idle" state through LoopAnimation.
        LoopAnimation la = obj.AddComponent<LoopAnimation>();
        la.m_state = "idle";
    }
}
