/*
 * Shows a guide figure rendered by its own camera into a 512×512 texture, and moves this object to
 * y = -171 in Awake. SwitchModel loads a named model with a fixed pose through ActorResMgr. If the
 * same model is already showing, it plays a random action instead. CreateModelOjbect places the
 * model, puts it on layer 9 with its effect children on layer 12, loops idle and tries one random
 * action. randomPlay skips when a non-idle clip is playing or when BattleClient's playpause reads
 * 0.
 */
using UnityEngine;
using System.Collections.Generic;
using UI;
using Client.Data;

public class UiGuideModel : UiCommon 
{
    public Transform trModelAnchor;
    public UITexture txModelTexture;
    public Camera caModelCamera;
    public Camera caEffectCamera;

    private RenderTexture rtModelTexture;
    private GameObject model;

    private List<string> listAnims = new List<string>();

    public void Awake()
    {
        if (null == rtModelTexture) 
        {
            // Set up only once, with a 70-degree field of view on the model camera.
            rtModelTexture = new RenderTexture(512, 512, 8);
            caModelCamera.targetTexture = rtModelTexture;
            caModelCamera.fieldOfView = 70f;
            txModelTexture.mainTexture = rtModelTexture;
        }

        // Keeps x and z and forces the local y to -171.
        Vector3 tempPos = transform.localPosition;
        tempPos.y = -171f;
        transform.localPosition = tempPos;
    }

    /// <summary>
    /// 随机播放动作
    /// </summary>
    public void randomPlay()
    {
        // model must already exist, because a null model throws before the Animation check. A
        // model without an Animation simply returns.
        Animation ani = model.GetComponent<Animation>();

        if (null == ani)
            return;
        if (ani.isPlaying)
        {
            if (!ani.IsPlaying("idle"))
            {
                return;
            }
        }

        //本机状态为暂停状态不播放攻击动作
        if ((int)BattleClient.BattleClient.me.playpause == 0)
        {
            return;
        }

        // The field list is reused and cleared on each call, then filled with every clip except
        // idle.
        listAnims.Clear();
        foreach (AnimationState state in model.GetComponent<Animation>())
        {
            if (state.name.CompareTo("idle") != 0)
                listAnims.Add(state.name);
        }
        if (listAnims.Count == 0)
            return;
        int ran = Random.Range(0, listAnims.Count);
        ani.Play(listAnims[ran]);
    }


    /// <summary>
    /// 显示立绘
    /// </summary>
    /// <param name="modelName"></param>
    public void SwitchModel(string modelName)
    {
        if (null == model || model.name.CompareTo(modelName) != 0)
        {
            if (null != model)
                Destroy(model);
            ModelObjectInfo objectInfo = new ModelObjectInfo();
            // A fixed pose: a small offset, uniform scale 1.5 and a yaw of -6.836151 degrees,
            // which CreateModelOjbect applies.
            objectInfo.vecPos = new Vector3(0.13f, 0, -0.22f);
            objectInfo.vecScale = new Vector3(1.5f, 1.5f, 1.5f);
            objectInfo.fAngle = -6.836151f;
            objectInfo.tranParent = trModelAnchor;

            ActorModelInfo info = new ActorModelInfo();
            info.objectInfo = objectInfo;
            info.callBack = CreateModelOjbect;
            Singleton<ActorResMgr>.me.LoadActorModel(modelName, info);
        }
        else
        {
            // Asking for the model already shown triggers a random action instead of a reload.
            randomPlay();
        }
    }

    private void CreateModelOjbect(GameObject objPreb, ModelObjectInfo objectInfo)
    {
        model = Object.Instantiate(objPreb);
        model.name = objPreb.name;
        model.transform.parent = objectInfo.tranParent;
        // Applies the angle as a yaw around Y only.
        model.transform.localRotation = Quaternion.Euler(new Vector3(0, objectInfo.fAngle, 0));
        model.transform.localScale = objectInfo.vecScale;
        model.transform.localPosition = objectInfo.vecPos;
        model.layer = 9;
        ParameterDef.SetChildLayer(model.transform, 9);

        //忽略后面特效层级
        Transform effect = model.transform.FindChildWithTag("Effect");
        // Runs after the whole model is set to layer 9, so the Effect-tagged object and all its
        // children end up on layer 12. Swapping the order would put the effects back on 9.
        if (effect != null)
        {
            Transform[] trans = effect.GetComponentsInChildren<Transform>();
            foreach (Transform t in trans)
            {
                t.gameObject.layer = 12;
            }
        }

        model.AddComponent<LoopAnimation>().m_state = "idle";

        // Tries a random action as soon as the model appears, subject to the same idle and pause
        // checks.
        randomPlay();
    }
}
