/*
 * Shows a card's 3D hero model, rendered by a model camera into a render texture drawn on a
 * clickable UI texture. Awake creates a 512x512 texture once, and SetRendTex swaps in one of any
 * size. SwitchModel asks ActorResMgr to load a model only when the name differs from the current
 * one. Its callback CreateModelOjbect then instantiates, layers, collides and animates the model.
 * A click on the texture either opens other panels, depending on enterType or the relife state, or
 * plays a random animation other than a set of excluded ones.
 */
using UnityEngine;
using System.Collections.Generic;
using Client.Data;
using DataMgr;
using UI;

public class UiCardModel : UiCommon
{
	public Transform					trModelAnchor;
    public UITexture					txModelTexture;
    public Camera						caModelCamera;
    public Camera                       caEffectCamera;
    public bool isRt = false;
	private RenderTexture				rtModelTexture = null;
    public GameObject model;
    /// <summary>
    /// Local position given to each loaded model; the locals named pos in Awake and
    /// UpdateUi(CardTableData) are separate variables.
    /// </summary>
    public Vector3 pos = new Vector3(-0.559f, -0.37f, -0.969f);
    private List<string> listAnims = new List<string>();
    public int enterType;
    public GameObject currentHero;

    private CardTableData mdata;

    public void Awake ()
    {
        // The texture is created only once, but the move to y -171 below runs on every call.
        if( null == rtModelTexture)
        {
            rtModelTexture		= new RenderTexture(512, 512, 8);
            caModelCamera.targetTexture = rtModelTexture;
            caModelCamera.fieldOfView = 70;

            txModelTexture.mainTexture	= rtModelTexture;
            UIEventListener.Get(txModelTexture.gameObject).onClick = OnModelClick;
        }

        Vector3 pos = transform.localPosition;

        pos.y = -171;

        transform.localPosition = pos;
    }

    public void SetColliderEnable(bool b)
    {
        txModelTexture.GetComponent<BoxCollider>().enabled = b;
    }

    public void SetRendTex(int x, int y, int o)
    {
        // The old texture goes by ref to ReleaseModelTexture before an x by y texture with depth o
        // replaces it. The field of view becomes 15 instead of Awake's 70.
        ReleaseModelTexture(caModelCamera, ref rtModelTexture);
        rtModelTexture = new RenderTexture(x, y, o);
        caModelCamera.targetTexture = rtModelTexture;
        caModelCamera.fieldOfView = 15;
        txModelTexture.mainTexture = rtModelTexture;
        UIEventListener.Get(txModelTexture.gameObject).onClick = OnModelClick;
    } 


