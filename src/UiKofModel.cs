/*
 * Renders a 3D character model into a UITexture. Awake creates a 512×512 RenderTexture with a
 * depth buffer and binds it to the model camera and the UI texture. SwitchModel requests a model
 * by name through ActorResMgr, and the loaded prefab arrives later in CreateModelOjbect. That
 * callback instantiates it under the anchor, sets its layers, and adds a collider and an idle loop
 * animation. OnDestroy hands the camera and the texture to ReleaseModelTexture.
 */
using UnityEngine;

public class UiKofModel :UiCommon
{
    public Transform trModelAnchor;
    public UITexture txModelTexture;
    public Camera caModelCamera;
    public Camera caEffectCamera;

    private RenderTexture rtModelTexture = null;
    private GameObject model = null;

    public void Awake()
    {
        // The null check makes sure the texture is created only once for each instance.
        if (null == rtModelTexture)
        {
            rtModelTexture = new RenderTexture(512, 512, 8);
            caModelCamera.targetTexture = rtModelTexture;
            caModelCamera.fieldOfView = 70f;
            txModelTexture.mainTexture = rtModelTexture;
        }

        //修改高度
        Vector3 vecPos = transform.localPosition;
        vecPos.y = -171;
        transform.localPosition = vecPos;
    }

    void OnDestroy()
    {
        ReleaseModelTexture(caModelCamera, ref rtModelTexture);
    }

    public void SwitchModel(string modelName)
    {
        // The comparison by name works because CreateModelOjbect gives the instance its prefab's
        // name; asking for the current model again does nothing.
        if (null == model || model.name.CompareTo(modelName) != 0)
        {
            if (null != model)
            {
                UnityEngine.Object.Destroy(model);
            }

            ModelObjectInfo objectInfo = new ModelObjectInfo();
            objectInfo.vecPos = new Vector3(-0.559f, -0.37f, -0.969f);

            objectInfo.vecScale = Vector3.one;
            objectInfo.fAngle = 0.0f;
            objectInfo.tranParent = trModelAnchor;

            ActorModelInfo actorInfo = new ActorModelInfo();
            actorInfo.objectInfo = objectInfo;
            actorInfo.callBack = CreateModelOjbect;

            // model is assigned only when the loader calls back, not here.
            Singleton<ActorResMgr>.me.LoadActorModel(modelName, actorInfo);
        }
    }

    void CreateModelOjbect(GameObject objPreb, ModelObjectInfo objectInfo)
    {
        //创建主角模型
        model = UnityEngine.Object.Instantiate(objPreb);
        // Instantiate appends "(Clone)" to the name, so the prefab name is restored for
        // SwitchModel's comparison.
        model.name = objPreb.name;
        model.transform.parent = objectInfo.tranParent;
        model.transform.localRotation = Quaternion.identity;
        model.transform.localScale = Vector3.one;
        model.transform.localPosition = objectInfo.vecPos;
        model.layer = 9;
        // This sets the whole hierarchy to layer 9 before the Effect children are moved to layer 12.
        ParameterDef.SetChildLayer(model.transform, 9);

        Transform childTransEffect = model.transform.FindChildWithTag("Effect");
        if (childTransEffect != null)
        {

            // GetComponentsInChildren also returns the Effect transform itself, so it moves to
            // layer 12 along with its children.
            Transform[] trans = childTransEffect.GetComponentsInChildren<Transform>();
            foreach (Transform child in trans)
            {
                child.gameObject.layer = 12;
            }
        }

        BoxCollider box = model.AddComponent<BoxCollider>();
        box.center = new Vector3(0,.82f,0);
        box.size = new Vector3(.5f,1.55f,.6f);
        LoopAnimation addjects = model.AddComponent<LoopAnimation>();
        // The new model starts looping its "idle" state.
        addjects.m_state = "idle";
    }
}
