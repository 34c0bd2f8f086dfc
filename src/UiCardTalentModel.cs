/*
 * Shows the current card's 3D model inside a UI texture and plays a random animation when that
 * texture is clicked. Awake creates a 512x512 render texture once, makes caModelCamera draw into
 * it, and sets it as txModelTexture's texture. UpdateUi takes the model name from UiCardData.
 * SwitchModel starts an ActorResMgr load only when that name differs from the loaded model's name.
 * The load callback CreateModelOjbect places the instance under the anchor and sets its render
 * layers. It then attaches a collider, an idle loop and drag rotation.
 */
using UnityEngine;
using System.Collections.Generic;
using Client.Data;

using Net;
using Net.Data;
using UI;
using DataMgr;

public class UiCardTalentModel : UiCommon
{

    public Transform trModelAnchor;
    public UITexture txModelTexture;
    public Camera caModelCamera;
    public Camera caEffectCamera;

    /// <summary>
    /// Created once; the null check in Awake keeps a repeated Awake from creating a second texture.
    /// </summary>
    RenderTexture rtModelTexture;
    #region 3D

    GameObject model;
    /// <summary>
    /// Rebuilt on every accepted click from the model's current animation clips.
    /// </summary>
    List<string> listAnims = new List<string>();

    public void Awake()
    {
        if (null == rtModelTexture)
        {
            rtModelTexture = new RenderTexture(512, 512, 8);
            caModelCamera.targetTexture = rtModelTexture;
            caModelCamera.fieldOfView = 70;
            txModelTexture.mainTexture = rtModelTexture;
            UIEventListener.Get(txModelTexture.gameObject).onClick = OnModelClick;
        }

        Vector3 localPos = transform.localPosition;
        // Each Awake forces the panel's local y to -171 and keeps x and z.
        localPos.y = -171;
        transform.localPosition = localPos;
    }

    public void OnModelClick(GameObject go)
    {

        // Clicks before a model has loaded, or on a model without an Animation component, do
        // nothing.
        if (null == model)
        {
            return;
        }
        Animation animation = model.GetComponent<Animation>();
        if (animation == null)
        {
            return;
        }

        //播放idle之外的动画 不响应
        if (animation.isPlaying && !animation.IsPlaying("idle"))
        {
            // Example: a click during an attack clip is ignored, while a click during idle or with
            // nothing playing goes ahead.
            return;
        }

        listAnims.Clear();
        //加载list
        foreach (AnimationState item in model.GetComponent<Animation>())
        {
            //剔除特定特定动画
            if (item.name.CompareTo("death") != 0 &&
                item.name.CompareTo("debuff") != 0 &&
                item.name.CompareTo("behit") != 0 &&
                item.name.CompareTo("fukong") != 0 &&
                item.name.CompareTo("jifei") != 0 &&
                item.name.CompareTo("spell02") != 0 &&
                item.name.CompareTo("idle") != 0)
            {
                listAnims.Add(item.name);
            }
        }
        // When every clip is excluded, nothing is played.
        if (listAnims.Count == 0)
        {
            return;
        }
        // The integer overload of Random.Range excludes its maximum, so the index is always inside
        // the list.
        int index = Random.Range(0, listAnims.Count);
        animation.Play (listAnims[index]);
    }

    public override void UpdateUi()
    {
        bool isOwnQuite = false;
        CardTableData card = UiCardData.me.card.data;
        if (UserData.me.player.Cards.ContainsKey(card.Id))
        {
            Net.Data.Card c = UserData.me.player.Cards[card.Id];
            if (c != null && c.Foster != null && c.Foster.Level > 0)
            {
                isOwnQuite = true;
            }
            else if (DataMgr.DataManager.getChallengeData().isFromChanlenge) 
            {
                isOwnQuite = true;
            }
        }

        
        // card.ModelName must have at least one entry.
        SwitchModel(UiCardData.me.GetCardModelName(card.Id, card.ModelName[0]));
    }

    public void SwitchModel(string modelName)
    {
        // The name check works because CreateModelOjbect renames the instance to the prefab name;
        // if the prefab name differs from modelName, every UpdateUi starts a new load.
        if (null == model || model.name.CompareTo(modelName) != 0)
        {
            if (null != model)
                Destroy(model);

            ModelObjectInfo info = new ModelObjectInfo();
            // Used by the callback as the local position under trModelAnchor.
            info.vecPos = new Vector3(-0.559f, -0.37f, -0.969f);
            info.vecScale = Vector3.one;
            info.fAngle = 0;
            info.tranParent = trModelAnchor;
            ActorModelInfo actorModelInfo = new ActorModelInfo();
            actorModelInfo.objectInfo = info;
            actorModelInfo.callBack = CreateModelOjbect;
            Singleton<ActorResMgr>.me.LoadActorModel(modelName, actorModelInfo);
        }
    }
    private void CreateModelOjbect(GameObject objPreb, ModelObjectInfo objectInfo)
    {
        // Removes any model already present when this load finishes, so overlapping loads leave
        // one model.
        if (null != model)
            Destroy(model);
        model = Instantiate(objPreb);
        // Giving the instance the prefab's name lets SwitchModel compare names on later updates.
        model.name = objPreb.name;
        model.transform.parent = objectInfo.tranParent;
        model.transform.localRotation = Quaternion.identity;
        model.transform.localScale = Vector3.one;
        model.transform.localPosition = objectInfo.vecPos;
        //这个函数 把子节点图层调整
        ParameterDef.SetChildLayer(model.transform, 9);

        //特效需要特定相机渲染
        Transform eft = model.transform.FindChildWithTag("Effect");
        // Effect children move to layer 12 after the layer 9 pass, which overrides that layer only
        // for them.
        if (eft != null)
        {
            Transform[] eftTransf = eft.GetComponentsInChildren<Transform>();
            foreach (Transform item in eftTransf)
            {
                item.gameObject.layer = 12;
            }
        }
        //加载碰撞
        BoxCollider box = model.AddComponent<BoxCollider>();
        box.center = new Vector3(0f, 0.82f, 0f);
        box.size = new Vector3(0.5f, 1.55f, 0.6f);
        //idle随机动画
        LoopAnimation loopAnim = model.AddComponent<LoopAnimation>();
        loopAnim.m_state = "idle";
        //加载鼠标手指左右拖拽
        ModelRotate roate = model.AddComponent<ModelRotate>();
        // ModelRotate gets sensitivity 4 and txModelTexture as its region.
        roate.sensitivity = 4f;
        roate.SetRegionTexture(txModelTexture);
    }


    #endregion

}