    public void OnModelClick(GameObject go)
    {
        // mdata is set only by UpdateUi(CardTableData), so this branch relies on that call having
        // run.
        if (enterType == (int)HeroTuJianMgr.EnterType.NewCardType)
        {
            new VipHeroBtn(gameObject, mdata);
            DataManager.getHeroTuJianData().InitCardData(mdata.Id);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.UIVipDrawPanel);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.HeroTuJian);
            Debug.Log("have zhixing this method");
            return;
        }

        // Coming from relife, a click closes that flow and clears its state instead of playing an
        // animation.
        if (DataManager.getRelifiData().isFromRelife)
        {
            PanelManage.me.GetPanel<UIReLifeMaster>(PanelID.UIRelifeMaster).ChaK(false, null);
            DataManager.getRelifiData()._tempCard = null;
            DataManager.getRelifiData().isFromRelife = false;
            return;
        }
        Animation anim = model != null ? model.GetComponent<Animation>() : null;
        // Clicks are ignored without a model or Animation, or while a clip other than idle plays,
        // so an action is not cut off.
        if (anim == null || (anim.isPlaying && (!anim.IsPlaying("idle"))))
            return;

        listAnims.Clear();
        // Candidates are rebuilt each click from every clip except the listed ones; if none
        // remain, nothing plays.
        foreach (AnimationState state in model.GetComponent<Animation>())
        {
            if (state.name.CompareTo("death") == 0 ||
                state.name.CompareTo("debuff") == 0 ||
                state.name.CompareTo("behit") == 0 ||
                state.name.CompareTo("fukong") == 0 ||
                state.name.CompareTo("jifei") == 0 ||
                state.name.CompareTo("spell02") == 0 ||
                state.name.CompareTo("idle") == 0)
            {// ignore these animations
                continue;
            }
            listAnims.Add(state.name);
        }

        if (listAnims.Count == 0)
            return;

        // The integer Random.Range excludes its upper bound: with three candidates it picks 0, 1
        // or 2.
        int randomIndex = Random.Range(0, listAnims.Count);
        anim.Play(listAnims[randomIndex]);
    }

    public override void UpdateUi ()
    {
        SwitchModel( Singleton<UiCardData>.me.card.GetModelName(),1f);
    }

    public void UpdateUi(CardTableData data)
    {
        bool isbuwei = false;
        // The same card id returns early, so repeated calls neither reload the model nor move the
        // panel.
        if (mdata != null && mdata.Id == data.Id)
            return;
        mdata = data;
        if (Singleton<UserData>.me.player.Cards.ContainsKey(data.Id) == true)
        {
            Net.Data.Card mcard = Singleton<UserData>.me.player.Cards[data.Id];
            if (mcard != null && mcard.Foster != null && mcard.Foster.Level > 0 || DataMgr.DataManager.getChallengeData().isFromChanlenge)
            {
                isbuwei = true;
            }
        }

        // The model name comes from UiCardData using the card's first ModelName entry, and the
        // panel moves to y -270 rather than Awake's -171.
        SwitchModel(Singleton<UiCardData>.me.GetCardModelName(data.Id, data.ModelName[0]), 1);
        Vector3 pos = transform.localPosition;
        pos.y = -270;
        transform.localPosition = pos;
    }

    public void setPos(Vector3 vec)
    {
        txModelTexture.transform.localPosition = vec;
    }
    public void SwitchModel(string modelName, float fScale = 1.0f )
    {
        // The old model is destroyed before loading starts, so model stays null until the load
        // callback sets it.
        if ( null == model || model.name.CompareTo(modelName) != 0 )
        {
            if( null != model )
            {
                MonoBehaviour.Destroy( model );
                model = null;
            }

            ModelObjectInfo objectInfo = new ModelObjectInfo();
            objectInfo.vecPos = pos;
            objectInfo.vecScale = Vector3.one * fScale;
            objectInfo.fAngle = 0;
            objectInfo.tranParent = trModelAnchor;

            ActorModelInfo actorModelInfo = new ActorModelInfo();
            actorModelInfo.objectInfo = objectInfo;
            actorModelInfo.callBack = CreateModelOjbect;

            Singleton<ActorResMgr>.me.LoadActorModel( modelName, actorModelInfo );
        }

    }

    void CreateModelOjbect( GameObject objPreb, ModelObjectInfo objectInfo )
    {
        model = GameObject.Instantiate(objPreb);
        // The name is reset to the prefab's, so SwitchModel's name comparison can match it later.
        model.name = objPreb.name;
        model.transform.parent = objectInfo.tranParent;
        model.transform.localRotation = Quaternion.identity;
        model.transform.localScale = objectInfo.vecScale;
        model.transform.localPosition = objectInfo.vecPos;

        model.layer = 9;
        // Layer 9 is applied to the model and all its children.
        ParameterDef.SetChildLayer(model.transform, 9);

        Transform tranParent = Extensions.FindChildWithTag(model.transform, "Effect");
        if (tranParent != null)
        {
            // Effect children go to layer 12 after the whole model is set to 9 above.
            Transform[] trans = tranParent.GetComponentsInChildren<Transform>();
            foreach (Transform tran in trans)
                tran.gameObject.layer = 12;
        }

        BoxCollider collider = model.AddComponent<BoxCollider>();
        // A box about 1.55 tall centred at 0.82 covers the model's body in its local space.
        collider.center = new Vector3(0, 0.82f, 0);
        collider.size = new Vector3(0.5f, 1.55f, 0.6f);

        model.AddComponent<LoopAnimation>().m_state = "idle"; // play idle is mortal but need loop animation forever
        ModelRotate modelRotate = model.AddComponent<ModelRotate>();
        // Drag rotation uses sensitivity 4, with the UI texture given as its region.
        modelRotate.sensitivity = 4;

        modelRotate.SetRegionTexture(this.txModelTexture);
    }
}
