/*
 * Shows a 3D model on a UI texture. Awake creates a 1024 × 1024 RenderTexture with an 8-bit depth
 * buffer, makes the camera render into it and the texture display it, and hooks clicks on the
 * texture. SwitchModel loads a model by name through ActorResMgr, and the load callback
 * instantiates it under the anchor with a looping default animation and drag rotation. Clicks play
 * a random animation from anims, which stays empty until UpdateAnimas runs after the model exists
 * and m_canShowState has been assigned.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Client.Data;
using DataMgr;
using Net.Data;
using Net;
using UI;


//模型类，都是用这个加载

    public class UIGodModel : UiCommon
    {
        public Transform trModelAnchor;
        public UITexture txModelTexture;
        public Camera caModelCamera;


        private RenderTexture rtModelTexture;
        private GameObject model;//模型
        private List<string> anims;
        /// <summary>
        /// The default animation: new models loop it, and clicks are accepted only while it is
        /// playing or nothing is.
        /// </summary>
        public string m_curState = "idle01";//类似于默认状态

        //模型被点击，可以出现这些动作
      public  Dictionary<string, int> m_canShowState;
        public void Awake()
        {
            anims = new List<string>();
            if (null == rtModelTexture)
            {
                rtModelTexture = new RenderTexture(1024, 1024, 8);
                caModelCamera.targetTexture = rtModelTexture;
                txModelTexture.mainTexture = rtModelTexture;
               
                UIEventListener.Get(txModelTexture.gameObject).onClick = OnModelClick;
            }
        }
        //被点击之后，做的动画
        public void OnModelClick(GameObject go)
        {
            Debuger.Log("OnModelClick");
            // Ignores clicks when there is no model, and while an animation other than m_curState
            // is playing, so a click animation is not cut off by the next click.
            if (null == model || (model.GetComponent<Animation>().isPlaying && !model.GetComponent<Animation>().IsPlaying(m_curState)))
            {
                return;
            }
            if (anims.Count == 0)
            {
                return;
            }
            // Range with int arguments excludes the upper bound, so every index in anims can come
            // up.
            model.GetComponent<Animation>().Play(anims[UnityEngine.Random.Range(0, anims.Count)]);
        }
        //更新动作名称
        public void UpdateAnimas()
        {
            anims.Clear();
            // Keeps only the clip names that are keys in m_canShowState; call this after the model
            // has loaded, since model is null before then.
            foreach (AnimationState state in model.GetComponent<Animation>())
            {
                if (m_canShowState.ContainsKey(state.name))
                {
                    anims.Add(state.name);
                }
            }
        }
        //是否正在展示
        public bool IsShow(string modelName)
        {
            if (model == null)
            {
                return false;
            }
            return model.name == modelName;
        }

        //切换模型
        public void SwitchModel(string modelName)
        {
            StartCoroutine(DelayNextFrame(modelName));
        }

        IEnumerator DelayNextFrame(string modelName)
        {
            // Nothing is reloaded when the requested model is already shown, because loaded models
            // are renamed to the requested name.
            if (null == model || model.name.CompareTo(modelName) != 0)
            {
                if (null != model)
                {
                    Destroy(model);
                    model = null;
                }
                ModelObjectInfo objectInfo = new ModelObjectInfo();
                objectInfo.vecPos = Vector3.zero;
                objectInfo.vecScale = Vector3.one;
                objectInfo.fAngle = 0;                  //角度
                objectInfo.tranParent = trModelAnchor;
                objectInfo.strModelName = modelName;
                ActorModelInfo modelInfo = new ActorModelInfo();
                modelInfo.objectInfo = objectInfo;
                modelInfo.callBack = CreateModelOjbect;
                Singleton<ActorResMgr>.me.LoadActorModel(modelName, modelInfo);

                yield return new WaitForEndOfFrame();
            }
        }

        void CreateModelOjbect(GameObject objPreb, ModelObjectInfo objectInfo)
        {
            // Any model already present is destroyed first, so a load finishing after another does
            // not leave two models.
            if (null != model) Destroy(model);
            model = Instantiate(objPreb);
            model.transform.parent = objectInfo.tranParent;
            model.transform.localRotation = Quaternion.identity;
            model.transform.localScale= Vector3.one;
            model.transform.localPosition = objectInfo.vecPos;
            LoopAnimation loop = model.AddComponent<LoopAnimation>();
            loop.SetAnimNow(m_curState);
            // Renamed so IsShow and DelayNextFrame can compare by the requested name.
            model.name = objectInfo.strModelName;
            // Every child is moved to layer 9, and ModelRotate gets sensitivity 4 and the display
            // texture as its drag region.
            ParameterDef.SetChildLayer(model.transform, 9);
            ModelRotate mRotate = model.AddComponent<ModelRotate>();
            mRotate.sensitivity = 4f;
            mRotate.SetRegionTexture(txModelTexture);
        }


}
