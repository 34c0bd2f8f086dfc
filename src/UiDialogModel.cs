/*
 * Shows a 3D model inside the UI through a render texture. Awake creates a 1024x1024 texture and
 * binds it as both the camera's target and the UITexture's image. SwitchModel asks ActorResMgr for
 * a model by name, and its callback CreateModelOjbect instantiates it, places the anchor according
 * to this object's name, and adds a collider and a looping idle. OnModelClick plays a random clip
 * that isn't in the excluded list, and OnDestroy releases the texture.
 */
using UnityEngine;
using DataMgr;
using System.Collections.Generic;
using System;
using Common;
using Client;
using Client.Data;


public class UiDialogModel : UiCommon
{

    public Transform trModelAnchor;
    public UITexture txModelTexture;
    public Camera caModelCamera;

    private RenderTexture rtModelTexture;
    private GameObject model;

    private List<string> listAnims = new List<string>();

    public UiDialogModel ()
    { 
    }

    public void Awake()
    {
        // The texture is created only once per instance.
        if(null == rtModelTexture)
        {
            rtModelTexture = new RenderTexture(1024, 1024, 8);
            caModelCamera.targetTexture = rtModelTexture;
            txModelTexture.mainTexture = rtModelTexture;
        }
        Vector3 pos = transform.localPosition;
        // Only y is forced to -171; x and z keep their scene values.
        pos.y = -171;
        transform.localPosition = pos;
    }

    public void OnDestroy()
    {
        ReleaseModelTexture(caModelCamera, ref rtModelTexture);
    }

    public void OnModelClick(GameObject go)
    {
        Animation modelAni = model.GetComponent<Animation>();
        if (null == modelAni)
            return;
        // Clicks are ignored while any clip other than idle is playing, so an action is never cut
        // off.
        if (modelAni.isPlaying && !modelAni.IsPlaying("idle"))
        {
            return;
        }

        listAnims.Clear();
        foreach(AnimationState state in model.GetComponent<Animation>())
        {
            // Death, debuff, behit and idle are excluded; a model with only those clips does
            // nothing on click.
            if (state.name.CompareTo("death") != 0
                && state.name.CompareTo("debuff") != 0
                && state.name.CompareTo("behit") != 0
                && state.name.CompareTo("idle") != 0)
            {
                 listAnims.Add(state.name);
            }
        }
        if (listAnims.Count == 0)
            return;
        // The upper bound is exclusive for integers, so every index from 0 to Count-1 can be
        // picked.
        int index = UnityEngine.Random.Range(0, listAnims.Count);
        modelAni.Play(listAnims[index]);

    }

    public void SwitchModel(string modelName)
    {
        // A model with the same name is kept, because the callback names each instance after its
        // model.
        if (null == model || model.name.CompareTo(modelName) != 0)
        {
            if (null != model)
            {
                UnityEngine.Object.Destroy(model);
            }

            ModelObjectInfo objectInfo = new ModelObjectInfo();
            objectInfo.vecPos = new Vector3(-0.559f, -0.37f, -0.969f);
            objectInfo.vecScale = Vector3.one;
            objectInfo.fAngle = 0;
            objectInfo.tranParent = trModelAnchor;
            objectInfo.strModelName = modelName;

            ActorModelInfo modelInfo = new ActorModelInfo();

            modelInfo.objectInfo = objectInfo;
            modelInfo.callBack = CreateModelOjbect;
            // The model field changes only when the callback runs; until then the previous model
            // has been destroyed.
            Singleton<ActorResMgr>.me.LoadActorModel(modelName, modelInfo);
        }
    }

    private void CreateModelOjbect(GameObject objPreb, ModelObjectInfo objectInfo)
    {
        model = UnityEngine.Object.Instantiate(objPreb);
        model.name = objectInfo.strModelName;
        model.transform.parent = objectInfo.tranParent;

        // Models whose name contains that string keep the current anchor; otherwise the anchor is
        // placed by whether this object's name holds "Right", "Left" or neither.
        if (!objectInfo.strModelName.Contains("g001_jiuwei"))
        {
            if (this.gameObject.name.Contains("Right"))
            {
                trModelAnchor.localPosition = new Vector3(-0.467f, -0.56f, 1.71f);
                trModelAnchor.localRotation = Quaternion.Euler(new Vector3(9.2f, 167, 0));
            }
            else if (this.gameObject.name.Contains("Left"))
            {
                trModelAnchor.localPosition = new Vector3(0.3f, -0.57f, 1.95f);
                trModelAnchor.localRotation = Quaternion.Euler(new Vector3(4.14f, 116.85f, -2.27f));
            }
            else
            {
                trModelAnchor.localPosition = new Vector3(-0.2f, -0.7f, 1.95f);
            }
        }

        model.transform.localRotation = Quaternion.identity;
        model.transform.localScale = GetScaleByModelName(objectInfo.strModelName);
        model.transform.localPosition = objectInfo.vecPos;


        // On the right side that model is turned 90 degrees about y.
        if (gameObject.name.Contains("Right")&& objectInfo.strModelName.Contains("g001_jiuwei"))
        {
            model.transform.localRotation = Quaternion.Euler(new Vector3(0, 90,0));
        }

        ParameterDef.SetChildLayer(model.transform, 9);

        // The collider gives the model a target for clicks.
        BoxCollider collider = model.AddComponent<BoxCollider>();
        collider.center = new Vector3(0, 0.82f, 0);
        collider.size = new Vector3(0.5f, 1.55f, 0.6f);

        model.AddComponent<LoopAnimation>().m_state = "idle";
    }

    /// <summary>
    /// Three model names are drawn at 0.8 scale; all others use 1.
    /// </summary>
    private Vector3 GetScaleByModelName(string modelName)
    {
        Vector3 scale = Vector3.one;
        switch (modelName)
        {
            case "m101_napolun":
                scale = new Vector3(0.8f, 0.8f, 0.8f);
                break;
            case "m001_baihuzi":
                scale = new Vector3(0.8f, 0.8f, 0.8f);
                break;
            case "m101_guanyunchang":
                scale = new Vector3(0.8f, 0.8f, 0.8f);
                break;
            default:
                break;
        }
        return scale;
    }
}
