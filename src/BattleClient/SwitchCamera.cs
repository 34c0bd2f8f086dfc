/*
 * Switches the battle view, after a delay, between the scene camera setup and a skill camera that
 * follows a model. The static ToSceneCamera and ToSkillCamera attach this component with its
 * timing and target mode. Start fixes startTime, and the first Update after it runs Exec, which
 * calls the matching instance method, then removes the component. The skill switch sets up the
 * CameraController on the battle camera's parent, copies the model's pose onto the ChangeModel and
 * ChangeCamera helpers, and turns on an extra effect camera. The scene switch clears that
 * controller and turns the effect camera off.
 */
using System;
using UnityEngine;

namespace BattleClient
{
    public class SwitchCamera : MonoBehaviour
    {
        public float duation;
        public float delay;
        public bool mirror;
        public SwitchTo switchto;
        public float startTime;
        public float endTime;
        GameObject m_objEffectCamera;
        /// <summary>
        /// Unlike RolePlayEffect.GetAnchor, this returns the model itself when no name matches, so
        /// callers never get null.
        /// </summary>
        public static Transform GetAnchor(Transform model, string anchor)
        {
            Transform[] componentsInChildren = model.GetComponentsInChildren<Transform>();
            for (int i = 0; i < componentsInChildren.Length; i++)
            {
                if (componentsInChildren[i].name == anchor)
                {
                    return componentsInChildren[i].transform;
                }
            }
            return model;
        }
        public static void ToSceneCamera(GameObject model, float delay, float duation)
        {
            SwitchCamera camera = model.AddComponent<SwitchCamera>();
            camera.delay = delay;
            camera.duation = duation;
            camera.switchto = SwitchTo.SceneCamera;
        }

        /// <summary>
        /// In god-animal battles it first switches that camera mode on. It then removes the
        /// controller's follow target and mirroring, resets the rig, turns it 180 degrees about up,
        /// and hides the effect camera.
        /// </summary>
        public void ToSceneCamera(float delay, float duation)
        {
            if(Singleton<BattleClient>.me.battleModeType == BattleModeType.GodAnimalBattle)
            {
                BattleClientScene.GetInstance().SwitchGodAnimalCamera(true);
            }
            Transform transform = SingletonMonoBehaviour<BattleCameraManager>.me.GetBattleCameraTrs();
            // The controller lives on the parent of the battle camera transform, so the camera
            // must have a parent.
            Transform targetBattleCamera = transform.parent;
            CameraController ctrl = targetBattleCamera.GetComponent<CameraController>();
            if (ctrl == null)
            {
                ctrl = targetBattleCamera.gameObject.AddComponent<CameraController>();
            }
            ctrl.target = null;
            ctrl.mirror = false;
            targetBattleCamera.ResetLocal();
            // Rotate is relative, so the result depends on the orientation left by the reset just
            // before it.
            targetBattleCamera.Rotate(Vector3.up, 180f);
            EffectCameraHide();
        }
        public static void ToSkillCamera(GameObject model, float delay, float duation, bool mirror)
        {
            SwitchCamera camera = model.AddComponent<SwitchCamera>();
            camera.delay = delay;
            camera.duation = duation;
            camera.switchto = SwitchTo.SkillCamera;
            camera.mirror = mirror;

        }
        public void ToSkillCamera(float delay, float duation)
        {
            if(Singleton<BattleClient>.me.battleModeType == BattleModeType.GodAnimalBattle)
            {
                BattleClientScene.GetInstance().SwitchGodAnimalCamera(false);
            }
            Transform transform = SingletonMonoBehaviour<BattleCameraManager>.me.GetBattleCameraTrs();
            Transform targetBattleCamera = transform.parent;
            // Falls back to the model itself when it has no "Camera01" child.
            Transform targetModelAnchor = GetAnchor(base.transform, "Camera01");
            
            CameraController ctrl = targetBattleCamera.GetComponent<CameraController>();
            if (ctrl == null)
            {
                ctrl = targetBattleCamera.gameObject.AddComponent<CameraController>();
            }
            ctrl.target = targetModelAnchor;
            ctrl.mirror = mirror;
            ctrl.tranModel = base.transform;
            // The controller gets the reciprocal of the model's scale, with x negated when
            // mirrored. For example, scale (2,2,2) with mirroring becomes (-2,2,2), which gives
            // vecScale (-0.5, 0.5, 0.5).
            Vector3 vecModelScale = base.transform.localScale;
            if (mirror)
            {
                vecModelScale.x *= -1;
            }
            ctrl.vecScale = new Vector3(1f / vecModelScale.x, 1f / vecModelScale.y, 1f / vecModelScale.z);

            // ChangeModel is a sibling helper under the model's parent. It copies the model's
            // local position and rotation, but its scale is only ±1 on x, so the model's own scale
            // is left out.
            Transform tranChangeModel = ParameterDef.GetTransformSingleChild(base.transform.parent, "ChangeModel");
            tranChangeModel.localPosition = base.transform.localPosition;
            tranChangeModel.localRotation = base.transform.localRotation;
            Vector3 vecModelsScale = Vector3.one;
            if (mirror)
            {
                vecModelsScale.x = -1;
            }
            tranChangeModel.localScale = vecModelsScale;

            // ChangeCamera, under ChangeModel, copies the local pose of the Camera01 anchor, so it
            // sits where that anchor sits relative to its own parent.
            Transform tranChangeCamera = ParameterDef.GetTransformSingleChild(tranChangeModel, "ChangeCamera");
            tranChangeCamera.localPosition = targetModelAnchor.localPosition;
            tranChangeCamera.localRotation = targetModelAnchor.localRotation;
            tranChangeCamera.localScale = targetModelAnchor.localScale;

            ctrl.tranChangeModel = tranChangeModel;
            ctrl.tranChangeCamera = tranChangeCamera;
            EffectCameraShow();
        }

