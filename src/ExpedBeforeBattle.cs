/*
 * Runs the pre-battle presentation of a staged expedition mode. An open request refreshes the
 * player's progress, the current stage's enemy lineup is copied into shared crusade data, the
 * player's lineup is chosen, and the battle scene is loaded if asked for. Once the scene is ready,
 * OnSwitchSceneOver picks one of four flows by progress: 0 is the first stage, 10 finished, 9 the
 * final stage, any other value an ordinary stage. It then lays out anchors, models and camera for
 * that flow. The first and final flows are timed chains of delayed calls, tweens and lerps that
 * end by showing the expedition panel; the Skip and Back methods set isSkipOrBack so queued steps
 * stop, and the Skip methods also snap everything to its end state.
 */
using Client;
using DataMgr;
using Net;
using System.Collections.Generic;
using System.Text;
using UI;
using UnityEngine;
using Net.Data;

public class ExpedBeforeBattle : Singleton<ExpedBeforeBattle>
{
    /// <summary>
    /// Enemy lineup for the current progress index. FillCards leaves it unchanged when progress is
    /// 10, so it then keeps its previous value.
    /// </summary>
    private PvpData m_TargetCards = null;
    /// <summary>
    /// Per-enemy state keyed by card id; only entries with Hp above zero get a model.
    /// </summary>
    private Dictionary<int, ExpdCardsInfo> m_TargetCardsInfo = null;
    /// <summary>
    /// Camera anchor, refreshed each time SetSceneCameraShow runs; every camera tween in the flows
    /// is added to and removed from this object.
    /// </summary>
    private GameObject pCamera = null;
    /// <summary>
    /// Object found at "Scene"/"men"; OpenDoor hides it, and CloseDoor and ResetScenePos show it
    /// again.
    /// </summary>
    private GameObject pMen = null;
    /// <summary>
    /// Timing values: the first stage waits 1, mirrors and waits 0.5 more, then runs for 3; the
    /// final stage runs for 4. The door pairs are the open and close delays passed to ShowDoor for
    /// the first stage (0.5, 1) and the final stage (1, 3).
    /// </summary>
    const float time_FirstStay = 1f;
    const float time_FirstMove = 3f;
    const float time_FirstMirrorStar = 0.5f;
    const float time_EndMove = 4f;
    const float time_OpenDoorleft = 0.5f;
    const float time_CloseDoorleft = 1f;
    const float time_OpenDoorright = 1f;
    const float time_CloseDoorright = 3f;
    /// <summary>
    /// True only when progress is 0; the delayed first-stage callbacks check it together with
    /// isSkipOrBack before going on.
    /// </summary>
    public bool isFirst = false;
    /// <summary>
    /// Set by the Skip and Back methods and cleared by OnOpenHandle. Once set, the first-stage
    /// callbacks and both door callbacks return early.
    /// </summary>
    private bool isSkipOrBack = false;
    /// <summary>
    /// Records whether MirrorSelfModels has run, so ResetFirstSkip flips self models only if the
    /// timed chain had not done it yet; a second flip would turn them back.
    /// </summary>
    private bool hadMirrorSelf = false;
    /// <summary>
    /// Set by ToFailHandle and reset by OnOpenHandle; LoadSeltModels mirrors self models only when
    /// isFirst is true and this is false.
    /// </summary>
    private bool isBattleOver = false;
    private int currentProgress = 0;
    private bool isNeedSwitchScene = false;
    private bool isOver = false;
    private bool isEnd = false;
    /// <summary>
    /// Battle setup built only when a scene switch is needed; it goes to the resource preloader and
    /// names the scene to load.
    /// </summary>
    private BattleClient.BattleData m_currentBattleData = null;
    public const string SCENE_NAME = "shengbeizhanzheng02";
    /// <summary>
    /// Set by ReturnExpedBefore. Whichever exit path reaches the expedition panel first clears it
    /// and calls BackPrevPanelDel(1), so the pop happens once per return.
    /// </summary>
    public bool m_bIsBattleBreak = false;
    private StringBuilder Data = null;

    private GameObject objRoleDefinePos = null;
    private GameObject objMonsterDefinePos = null;
    private Transform trsBeginPos = null;
    private Transform trsMonsterPos = null;
    private Transform trsRolePos = null;
    private Transform trsEndPos = null;
    /// <summary>
    /// ResetPosPosition puts this anchor at the origin for OneToNine and at x = 16 for TenInBattle,
    /// and leaves it in place for TenBeforBattle.
    /// </summary>
    public Transform trsWinPos = null;
    private Transform trsBattleInformation = null;

    /// <summary>
    /// Instance of "g001_mubei", shown in place of the lineup when no self slot is non-zero;
    /// ClearBox and ResetScenePos destroy it.
    /// </summary>
    private GameObject mubeiBox = null;

    /// <summary>
    /// Camera local positions and rotations, paired by index: 0 is the first-stage opening shot, 1
    /// the standard view that first and ordinary stages end on, and 2 the final-stage view.
    /// Rotations 0 and 1 are equal, so moving between those two views only tweens position.
    /// </summary>
    private Vector3[] pCameraPos = new Vector3[] { new Vector3(-17f, 6f, -30f), new Vector3(0f, 6f, -30f), new Vector3(28f, 9f, -40f), new Vector3(47f, 24f, -100f) };
    private Vector3[] pCameraRos = new Vector3[] { new Vector3(11f, 0f, 0f), new Vector3(11f, 0f, 0f), new Vector3(11f, -12f, 0f), new Vector3(7f, -8f, 0f) };
    /// <summary>
    /// Local offsets for the begin, role, monster and end anchors. Each PosType takes four
    /// consecutive entries of the six (0-3, 1-4 or 2-5). pPosVecs is used on a normal screen and
    /// pPosVecs1 otherwise, which puts the role and monster anchors at -2.5/2.5 instead of
    /// -3.5/3.5.
    /// </summary>
    private Vector3[] pPosVecs = new Vector3[] { new Vector3(-15.5f, 0f, -3f), new Vector3(-3.5f, 0f, -3f), new Vector3(3.5f, 0f, -3f), new Vector3(15f, 0f, -3f), new Vector3(22f, 0f, -3f), new Vector3(30f, 0f, -3f) };
    private Vector3[] pPosVecs1 = new Vector3[] { new Vector3(-15.5f, 0f, -3f), new Vector3(-2.5f, 0f, -3f), new Vector3(2.5f, 0f, -3f), new Vector3(15.5f, 0f, -3f), new Vector3(22f, 0f, -3f), new Vector3(30f, 0f, -3f) };

