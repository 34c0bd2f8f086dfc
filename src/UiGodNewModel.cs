/*
 * Shows a 3D model inside a UI texture and plays a random action when it is clicked. Awake creates
 * a 1024×1024 render target for the model camera, displays it in the texture and hooks the click.
 * SwitchModel asks ActorResMgr to load a model by name, and the load calls back into
 * CreateModelOjbect. That callback places the model under the anchor and adds a collider, a
 * looping idle and drag rotation.
 */
using UnityEngine;
using System.Collections.Generic;

public class UiGodNewModel : UiCommon
{
    public Transform trModelAnchor; 
    public UITexture txModelTexture;
    public Camera caModelCamera;

    private RenderTexture rtModelTexture;
    private GameObject model;

    public void Awake()
    {
        // The null guard makes the render target and click hook be set up only once. Assigning
        // onClick with = replaces any other click handler on the texture.
        if (null == rtModelTexture)
        {
            rtModelTexture = new RenderTexture(1024, 1024, 8);
            caModelCamera.targetTexture = rtModelTexture;
            txModelTexture.mainTexture = rtModelTexture;
            UIEventListener.Get(txModelTexture.gameObject).onClick = OnModelClick;
        }
    }

    public void OnModelClick(GameObject go)
    {
        Debuger.Log("OnModelClick");
        // Needs a model already created by CreateModelOjbect and carrying an Animation. Clicks are
        // ignored while any clip other than idle is playing.
        if (model.GetComponent<Animation>().isPlaying)
        {
            if (!model.GetComponent<Animation>().IsPlaying("idle"))
            {
                return;
            }
        }
        List<string> anims = new List<string>();
        // Collects every clip except idle. For example, with idle, attack and skill clips, one of
        // attack or skill is picked at random.
        foreach (AnimationState state in model.GetComponent<Animation>())
        {
            if(state.name.CompareTo("idle") != 0)
                anims.Add(state.name);
        }
        if (anims.Count == 0)
            return;
        int ran = Random.Range(0, anims.Count);
        model.GetComponent<Animation>().Play(anims[ran]);
    }
     

    public void SwitchModel(string modelName,int ShenShouId = 0)
    {
        // Reloads only when there is no model or the name differs. The name set in
        // CreateModelOjbect is the prefab's name, so asking for the current model again does
        // nothing.
        if (null == model || model.name.CompareTo(modelName) != 0)
        {
            if (null != model)
                Destroy(model);
            Vector3 vecScale = Vector3.one;
            Vector3 vecPos = Vector3.zero;
            ModelObjectInfo objectInfo = new ModelObjectInfo();
            objectInfo.vecPos = vecPos;
            objectInfo.vecScale = vecScale;
            objectInfo.fAngle = 0;
            objectInfo.tranParent = trModelAnchor;
            ActorModelInfo info = new ActorModelInfo();
            info.objectInfo = objectInfo;
            info.callBack = CreateModelOjbect;
            Singleton<ActorResMgr>.me.LoadActorModel(modelName, info);
            
        }
    }

    private void CreateModelOjbect(GameObject objPreb, ModelObjectInfo objectInfo)
    {
        model = Object.Instantiate(objPreb);
        model.name = objPreb.name;
        model.transform.parent = objectInfo.tranParent;
        model.transform.localRotation = Quaternion.identity;
        model.transform.localScale = objectInfo.vecScale;
        model.transform.localPosition = objectInfo.vecPos;

        ParameterDef.SetChildLayer(model.transform, 9);
        BoxCollider collider = model.AddComponent<BoxCollider>();
        // Gives the model a hit box that runs from 0.045 to 1.595 on the local Y axis (center
        // 0.82, height 1.55).
        collider.center = new Vector3(0, 0.82f, 0f);
        collider.size = new Vector3(0.5f, 1.55f, 0.6f);

        // The model loops its idle state, and ModelRotate turns it with sensitivity 4 within the
        // region of the model texture.
        model.AddComponent<LoopAnimation>().m_state = "idle";
        ModelRotate rotate = model.AddComponent<ModelRotate>();
        rotate.sensitivity = 4;
        rotate.SetRegionTexture(txModelTexture);
    }
}