        /// <summary>
        /// 展示效果相机
        /// </summary>
        void EffectCameraShow()
        {
            // Reuses an existing "CameraEffect" object if one is found from the anchor's parent,
            // or else creates one. Its world pose is set before it is parented, and assigning a
            // parent keeps the world pose, so it ends at (0,20,-10) with a 75-degree pitch
            // whatever the anchor's pose.
            Transform tranCameraAnchorDuel = SingletonMonoBehaviour<BattleCameraManager>.me.GetSceneCameraAnchor();
            m_objEffectCamera = Utils.FindGameObjectInChildren("CameraEffect", tranCameraAnchorDuel.parent);
            if (m_objEffectCamera == null)
            {
                m_objEffectCamera = new GameObject("CameraEffect");
            }
            Transform tranCamera = m_objEffectCamera.transform;
            tranCamera.position = new Vector3(0, 20, -10);
            tranCamera.rotation = Quaternion.Euler(75, 0, 0);
            tranCamera.parent = tranCameraAnchorDuel;

            Camera cameraEffect = Utils.getComponentSingleton<Camera>(m_objEffectCamera);
            cameraEffect.nearClipPlane = 0.1f;
            cameraEffect.farClipPlane = 30f;
            // Clearing only depth keeps the colour drawn by cameras of lower depth, which render
            // first. The culling mask 1 << 20 limits this camera to layer 20.
            cameraEffect.clearFlags = CameraClearFlags.Depth;
            cameraEffect.fieldOfView = 60;
            cameraEffect.depth = -2;
            cameraEffect.cullingMask = 1 << 20;
            cameraEffect.enabled = true;
        }
        /// <summary>
        /// 隐藏效果相机
        /// </summary>
        void EffectCameraHide()
        {
            Transform tranCameraAnchorDuel = SingletonMonoBehaviour<BattleCameraManager>.me.GetSceneCameraAnchor();
            // Looks the object up again instead of trusting the field, since the component that
            // hides the camera may not be the one that showed it.
            m_objEffectCamera = Utils.FindGameObjectInChildren("CameraEffect", tranCameraAnchorDuel.parent);
            if (m_objEffectCamera != null)
            {
                Camera cameraEffect = Utils.getComponentSingleton<Camera>(m_objEffectCamera);
                cameraEffect.enabled = false;
            }

        }
        private void Start()
        {
            this.startTime = Time.time + this.delay;
            this.endTime = this.startTime + this.duation;
        }

        /// <summary>
        /// Any switchto value other than SceneCamera or SkillCamera does nothing.
        /// </summary>
        private void Exec()
        {
            if (this.switchto == SwitchTo.SceneCamera)
            {
                this.ToSceneCamera(this.delay, this.duation);
            }
            else if (this.switchto == SwitchTo.SkillCamera)
            {
                this.ToSkillCamera(this.delay, this.duation);
            }
        }

        private void Update()
        {
            // Fires on the first frame after startTime. Destroy then makes this a single switch.
            if (Time.time > this.startTime)
            {
                Exec();
                UnityEngine.Object.Destroy(this);
            }
        }
    }
}