    /// <summary>
    /// Fallback first-stage lineup. Like m_SelfCards it has seven slots, and slot 6 is never loaded
    /// because the loops stop at Length - 1. Assigning it to m_SelfCards shares this array rather
    /// than copying it.
    /// </summary>
    private int[] tempFirstCards = { 0, 1031, 1001, 1010, 1040, 1003, 0 };
    /// <summary>
    /// Player card ids by slot; slot j becomes station j for its model, and 0 marks an empty slot.
    /// </summary>
    private int[] m_SelfCards = new int[7];

    /// <summary>
    /// Anchor layouts: OneToNine for the first and ordinary stages, TenBeforBattle for the final
    /// stage's approach and the finished state, and TenInBattle when ResetScenePos runs on the
    /// final stage.
    /// </summary>
    public enum PosType
    {
        OneToNine,
        TenBeforBattle,
        TenInBattle,
    }

    /// <summary>
    /// Prefab names loaded from Resources under "BattleSystem/"; InitAnchor also searches for
    /// leftover instances by these names plus Unity's "(Clone)" suffix.
    /// </summary>
    private string posMonster = "MosterPosDefine";
    private string posRole = "RolePosDefine";
    /// <summary>
    /// Wrappers for the player's and the current enemies' models; the skip and move code reaches
    /// each model's animation through the wrapper's first child.
    /// </summary>
    private List<GameObject> selfModels = new List<GameObject>();
    private List<GameObject> targetModels = new List<GameObject>();

    /// <summary>
    /// Entry point: starts the background music, then sends the open request whose handler drives
    /// the rest. isNeedSwitchScene decides whether the battle scene is loaded or the current one is
    /// reused.
    /// </summary>
    public void StartExpedMain(bool isNeedSwitchScene)
    {
        AudioManager.me.Play("Audios/bgm/uibgm/shengbeizhanzheng", AudioManager.ChannelName.BgMusic, true, false);
        HttpMgr.me.SendMsg("expd/open", OnOpenHandle);
        this.isNeedSwitchScene = isNeedSwitchScene;
    }

