/*
 * After delay plus duation seconds, turns one group of scene content on or off through
 * BattleClientScene, then removes itself. Begin attaches the component with the group and the
 * flag, Start fixes endTime, and Exec maps the VisibleObjects value to the matching
 * ChangeModelsVisible, ChangeModelsVisible1, ChangeEffectsVisible or ChangeFogVisible call.
 */
namespace BattleClient
{
    using System;
    using UnityEngine;

    public class SwitchSceneVisible : MonoBehaviour
    {
        public float delay;
        public float duation;
        public VisibleObjects objects;
        public bool showhide;
        public float startTime;
        public float endTime;

        /// <summary>
        /// Attaches to the given object, so the timer lives as long as that object or until it
        /// fires.
        /// </summary>
        public static void Begin(GameObject model, float delay, float duation, VisibleObjects objects, bool showhide)
        {
            SwitchSceneVisible visible = model.AddComponent<SwitchSceneVisible>();
            visible.delay = delay;
            visible.duation = duation;
            visible.objects = objects;
            visible.showhide = showhide;
        }

        private void SwitchVisible_SceneModel()
        {
            BattleClientScene.GetInstance().ChangeModelsVisible(showhide);
        }
        private void SwitchVisible_SceneModel1()
        {
            BattleClientScene.GetInstance().ChangeModelsVisible1(showhide);
        }
        private void SwitchVisible_SceneEffects()
        {
            BattleClientScene.GetInstance().ChangeEffectsVisible(showhide);
        }
        /// <summary>
        /// 场景内雾效开关
        /// </summary>
        private void SwitchVisible_SceneFog()
        {
            BattleClientScene.GetInstance().ChangeFogVisible(showhide);
        }
        private void Start()
        {
            this.startTime = Time.time + this.delay;
            this.endTime = this.startTime + this.duation;
        }

        /// <summary>
        /// A VisibleObjects value with no case here does nothing, and the component is still
        /// removed.
        /// </summary>
        private void Exec()
        {
            switch (this.objects)
            {
                case VisibleObjects.SceneModel:
                    SwitchVisible_SceneModel();
                    break;
                case VisibleObjects.SceneModel1:
                    SwitchVisible_SceneModel1();
                    break;
                case VisibleObjects.SceneEffects:
                    SwitchVisible_SceneEffects();
                    break;
                case VisibleObjects.SceneFog:
                    SwitchVisible_SceneFog();
                    break;
            }
        }

        private void Update()
        {
            if (Time.time > this.endTime)
            {
                Exec();
                UnityEngine.Object.Destroy(this);
            }
        }
    }
}
