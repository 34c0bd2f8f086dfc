/*
 * Plays the card-summon reveal. reset stores the card id, starts the "shangkan" clip and enables
 * the camera controller. AnimationComplete swaps the 3D scene for the effect, plays a sound and
 * arms two timers, which Update polls each frame. When the shorter timer fires, the card's model
 * is loaded under m_modelTransform. When the longer one fires, the scene is restored and control
 * passes to the AccquireTalk panel, or to the CallRewardPanel when no card id is held.
 */
using UnityEngine;
using DataMgr;
using UI;
using Client.Data;

public class CallCardAnimationEvent : MonoBehaviour {

    public GameObject m_effect;

    public GameObject m_camera;

    public GameObject m_3dScene;

    public CallCardController m_callCardCtl;

    public GameObject m_modelTransform;

    private string audioName;
    /// <summary>
    /// Armed with 6 in AnimationComplete; when its Try succeeds in Update, the reveal is wrapped
    /// up.
    /// </summary>
    private BattleClient.TimePoint timeToCompleteState = new BattleClient.TimePoint();
    /// <summary>
    /// Armed with 2.6, shorter than the completion timer, so the model is loaded before the
    /// wrap-up.
    /// </summary>
    private BattleClient.TimePoint timeToShowHeroteState = new BattleClient.TimePoint();

    /// <summary>
    /// -1 means no card is pending; reset sets it and the completion branch sets it back to -1.
    /// </summary>
    private int cardId = -1;
    /// <summary>
    /// Instance built by CreateModelOjbect, kept so the completion branch can destroy it.
    /// </summary>
    private GameObject model;
    /// <summary>
    /// 动画结束，隐藏场景卡片，显示特效展示英雄。
    /// </summary>
    public void AnimationComplete()
    {
        m_effect.SetActive(true);
        m_3dScene.SetActive(false);
        timeToCompleteState.Reset(6f);
        timeToShowHeroteState.Reset(2.6f);
        if (DataManager.getCallRewardData().callType)
        {
            audioName = "Audios/ui/U_0013";
        }
        else
        {
            audioName = "Audios/ui/U_0014";
        }
        SingletonMonoBehaviour<AudioManager>.me.Play(audioName, AudioManager.ChannelName.TiShi);
    }

    public void reset(int id)
    {
        cardId = id;
        Debuger.Log(gameObject.GetComponent<Animation>().isPlaying);
        gameObject.GetComponent<Animation>().Play("shangkan");
        m_camera.GetComponent<CameraController>().enabled = true;
    }

    void Start () {
        // The effect stays hidden until AnimationComplete turns it on.
        m_effect.SetActive(false);
	}
	

	void Update () {
        if (timeToShowHeroteState.Try())
        {
            // The card's Id and its first ModelName entry go to GetCardModelName, which picks the
            // model to load.
            CardTableData card = Table <CardTableData>.me.GetById(cardId);
           LoadModel(Singleton<UiCardData>.me.GetCardModelName(card.Id, card.ModelName[0]),m_modelTransform.transform,cardId);
        }
        if (timeToCompleteState.Try())
        {
            Debuger.Log("---------------------------------------" + timeToCompleteState.Try());
            SingletonMonoBehaviour<AudioManager>.me.Play("Audios/ui/U_0015", AudioManager.ChannelName.TiShi);
            if (cardId != -1)
            {
               
                PanelManage.me.GetPanel<UiAccquireTalk>(PanelID.AccquireTalkPanel).m_actionBackFun = null;
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.AccquireTalkPanel);
                // With cardId back at -1, a later completion with no new reset goes to
                // CallRewardPanel instead.
                cardId = -1;
                gameObject.GetComponent<CallCardAnimationEvent>().m_callCardCtl = null;
                m_camera.GetComponent<CameraController>().enabled = false;
                Quaternion oriRota = m_camera.transform.localRotation;
                // The rotation is set from Euler angles: a 180 degree turn about Y.
                m_camera.transform.localRotation = Quaternion.Euler(0,180,0);
                // The camera returns to its local origin with its controller off, so the next
                // reset starts from the same pose.
                m_camera.transform.localPosition = Vector3.zero;
                m_effect.SetActive(false);
                m_3dScene.SetActive(true);
                if (model != null)
                {
                    Destroy(model);
                }
            }
            else
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.CallRewardPanel); 
        }
    }

    void LoadModel(string modelName, Transform trans, int id)
    {
        ModelObjectInfo info = new ModelObjectInfo();
        info.vecPos = Vector3.zero;
        info.vecScale = Vector3.one;
        info.fAngle = 0f;
        info.tranParent = trans;
        info.strModelName = modelName;
        ActorModelInfo infoTemp = new ActorModelInfo();
        infoTemp.objectInfo = info;
        // The instance is built in CreateModelOjbect when ActorResMgr hands back the prefab.
        infoTemp.callBack = CreateModelOjbect;
        Singleton<ActorResMgr>.me.LoadActorModel(modelName, infoTemp);
    }

    void CreateModelOjbect(GameObject objPreb, ModelObjectInfo objectInfo)
    {
        model = Instantiate(objPreb) as GameObject;
        model.transform.parent = objectInfo.tranParent;
        model.transform.localRotation = Quaternion.identity;
        model.transform.localScale = Vector3.one;
        model.transform.localPosition = objectInfo.vecPos;
        model.name = objectInfo.strModelName;
        // Init runs only after both clip names are set: "win" as the start clip and "idle" as the
        // loop.
        AnimPlayCtrl anim = model.AddComponent<AnimPlayCtrl>();
        anim.StartAnim = "win";
        anim.LoopAnim = "idle";
        anim.Init();
    }
}