    /// <summary>
    /// Resets the per-run flags and derives the state from stored progress; for example, progress 9
    /// gives isEnd true and isFirst and isOver false. SetCrusaData, FillCards and SwitchScene must
    /// run in this order, because CreateBattleData inside SwitchScene reads the enemy lineup that
    /// FillCards sets.
    /// </summary>
    private void OnOpenHandle(List<MsgData> listData)
    {
        this.isSkipOrBack = false;
        this.hadMirrorSelf = false;
        this.isBattleOver = false;
        this.currentProgress = Singleton<Client.Data.UserData>.me.player.Expd.Progress;
        this.isFirst = currentProgress == 0;
        this.isEnd = currentProgress == 9;
        this.isOver = currentProgress == 10;

        Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.ActivityMainScenePanel);
        SetCrusaData();
        FillCards();
        SwitchScene();
    }

    /// <summary>
    /// Publishes the current stage's enemy cards and their info to the crusade data. Progress
    /// serves as the index into the per-stage arrays and as mId, and mFlag is reset to 0. Nothing
    /// is written when progress is 10.
    /// </summary>
    private void SetCrusaData()
    {
        if (isOver) { return; }

        int index = Singleton<Client.Data.UserData>.me.player.Expd.Progress;
        DataManager.getCrusadeData().mExpdEnemyCards = Singleton<Client.Data.UserData>.me.player.Expd.EnemyCards[index];
        DataManager.getCrusadeData().mExpdEnemyCardsHP = Singleton<Client.Data.UserData>.me.player.Expd.EnemyCardsInfo[index];
        DataManager.getCrusadeData().mId = index;
        DataManager.getCrusadeData().mFlag = 0;
    }

    /// <summary>
    /// On the first stage a non-empty personal lineup wins. Otherwise the expedition lineup is used
    /// only if it is non-empty and the expedition has no stored card info; failing that, the fixed
    /// default is used. Later stages always take the expedition lineup.
    /// </summary>
    private void FillCards()
    {
        int[] selfEmbattle = Singleton<Client.Data.UserData>.me.player.Embattle.Heros.Clone() as int[];//个人阵容
        int[] positions = UtilsGrid.GetBattleGrids(Singleton<Client.Data.UserData>.me.player.Expd.Embattle);
        int[] expdEmbattle = UtilsGrid.getHerosEmbattle(positions);//试炼阵容
        if (isFirst)//首次显示阵容看看是否修改了默认阵容
        {
            // Empty means exactly six zeros. Because CheckInts also requires equal length, an
            // array of any other length never counts as empty here.
            if (selfEmbattle != null && !CheckInts(selfEmbattle, new int[] { 0, 0, 0, 0, 0, 0 }))//如果存在阵容 则显示当前阵容
            {
                m_SelfCards = selfEmbattle;
            }
            else
            {
                if (expdEmbattle == null || CheckInts(expdEmbattle, new int[] { 0, 0, 0, 0, 0, 0 }))
                {
                    m_SelfCards = tempFirstCards;
                }
                else
                {
                    if (Singleton<Client.Data.UserData>.me.player.Expd.CardsInfo.Count > 0)
                    {
                        m_SelfCards = tempFirstCards;
                    }
                    else
                    {
                        m_SelfCards = expdEmbattle;
                    }
                }
            }
        }
        else
        {
            m_SelfCards = expdEmbattle;
        }

        // When the expedition is over, the target fields are not refreshed.
        if (isOver) { return; }

        int index = Singleton<Client.Data.UserData>.me.player.Expd.Progress;
        m_TargetCards = Singleton<Client.Data.UserData>.me.player.Expd.EnemyCards[index];
        m_TargetCardsInfo = Singleton<Client.Data.UserData>.me.player.Expd.EnemyCardsInfo[index];
    }

    /// <summary>
    /// Returns true only when both arrays have the same length and every position matches; arrays
    /// of different lengths return false without any comparison.
    /// </summary>
    private bool CheckInts(int[] indexs1, int[] index2)
    {
        if (indexs1.Length == index2.Length)
        {
            for (int i = 0; i < indexs1.Length; i++)
            {
                if (indexs1[i] != index2[i])
                {
                    return false;
                }
            }
            return true;
        }

        return false;
    }

    /// <summary>
    /// With a switch, the ready callback is registered before the load starts, so OnSwitchSceneOver
    /// runs once loading finishes. Without a switch, the current scene is set up at once.
    /// </summary>
    private void SwitchScene()
    {
        if (isNeedSwitchScene)
        {
            Game.Ins.DontDestroyOnloadObject();
            Game.Ins.RegisterSceneLoadOver(OnSwitchSceneOver);
            m_currentBattleData = CreateBattleData();
            SceneResPreLoad.me.StartUp(m_currentBattleData);
            Game.Ins.LoadSceneByName(m_currentBattleData.battleSceneForOnlyOneWave, true);
        }
        else
        {
            OnSwitchSceneOver();
        }
    }

    /// <summary>
    /// Builds a single-wave expedition battle. The current enemy lineup fills oppositeRoles, and
    /// the last entry of the whole EnemyCards array, not the current stage's, becomes one monster
    /// round. Null cards and slots past 6 are skipped, and the player's seven-slot roles array is
    /// left empty.
    /// </summary>
    private BattleClient.BattleData CreateBattleData()
    {
        BattleClient.BattleData battleData = new BattleClient.BattleData();
        battleData.Reset();
        battleData.roles = new BattleInterface.RoleData[7];
        battleData.battleType = BattleInterface.BattleType.BattleType_Exped;
        battleData.waveCount = 1;
        battleData.battleSceneForOnlyOneWave = SCENE_NAME;
        battleData.oppositeRoles = new BattleInterface.RoleData[7];

        if (m_TargetCards != null && m_TargetCards.Cards != null)
        {
            for (int i = 0; i < m_TargetCards.Cards.Length; i++)
            {
                Card card = m_TargetCards.Cards[i];
                if (card != null)
                {
                    CardTableData table = Table<CardTableData>.me.GetById(card.Id);
                    if (i < 7)
                    {
                        battleData.oppositeRoles[i] = DataConvert1.ToBattle(table);
                    }
                }
            }
        }

        PvpData[] PvpDatas = Singleton<Client.Data.UserData>.me.player.Expd.EnemyCards;

        if (PvpDatas != null && PvpDatas.Length > 0)
        {
            PvpData PvpData = PvpDatas[PvpDatas.Length - 1];

            if (PvpData != null && PvpData.Cards != null)
            {
                BattleClient.BattleMosnterRoundData battleMonsterData = new BattleClient.BattleMosnterRoundData();
                battleMonsterData.mosnterCardsData = new BattleInterface.RoleData[7];

                for (int i = 0; i < PvpData.Cards.Length; i++)
                {
                    Card card = PvpData.Cards[i];

                    if (card != null)
                    {
                        CardTableData table = Table<CardTableData>.me.GetById(card.Id);

                        if (i < 7)
                        {
                            battleMonsterData.mosnterCardsData[i] = DataConvert1.ToBattle(table);
                        }
                    }
                }

                battleData.monsterDatas.Add(battleMonsterData);
            }
        }

        return battleData;
    }

    /// <summary>
    /// The checks run in order, so progress 0 always takes the first-stage flow. Progress 10 and 9
    /// use the TenBeforBattle layout; every other value uses OneToNine.
    /// </summary>
    private void OnSwitchSceneOver()
    {
        if (isNeedSwitchScene)
        {
            Game.Ins.UnRegisterSceneLoadOver(OnSwitchSceneOver);
        }

        // Must run before the layout and handlers, because it rebuilds the role and monster groups
        // and finds the anchors they move.
        InitAnchor();

        if (isFirst)
        {
            ResetPosPosition(PosType.OneToNine);
            FirstHandle();
        }
        else if (isOver)
        {
            ResetPosPosition(PosType.TenBeforBattle);
            OverHandle();
        }
        else if (isEnd)
        {
            ResetPosPosition(PosType.TenBeforBattle);
            EndHandle();
        }
        else
        {
            ResetPosPosition(PosType.OneToNine);
            OtherHanle();
        }
    }

    /// <summary>
    /// Tears down the previous layout groups and finds the camera, door and anchors in the current
    /// scene. It then instantiates fresh role and monster layout prefabs under RolePos and
    /// MonsterPos with reset local transforms.
    /// </summary>
    private void InitAnchor()
    {
        ClearScene();
        SetSceneCameraShow(true);
        pMen = GameObject.Find("Scene").transform.FindChild("men").gameObject;
        trsBattleInformation = GameObject.FindGameObjectWithTag("BattleInformations").transform;
        trsBeginPos = trsBattleInformation.FindChild("BeginPos");
        trsRolePos = trsBattleInformation.FindChild("RolePos");
        trsMonsterPos = trsBattleInformation.FindChild("MonsterPos");
        trsEndPos = trsBattleInformation.FindChild("EndPos");
        trsWinPos = trsBattleInformation.FindChild("WinPos");
        // Copies still in the hierarchy are also removed by name, since ClearScene only reaches
        // the ones this instance still references.
        Transform TransRole = trsBattleInformation.FindChild("RolePosDefine(Clone)");
        Transform trsMonster = trsBattleInformation.FindChild("MonsterPos").FindChild("MosterPosDefine(Clone)");
        if (TransRole != null)
        {
            GameObject.DestroyImmediate(TransRole.gameObject);
        }
        if (trsMonster != null)
        {
            GameObject.DestroyImmediate(trsMonster.gameObject);
        }
        ClearBox();
        objRoleDefinePos = (GameObject)GameObject.Instantiate(Resources.Load("BattleSystem/" + posRole));
        objRoleDefinePos.transform.parent = trsRolePos;
        objRoleDefinePos.transform.ResetLocal();
        objMonsterDefinePos = (GameObject)GameObject.Instantiate(Resources.Load("BattleSystem/" + posMonster));
        objMonsterDefinePos.transform.parent = trsMonsterPos;
        objMonsterDefinePos.transform.ResetLocal();
    }
    /// <summary>
    /// 释放所有生成的模型
    /// </summary>
    public void ClearScene()
    {
        // Only the two layout groups are destroyed and selfModels is emptied; targetModels keeps
        // its entries until LoadTargetModels clears it.
        if (objRoleDefinePos != null)
        {
            GameObject.DestroyImmediate(objRoleDefinePos);
            objRoleDefinePos = null;
        }
        if (objMonsterDefinePos != null)
        {
            GameObject.DestroyImmediate(objMonsterDefinePos);
            objMonsterDefinePos = null;
        }
        selfModels.Clear();
    }
    /// <summary>
    /// 清除木箱
    /// </summary>
    public void ClearBox()
    {
        if (mubeiBox != null)
        {
            GameObject.DestroyImmediate(mubeiBox);
            mubeiBox = null;
        }
    }

    /// <summary>
    /// First-stage opening: the role group waits at the begin anchor with the camera at shot 0.
    /// Self and enemy models load, with self models mirrored, the skip panel appears, and StayOver
    /// is queued with delay time_FirstStay.
    /// </summary>
    private void FirstHandle()
    {
        objRoleDefinePos.transform.position = trsBeginPos.position;
        pCamera.transform.localPosition = pCameraPos[0];
        pCamera.transform.localEulerAngles = pCameraRos[0];
        LoadSeltModels();
        LoadTargetModels();
        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.CrusadeSkip);
        Game.Ins.InvokeFun(StayOver, time_FirstStay);
    }

    /// <summary>
    /// Timeline from FirstHandle: mirror at 1; run and camera move start at 1.5; the door opens at
    /// 2 and closes at 2.5; the camera arrives at 4.5; the enemies take 2 more after that.
    /// </summary>
    private void StayOver()
    {
        if (isFirst && isSkipOrBack) { return; }

        MirrorSelfModels();
        Game.Ins.InvokeFun(MirrorOver, time_FirstMirrorStar);
    }

    /// <summary>
    /// Starts the self run, the camera tween whose finish continues the chain, and the door open
    /// and close pair.
    /// </summary>
    private void MirrorOver()
    {
        if (isFirst && isSkipOrBack) { return; }

        RoleMoveFirst();
        MoveCameraFirst();
        ShowDoor(time_OpenDoorleft, time_CloseDoorleft);
    }

    /// <summary>
    /// 跳过战斗前事件
    /// </summary>
    public void FirstSkip()
    {
        // Stops the animations and snaps to the end state, then sets the flag so any first-stage
        // callbacks still queued return early.
        ResetFirstSkip();
        isSkipOrBack = true;
        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ExpedPanel);

        if (m_bIsBattleBreak)
        {
            m_bIsBattleBreak = false;
            PanelManage.me.BackPrevPanelDel(1);
        }
    }

    /// <summary>
    /// Removes the run animations, both lerps and the camera tween, and returns every model to
    /// idle. It then snaps the camera to view 1 and both groups to their battle anchors. Self
    /// models are mirrored here only if the chain had not reached StayOver. Rotation is not
    /// touched, because views 0 and 1 share the same angles.
    /// </summary>
    private void ResetFirstSkip()
    {
        for (int i = 0; i < selfModels.Count; i++)
        {
            if (selfModels[i] != null)
            {
                GameObject.DestroyImmediate(selfModels[i].transform.GetChild(0).gameObject.GetComponent<ModelPlayAnimation>());
                selfModels[i].transform.GetChild(0).gameObject.GetComponent<Animation>().CrossFade("idle");
            }
        }
        GameObject.DestroyImmediate(objRoleDefinePos.GetComponent<BattleClient.LerpTransform>());
        if (!hadMirrorSelf)
        {
            MirrorSelfModels();
        }

        for (int i = 0; i < targetModels.Count; i++)
        {
            if (targetModels[i] != null)
            {
                GameObject.DestroyImmediate(targetModels[i].transform.GetChild(0).gameObject.GetComponent<ModelPlayAnimation>());
                targetModels[i].transform.GetChild(0).gameObject.GetComponent<Animation>().CrossFade("idle");
            }
        }
        GameObject.DestroyImmediate(objMonsterDefinePos.GetComponent<BattleClient.LerpTransform>());
        GameObject.DestroyImmediate(pCamera.GetComponent<TweenPosition>());
        pCamera.transform.localPosition = pCameraPos[1];
        objRoleDefinePos.transform.position = trsRolePos.position;
        objMonsterDefinePos.transform.position = trsMonsterPos.position;
    }

    /// <summary>
    /// Back-out during the first stage: sets the flag so queued callbacks stop and removes the
    /// camera tween, but snaps nothing into place.
    /// </summary>
    public void FirstBack()
    {
        isSkipOrBack = true;
        GameObject.DestroyImmediate(pCamera.GetComponent<TweenPosition>());
        if (m_bIsBattleBreak)
        {
            m_bIsBattleBreak = false;
            PanelManage.me.BackPrevPanelDel(1);
        }
    }

    /// <summary>
    /// Flips the sign of the z scale on each self wrapper. On the first stage LoadModel gave them z
    /// = -scale, for example -1.2, so this turns it into 1.2. Null entries are only logged.
    /// </summary>
    private void MirrorSelfModels()
    {
        hadMirrorSelf = true;
        for (int i = 0; i < selfModels.Count; i++)
        {
            GameObject mirrorObj = selfModels[i];
            if (mirrorObj != null)
            {
                Vector3 mirrorSca = mirrorObj.transform.localScale;
                mirrorSca.z = -1f * mirrorSca.z;
                mirrorObj.transform.localScale = mirrorSca;
            }
            else
            {
                string strSelfCards = GetShowSelfCards();
                Debug.LogWarning("Error MirrorSelfModels:num(" + i + "),strSelfCards(" + strSelfCards + "),selfModels(" + selfModels.Count + ")");
            }
        }
    }

    /// <summary>
    /// Joins the non-zero ids of the loaded slots, each followed by a comma; for the default lineup
    /// this gives "1031,1001,1010,1040,1003,". Slot 6 is skipped, as in LoadSeltModels.
    /// </summary>
    private string GetShowSelfCards()
    {
        string str = string.Empty;

        for (int i = 0; i < m_SelfCards.Length - 1; i++)
        {
            if (m_SelfCards[i] != 0)
            {
                str = str + m_SelfCards[i].ToString() + ",";
            }
        }
        return str;
    }

    /// <summary>
    /// Tweens from the camera's current position to view 1 over time_FirstMove;
    /// CameraMoveFinishFirst continues the chain when the tween finishes.
    /// </summary>
    private void MoveCameraFirst()
    {
        TweenPosition tw1 = pCamera.AddComponent<TweenPosition>();
        tw1.from = pCamera.transform.localPosition;
        tw1.to = pCameraPos[1];
        tw1.duration = time_FirstMove;
        tw1.AddOnFinished(CameraMoveFinishFirst);
        tw1.PlayForward();
    }

    /// <summary>
    /// Snaps to the exact target and removes the finished tween before starting the enemy approach.
    /// </summary>
    private void CameraMoveFinishFirst()
    {
        if (isFirst && isSkipOrBack) { return; }

        pCamera.transform.localPosition = pCameraPos[1];
        GameObject.Destroy(pCamera.GetComponent<TweenPosition>());
        EnermyRoleMove();
    }

    /// <summary>
    /// Plays run then idle on each self model for time_FirstMove, while LerpTransform carries the
    /// role group from the begin anchor to the role anchor in the same time.
    /// </summary>
    private void RoleMoveFirst()
    {
        float time = time_FirstMove;
        for (int i = 0; i < selfModels.Count; i++)
        {
            GameObject obj = selfModels[i];
            if (obj != null)
            {
                ModelPlayAnimation mpa = obj.transform.GetChild(0).gameObject.AddComponent<ModelPlayAnimation>();
                mpa.Begin("run", "idle", 0f, time);
            }
        }
        objRoleDefinePos.transform.position = trsBeginPos.position;
        BattleClient.LerpTransform.Begin(objRoleDefinePos, trsBeginPos, trsRolePos, time, 0, true);
    }

    /// <summary>
    /// Ordinary stages skip the player entrance: the camera starts at view 1 and only the enemies
    /// walk in, ending at MoveOverHandle. Since isFirst is false here, MoveOverHandle's early
    /// return never applies.
    /// </summary>
    private void OtherHanle()
    {
        pCamera.transform.localPosition = pCameraPos[1];
        pCamera.transform.localEulerAngles = pCameraRos[1];
        LoadSeltModels();
        LoadTargetModels();
        EnermyRoleMove();
    }

    /// <summary>
    /// Final stage: the player group runs from the begin anchor to the monster anchor over
    /// time_EndMove while the camera turns and moves to view 2 in the same time. The door opens at
    /// 1 and closes at 3. The monster group is parked at the end anchor, and enemy wrappers are not
    /// kept in targetModels.
    /// </summary>
    private void EndHandle()
    {
        objRoleDefinePos.transform.position = trsBeginPos.position;
        objMonsterDefinePos.transform.position = trsEndPos.position;
        pCamera.transform.localPosition = pCameraPos[1];
        pCamera.transform.localEulerAngles = pCameraRos[1];
        LoadSeltModels();
        LoadDragonModel();
        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.CrusadeSkip);
        RoleMoveEnd();
        MoveCameraEnd();
        ShowDoor(time_OpenDoorright, time_CloseDoorright);
    }

    /// <summary>
    /// 最后一关 跳过 战斗前事件
    /// </summary>
    public void EndSkip()
    {
        // Sets the flag so the door callbacks return early, then snaps to the end state and shows
        // the expedition panel.
        isSkipOrBack = true;
        ResetEndSkip();
        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ExpedPanel);

        if (m_bIsBattleBreak)
        {
            m_bIsBattleBreak = false;
            PanelManage.me.BackPrevPanelDel(1);
        }
    }

    /// <summary>
    /// Stops the self run, the role lerp and both camera tweens, then snaps the camera to view 2
    /// and the role group to the monster anchor. This is the same end state MoveCameraEnd and
    /// RoleMoveEnd reach. Enemy models are not animated in this flow, so they are left alone.
    /// </summary>
    private void ResetEndSkip()
    {
        for (int i = 0; i < selfModels.Count; i++)
        {
            if (selfModels[i] != null)
            {
                GameObject.DestroyImmediate(selfModels[i].transform.GetChild(0).gameObject.GetComponent<ModelPlayAnimation>());
                selfModels[i].transform.GetChild(0).gameObject.GetComponent<Animation>().CrossFade("idle");
            }
        }
        GameObject.DestroyImmediate(objRoleDefinePos.GetComponent<BattleClient.LerpTransform>());
        GameObject.DestroyImmediate(pCamera.GetComponent<TweenPosition>());
        GameObject.DestroyImmediate(pCamera.GetComponent<TweenRotation>());
        pCamera.transform.localPosition = pCameraPos[2];
        pCamera.transform.localEulerAngles = pCameraRos[2];
        objRoleDefinePos.transform.position = trsMonsterPos.position;
    }

    /// <summary>
    /// Back-out from the final stage: stops both camera tweens only, leaving models and groups
    /// where they are.
    /// </summary>
    public void EndBack()
    {
        isSkipOrBack = true;
        GameObject.DestroyImmediate(pCamera.GetComponent<TweenPosition>());
        GameObject.DestroyImmediate(pCamera.GetComponent<TweenRotation>());
        if (m_bIsBattleBreak)
        {
            m_bIsBattleBreak = false;
            PanelManage.me.BackPrevPanelDel(1);
        }
    }

    /// <summary>
    /// Same as RoleMoveFirst but over time_EndMove and toward the monster anchor; in the
    /// TenBeforBattle layout that anchor sits at entry 3 of the table.
    /// </summary>
    private void RoleMoveEnd()
    {
        float time = time_EndMove;
        for (int i = 0; i < selfModels.Count; i++)
        {
            GameObject obj = selfModels[i];
            if (obj != null)
            {
                ModelPlayAnimation mpa = obj.transform.GetChild(0).gameObject.AddComponent<ModelPlayAnimation>();
                mpa.Begin("run", "idle", 0f, time);
            }
        }
        objRoleDefinePos.transform.position = trsBeginPos.position;
        BattleClient.LerpTransform.Begin(objRoleDefinePos, trsBeginPos, trsMonsterPos, time, 0, true);
    }

    /// <summary>
    /// Both tweens share time_EndMove. Only the position tween carries the finish callback, which
    /// then also settles the rotation.
    /// </summary>
    private void MoveCameraEnd()
    {
        TweenRotation tw1 = pCamera.AddComponent<TweenRotation>();
        tw1.from = pCamera.transform.localEulerAngles;
        tw1.to = pCameraRos[2];
        tw1.duration = time_EndMove;
        tw1.PlayForward();
        TweenPosition tw2 = pCamera.AddComponent<TweenPosition>();
        tw2.from = pCamera.transform.localPosition;
        tw2.to = pCameraPos[2];
        tw2.duration = time_EndMove;
        tw2.AddOnFinished(CameraMoveFinishEnd);
        tw2.PlayForward();
    }

    /// <summary>
    /// Has no skip check: it snaps to view 2 and swaps the skip panel for the expedition panel.
    /// </summary>
    private void CameraMoveFinishEnd()
    {
        pCamera.transform.localPosition = pCameraPos[2];
        pCamera.transform.localEulerAngles = pCameraRos[2];
        GameObject.Destroy(pCamera.GetComponent<TweenPosition>());
        GameObject.Destroy(pCamera.GetComponent<TweenRotation>());
        Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.CrusadeSkip);
        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ExpedPanel);
    }

    /// <summary>
    /// Finished expedition: no enemies and no animation, only the player lineup at the monster
    /// anchor under view 2, plus the expedition panel.
    /// </summary>
    private void OverHandle()
    {
        objRoleDefinePos.transform.position = trsMonsterPos.position;
        pCamera.transform.localPosition = pCameraPos[2];
        pCamera.transform.localEulerAngles = pCameraRos[2];
        LoadSeltModels();
        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ExpedPanel);
    }

    /// <summary>
    /// Requests "g001_mubei" from ActorResMgr with the "CoinBox1" anchor as parent; the instance is
    /// created in the callback, not here.
    /// </summary>
    private void LoadMuBeiModels()
    {
        Transform parnet = trsBattleInformation.FindChild("CoinBox1");

        ModelObjectInfo modelObjectInfo = new ModelObjectInfo();
        modelObjectInfo.vecPos = Vector3.zero;
        modelObjectInfo.vecScale = Vector3.one;
        modelObjectInfo.tranParent = parnet;

        ActorModelInfo actorModelInfo = new ActorModelInfo();
        actorModelInfo.objectInfo = modelObjectInfo;
        actorModelInfo.callBack = CreateMuBeiModelOjbect;
        ActorResMgr.me.LoadActorModel("g001_mubei", actorModelInfo);
    }

    /// <summary>
    /// The new instance becomes mubeiBox. InitAnchor's ClearBox runs before the handlers that can
    /// trigger this load.
    /// </summary>
    private void CreateMuBeiModelOjbect(GameObject objPreb, ModelObjectInfo objectInfo)
    {
        mubeiBox = GameObject.Instantiate(objPreb) as GameObject;
        mubeiBox.transform.parent = objectInfo.tranParent;
        mubeiBox.transform.ResetLocal();
    }

    /// <summary>
    /// Rebuilds selfModels from slots 0 to Length - 2, placing slot j at station j. Owned cards use
    /// their own model name, others the table default. On the first stage before any battle result,
    /// models start with z mirrored (-1) until MirrorSelfModels runs. When every slot is 0, the
    /// "g001_mubei" model is shown instead.
    /// </summary>
    private void LoadSeltModels()
    {
        selfModels.Clear();
        int mirror = isFirst && !isBattleOver ? -1 : 1;
        bool hadSca = false;
        for (int j = 0; j < m_SelfCards.Length - 1; j++)
        {
            if (m_SelfCards[j] != 0)
            {
                CardTableData tempCards = Table<CardTableData>.me.GetById(m_SelfCards[j]);
                string strModelName = Singleton<Client.Data.UiCardData>.me.GetCardModelName(tempCards.Id, tempCards.ModelName[0]);

                Client.Data.Card sigCard = Singleton<Client.Data.CardList>.me.GetSingleCard(m_SelfCards[j]);
                if (sigCard != null)
                {
                    strModelName = sigCard.GetModelName();
                }
                selfModels.Add(LoadModel(j, mirror, strModelName, tempCards.ModelScale));
                hadSca = true;
            }
        }
        if (!hadSca)
        {
            LoadMuBeiModels();
        }
    }
    /// <summary>
    /// Like LoadTargetModels, but the wrappers are not kept, so ClearRoleModels and the skip code
    /// never reach these models. Both target fields must be set.
    /// </summary>
    private void LoadDragonModel()
    {
        for (int i = 0; i < m_TargetCards.Cards.Length; i++)
        {
            if (m_TargetCards.Cards[i] != null && m_TargetCardsInfo.ContainsKey(m_TargetCards.Cards[i].Id))
            {
                if (m_TargetCardsInfo[m_TargetCards.Cards[i].Id].Hp > 0)
                {
                    CardTableData table = Table<CardTableData>.me.GetById(m_TargetCards.Cards[i].Id);
                    string strModelName = GetCardModelName(m_TargetCards.Cards[i]);
                    LoadModel(9 + i, 1, strModelName, table.ModelScale);
                }
            }
        }
    }

    /// <summary>
    /// Creates models only for enemies present in m_TargetCardsInfo with Hp above 0, at station 9 +
    /// slot (slot 2 goes to station 11). It then parks the monster group at the end anchor for
    /// EnermyRoleMove. Both target fields must be non-null.
    /// </summary>
    private void LoadTargetModels()
    {
        targetModels.Clear();
        for (int i = 0; i < m_TargetCards.Cards.Length; i++)
        {
            if (m_TargetCards.Cards[i] != null && m_TargetCardsInfo.ContainsKey(m_TargetCards.Cards[i].Id))
            {
                if (m_TargetCardsInfo[m_TargetCards.Cards[i].Id].Hp > 0)
                {
                    CardTableData table = Table<CardTableData>.me.GetById(m_TargetCards.Cards[i].Id);
                    string strModelName = GetCardModelName(m_TargetCards.Cards[i]);
                    targetModels.Add(LoadModel(9 + i, 1, strModelName, table.ModelScale));
                }
            }
        }
        objMonsterDefinePos.transform.position = trsEndPos.position;
    }
    /// <summary>
    /// Resolves the enemy's model name through UiCardData from its table id and the first table
    /// model name.
    /// </summary>
    private string GetCardModelName(Card cardInfo)
    {
        CardTableData table = Table<CardTableData>.me.GetById(cardInfo.Id);
        string strModelName = Singleton<Client.Data.UiCardData>.me.GetCardModelName(table.Id, table.ModelName[0]);

        if (cardInfo.Foster != null && cardInfo.Foster.Level > 0)
        {
            strModelName = Singleton<Client.Data.UiCardData>.me.GetCardModelName(table.Id, table.ModelName[0]);
        }
        return strModelName;
    }

    /// <summary>
    /// 模型的加载显示
    /// </summary>
    /// <param name="posIndex">战斗站位</param>
    /// <param name="isMirror">是否翻转(1或者-1)</param>
    /// <param name="strModelName">模型的名称</param>
    /// <param name="fModelScale">模型的缩放比率(由程序从表中读取)</param>
    private GameObject LoadModel(int posIndex, int isMirror, string strModelName, float fModelScale)
    {
        // The wrapper holds scale and placement, and the instantiated model becomes its only
        // child. That is why other methods use GetChild(0) to reach animation components.
        GameObject obj = new GameObject("Model");

        GameObject objSrc = Singleton<ActorResMgr>.me.GetActorRes(strModelName);
        GameObject objModel = GameObject.Instantiate(objSrc) as GameObject;
        LoopAnimation lpa = objModel.AddComponent<LoopAnimation>();
        lpa.m_state = "idle";
        objModel.transform.parent = obj.transform;
        objModel.transform.ResetLocal();
        objModel.name = objModel.name.Replace("(Clone)", string.Empty);

        // The station is found by the enum name of posIndex.
        Transform myTransform = GetRoleTransform((BattleInterface.Stations)posIndex);
        obj.transform.parent = myTransform;
        // Stations above 8 are the enemy side and get x flipped. For example, posIndex 10 with
        // isMirror 1 and scale 1.5 gives (-1.5, 1.5, 1.5), while self slot 2 on the first stage
        // gives (1.5, 1.5, -1.5).
        int iTempScaleX = posIndex > 8 ? -1 * 1 : 1;
        obj.transform.localScale = new Vector3(iTempScaleX * fModelScale, fModelScale, isMirror * fModelScale);
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localRotation = Quaternion.identity;
        return obj;
    }

    /// <summary>
    /// Looks up the station by its enum name under the battle information root. The result is used
    /// directly, so each station used must exist there.
    /// </summary>
    private Transform GetRoleTransform(BattleInterface.Stations station)
    {
        GameObject myObj = Utils.FindGameObjectInChildren(station.ToString(), trsBattleInformation);
        return myObj.transform;
    }

    /// <summary>
    /// Hides tracked models rather than destroying them; models from LoadDragonModel are in neither
    /// list.
    /// </summary>
    public void ClearRoleModels()
    {
        for (int i = 0; i < selfModels.Count; i++)
        {
            if (selfModels[i] != null)
            {
                selfModels[i].SetActive(false);
            }
        }
        for (int i = 0; i < targetModels.Count; i++)
        {
            if (targetModels[i] != null)
            {
                targetModels[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Re-finds the camera anchor on every call and stores it in pCamera even when it is not found;
    /// the active state changes only when it exists.
    /// </summary>
    public void SetSceneCameraShow(bool v)
    {
        pCamera = ParameterDef.SceneFindGameObject("CameraAnchor1");

        if (pCamera != null)
        {
            pCamera.SetActive(v);
        }
    }

    /// <summary>
    /// Runs each tracked enemy for time_FirstMove - 1, that is 2, while the monster group lerps
    /// from the end anchor to the monster anchor. MoveOverHandle is queued for the same moment.
    /// </summary>
    private void EnermyRoleMove()
    {
        float time = time_FirstMove - 1f;
        for (int i = 0; i < targetModels.Count; i++)
        {
            ModelPlayAnimation mpa = targetModels[i].transform.GetChild(0).gameObject.AddComponent<ModelPlayAnimation>();
            mpa.Begin("run", "idle", 0f, time);
        }
        BattleClient.LerpTransform.Begin(objMonsterDefinePos, trsEndPos, trsMonsterPos, time, 0, true);
        Game.Ins.InvokeFun(MoveOverHandle, time);
    }

    /// <summary>
    /// Last step of the first and ordinary flows: swaps the skip panel for the expedition panel
    /// and, after a return from battle, pops one previous panel.
    /// </summary>
    private void MoveOverHandle()
    {
        if (isFirst && isSkipOrBack) { return; }
        Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.CrusadeSkip);
        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ExpedPanel);

        if (m_bIsBattleBreak)
        {
            m_bIsBattleBreak = false;
            PanelManage.me.BackPrevPanelDel(1);
        }
    }

    /// <summary>
    /// 试炼战斗失败
    /// </summary>
    public void ToFailHandle()
    {
        // Reopens without switching scene; OnOpenHandle sets isBattleOver back to false when it
        // handles the response.
        isBattleOver = true;
        StartExpedMain(false);
    }

    /// <summary>
    /// Both delays count from this call; with the first-stage values the door is hidden from 0.5 to
    /// 1 after it.
    /// </summary>
    private void ShowDoor(float time1 = 0f, float time2 = 0f)
    {
        Game.Ins.InvokeFun(OpenDoor, time1);
        Game.Ins.InvokeFun(CloseDoor, time2);
    }

    private void OpenDoor()
    {
        // The door callbacks check only isSkipOrBack, so they stop after any skip or back-out in
        // either flow.
        if (isSkipOrBack) { return; }

        pMen.SetActive(false);
    }

    private void CloseDoor()
    {
        if (isSkipOrBack) { return; }

        pMen.SetActive(true);
    }

    public void ResetScenePos()
    {
        // Destroys both layout groups and the mubei model, applies TenInBattle on the final stage
        // and OneToNine otherwise, and shows the door. The group fields are not set to null, but
        // Unity's null comparison treats the destroyed objects as null in ClearScene.
        Debug.Log("ResetScenePos:");
        GameObject.DestroyImmediate(objRoleDefinePos);
        GameObject.DestroyImmediate(objMonsterDefinePos);
        if (mubeiBox != null)
        {
            GameObject.DestroyImmediate(mubeiBox);
            mubeiBox = null;
        }
        if (isEnd)
        {
            ResetPosPosition(PosType.TenInBattle);
        }
        else
        {
            ResetPosPosition(PosType.OneToNine);
        }
        pMen.SetActive(true);
    }

    private void ResetPosPosition(PosType type)
    {
        // Places the four anchors from one window of the chosen table. On a normal screen,
        // OneToNine gives begin -15.5, role -3.5, monster 3.5 and end 15. TenBeforBattle shifts
        // the window by one, so the role anchor moves to 3.5 and the monster anchor to 15.
        Vector3[] vectemp = ParameterDef.IsNormalScreen() ? pPosVecs.Clone() as Vector3[] : pPosVecs1.Clone() as Vector3[];
        if (type == PosType.OneToNine)
        {
            trsBeginPos.transform.localPosition = vectemp[0];
            trsRolePos.transform.localPosition = vectemp[1];
            trsMonsterPos.transform.localPosition = vectemp[2];
            trsEndPos.transform.localPosition = vectemp[3];
            this.trsWinPos.localPosition = new Vector3(0, 0, 0);
        }
        else if (type == PosType.TenBeforBattle)
        {
            trsBeginPos.transform.localPosition = vectemp[1];
            trsRolePos.transform.localPosition = vectemp[2];
            trsMonsterPos.transform.localPosition = vectemp[3];
            trsEndPos.transform.localPosition = vectemp[4];
        }
        else if (type == PosType.TenInBattle)
        {
            trsBeginPos.transform.localPosition = vectemp[2];
            trsRolePos.transform.localPosition = vectemp[3];
            trsMonsterPos.transform.localPosition = vectemp[4];
            trsEndPos.transform.localPosition = vectemp[5];
            this.trsWinPos.localPosition = new Vector3(16, 0, 0);
        }
    }

    public void ReturnExpedBefore()
    {
        // Marks the return so the next exit to the expedition panel pops one previous panel, then
        // restarts with a scene load.
        m_bIsBattleBreak = true;
        StartExpedMain(true);
    }

    public void ResetPosPosition(PosType type, Transform tranBeginPos, Transform tranRolePos, Transform tranMonsterPos, Transform tranEndPos, Transform tranCamera)
    {
        // Applies the same windows to transforms supplied by the caller. OneToNine also puts the
        // camera at shot 0, TenInBattle leaves the camera alone, and TenBeforBattle changes
        // nothing.
        Vector3[] vectemp = ParameterDef.IsNormalScreen() ? pPosVecs : pPosVecs1;

        if (type == PosType.OneToNine)
        {
            tranBeginPos.localPosition = vectemp[0];
            tranRolePos.localPosition = vectemp[1];
            tranMonsterPos.localPosition = vectemp[2];
            tranEndPos.localPosition = vectemp[3];
            tranCamera.localPosition = pCameraPos[0];
            tranCamera.localEulerAngles = pCameraRos[0];
        }
        else if (type == PosType.TenInBattle)
        {
            tranBeginPos.localPosition = vectemp[2];
            tranRolePos.localPosition = vectemp[3];
            tranMonsterPos.localPosition = vectemp[4];
            tranEndPos.localPosition = vectemp[5];
        }
    }

    public void ResetCameraPosMove(PosType type, Transform tranCamera)
    {
        // With worldSpace set, these tweens treat the pCameraPos entries as world positions,
        // whereas the other methods apply them as local ones. OneToNine tweens from shot 0 to view
        // 1 over time_FirstMove. TenInBattle tweens from the current position to view 2, and the
        // rotation to view 2, over time_EndMove, and starts only the rotation explicitly.
        Vector3[] vectemp = ParameterDef.IsNormalScreen() ? pPosVecs : pPosVecs1;

        if (type == PosType.OneToNine)
        {
            TweenPosition tw = tranCamera.gameObject.AddComponent<TweenPosition>();
            tw.from = pCameraPos[0];
            tw.to = pCameraPos[1];
            tw.duration = time_FirstMove;
            tw.worldSpace = true;
            tw.ignoreTimeScale = false;
        }
        else if (type == PosType.TenInBattle)
        {
            TweenPosition tw2 = tranCamera.gameObject.AddComponent<TweenPosition>();
            tw2.from = tranCamera.position;
            tw2.to = pCameraPos[2];
            tw2.duration = time_EndMove;
            tw2.worldSpace = true;
            TweenRotation tw1 = tranCamera.gameObject.AddComponent<TweenRotation>();
            tw1.from = tranCamera.localEulerAngles;
            tw1.to = pCameraRos[2];
            tw1.duration = time_EndMove;
            tw2.ignoreTimeScale = false;
            tw1.PlayForward();
        }
    }
}
