/*
 * Spawns pooled effect objects for a skill inside a timed window and returns them to the pool when
 * the window ends. Start turns delay and duation into absolute startTime and endTime. Update calls
 * PlaceEffect once, on the first frame inside that window. PlaceEffect positions each effect
 * according to placement, using the targets in skillProcessData, an anchor found by name under a
 * model, the scene, or the battle camera. Each effect is recorded in goEffs, and Reverse then
 * adjusts an optional child named reverse on the newest effect. After endTime, every object in
 * goEffs goes back through ObjectsPoolMgr and the component removes itself.
 */
namespace BattleClient
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class RolePlayEffect : MonoBehaviour
    {
        /// <summary>
        /// Child transform name that GetAnchor looks for. For the Target* placements it is searched
        /// under each target model; for Anchor and AnchorNoFollow it is searched under this object.
        /// </summary>
        public string anchor;
        public float delay;
        /// <summary>
        /// Seconds the effect lives after the delay; Start sets endTime to startTime plus this.
        /// </summary>
        public float duation;
        /// <summary>
        /// Pool path and object name in one string, split at the last '/'. For example,
        /// "fx/skill/hit" gives the path "fx/skill/" and the name "hit"; with no '/' the path is
        /// empty and the whole string is the name.
        /// </summary>
        public string effect;
        public EffectPlacementType placement;
        /// <summary>
        /// Source of the attacker and the skillTargets array that the target-based placements read.
        /// </summary>
        public SkillProcessData skillProcessData;
        public float startTime;
        public float endTime;
        /// <summary>
        /// Set to true by Start and cleared after the first PlaceEffect, so effects are placed at
        /// most once per window.
        /// </summary>
        public bool first;
        /// <summary>
        /// Holds the last effect created by PlaceEffect. Reverse reads only this field, so with
        /// several targets only the final effect's reverse child is processed.
        /// </summary>
        private GameObject currentEffect;
        
        /// <summary>
        /// Rebuilds goEffs from scratch, so effects from an earlier call are no longer tracked.
        /// Each branch asks ObjectsPoolMgr for an object and records every non-null result, and the
        /// count check at the end decides between logging an error and calling Reverse.
        /// </summary>
        private void PlaceEffect()
        {
            this.goEffs.Clear();
            string effectPath = this.GetEffectPath();
            string effectName = this.GetEffectName();
            // Both centre modes place one effect at the mean world position of all target models.
            if ((this.placement == EffectPlacementType.TargetsCenter) || (this.placement == EffectPlacementType.TargetsCenterAndMirror))
            {
                // With an empty target array nothing is created, goEffs stays empty, and the "not
                // exist" error below is logged.
                if (this.skillProcessData.skillTargets.Length > 0)
                {
                    Vector3 zero = Vector3.zero;
                    ClientRole[] skillTargets = this.skillProcessData.skillTargets;
                    for (int i = 0; i < skillTargets.Length; i++)
                    {
                        ClientRole role = skillTargets[i];
                        zero += role.model.transform.position;
                    }
                    // Averages the summed positions. For example, targets at (0,0,0) and (4,0,2)
                    // sum to (4,0,2), and dividing by 2 gives (2,0,1).
                    zero /= (float) this.skillProcessData.skillTargets.Length;
                    GameObject effect = ObjectsPoolMgr.me.CreateEffectObject(effectPath, effectName, true);
                    currentEffect = effect;
                    if (effect != null)
                    {
                        this.goEffs.Add(effect);
                        effect.transform.ResetLocal();
                        effect.transform.position = zero;
                        // Applies only when the attacker's roleIndex is 9 or more and the first
                        // target's roleIndex is below 9. In every other case the effect keeps the
                        // orientation it was created with.
                        if ((this.skillProcessData.attacker.roleIndex >= 9) && (this.skillProcessData.skillTargets[0].roleIndex < 9))
                        {
                            // The mirror variant negates the x scale, which reflects the effect.
                            // The plain centre mode turns it 180 degrees about its up axis
                            // instead.
                            if (this.placement == EffectPlacementType.TargetsCenterAndMirror)
                            {
                                effect.transform.localScale = new Vector3(-1f, 1f, 1f);
                            }
                            else
                            {
                                effect.transform.Rotate(Vector3.up, 180f);
                            }
                        }
                    }
                }
            }
            else if (this.placement == EffectPlacementType.TargetAnchor)
            {
                // Creates one effect per target and parents it under that target's anchor, so each
                // effect follows its target as it moves.
                if (this.skillProcessData.skillTargets != null)
                {
                    for (int j = 0; j < this.skillProcessData.skillTargets.Length; j++)
                    {
                        ClientRole target = this.skillProcessData.skillTargets[j];
                        // GetAnchor returns null when no transform has the name, and assigning a
                        // null parent leaves the effect at the scene root.
                        Transform anchor = this.GetAnchor(target.model.transform, this.anchor);
                        GameObject effect2 = ObjectsPoolMgr.me.CreateEffectObject(effectPath, effectName, false);
                        currentEffect = effect2;
                        if (effect2 != null)
                        {
                            this.goEffs.Add(effect2);
                            effect2.transform.parent = anchor;
                            effect2.transform.ResetLocal();
                        }
                    }
                }
            }
            else if (this.placement == EffectPlacementType.Anchor)
            {
                // Falls back to this object's own transform, with a warning, when the named anchor
                // is absent.
                Transform target = this.GetAnchor(base.transform, this.anchor);
                if (target == null)
                {
                    Debug.LogWarning("Anchor " + this.anchor + " has not been found in model " + base.name + ". the default anchor has been applied.");
                    target = base.transform;
                }
                GameObject effect3 = ObjectsPoolMgr.me.CreateEffectObject(effectPath, effectName, true);
                currentEffect = effect3;
                if (effect3 != null)
                {
                    this.goEffs.Add(effect3);
                    effect3.transform.parent = target;
                    effect3.transform.ResetLocal();
                    effect3.SetActive(true);
                    // GetComponent checks only the root object, so a ParticleSystem that sits only
                    // on a child is not restarted here.
                    ParticleSystem particle = effect3.GetComponent<ParticleSystem>();
                    if(particle != null) {
                        particle.Play();
                    }
                }
            }
            else if (this.placement == EffectPlacementType.TargetAnchorNoFollow)
            {
                // Copies the anchor's world position and rotation once without parenting, so the
                // effect stays where the target was at spawn time. With a null anchor the effect
                // keeps whatever transform the pool gave it.
                if (this.skillProcessData.skillTargets != null)
                {
                    for (int k = 0; k < this.skillProcessData.skillTargets.Length; k++)
                    {
                        ClientRole role = this.skillProcessData.skillTargets[k];
                        Transform anchor = this.GetAnchor(role.model.transform, this.anchor);
                        GameObject effect4 = ObjectsPoolMgr.me.CreateEffectObject(effectPath, effectName, true);
                        currentEffect = effect4;
                        if (effect4 != null)
                        {
                            this.goEffs.Add(effect4);
                            if (anchor != null)
                            {
                                effect4.transform.position = anchor.position;
                                effect4.transform.rotation = anchor.rotation;
                            }
                        }
                    }
                }
            }
            else if (this.placement == EffectPlacementType.AnchorNoFollow)
            {
                // Same one-time copy as above, but taken from this object's own anchor, falling
                // back to its own transform.
                Transform target = this.GetAnchor(base.transform, this.anchor);
                if (target == null)
                {
                    Debug.LogWarning("Anchor " + this.anchor + " has been found in model " + base.name + ". the default anchor has been applied.");
                    target = base.transform;
                }
                GameObject effect5 = ObjectsPoolMgr.me.CreateEffectObject(effectPath, effectName, true);
                currentEffect = effect5;
                if (effect5 != null)
                {
                    this.goEffs.Add(effect5);
                    effect5.transform.position = target.position;
                    effect5.transform.rotation = target.rotation;
                    effect5.SetActive(true);
                    ParticleSystem particle = effect5.GetComponent<ParticleSystem>();
                    if(particle != null) {
                        particle.Play();
                    }
                }
            }
            else if (this.placement == EffectPlacementType.SceneCenter)
            {
                GameObject effect6 = ObjectsPoolMgr.me.CreateEffectObject(effectPath, effectName, true);
                currentEffect = effect6;
                if (effect6 != null)
                {
                    this.goEffs.Add(effect6);
                    effect6.transform.ResetLocal();
                }
            }
            else if (this.placement == EffectPlacementType.CameraCenter)
            {
                // Parented to the battle camera, so the effect moves with the view.
                GameObject effect7 = ObjectsPoolMgr.me.CreateEffectObject(effectPath, effectName, false);
                currentEffect = effect7;
                if (effect7 != null)
                {
                    this.goEffs.Add(effect7);
                    Camera battleCamera = BattleClientScene.GetInstance().GetBattleCamera();
                    effect7.transform.parent = battleCamera.transform;
                    effect7.transform.ResetLocal();
                }
            }
            else
            {
                Debug.LogError("No support for EffectPlacementType:" + this.placement.ToString());
            }
            // The list is empty when creation failed, when there were no targets, or when the
            // placement is unsupported.
            if (this.goEffs.Count == 0)
            {
                Debug.LogError("effect " + this.effect + " not exist");
            }
            else
            {
                Reverse();
            }
            
        }

        /// <summary>
        /// Mirrors the children of the effect's reverse child about the y axis, unless this
        /// object's parent has a name starting with "Player". Each child turns by minus twice its
        /// local y angle. For example, y = 30 turns by -60 and ends at -30. ReverseInit first
        /// restores the angles saved the first time, so repeated calls on a reused pooled effect do
        /// not pile up rotation. Precondition: this object has a parent.
        /// </summary>
        private void Reverse()
        {
            if (currentEffect != null)
            {
                // A plain name passed to FindChild matches only direct children of the effect's
                // root.
                reverse = currentEffect.transform.FindChild("reverse");
                if (reverse != null)
                {
                    ReverseInit(reverse);
                    if (!base.transform.parent.name.StartsWith("Player"))
                    {
                        float y = 0;
                        Vector3 vector = new Vector3(0, 0, 0);
                        for (int i = 0; i < reverse.childCount; i++)
                        {
                            y = reverse.transform.GetChild(i).localEulerAngles.y;
                            // A child at about 0 degrees (within 0.01) would not change under the
                            // -2y rule, so it is treated as 90 and turned by -180.
                            if (Mathf.Abs(y) <= 0.01f)
                            {
                                y = 90f;
                            }
                            vector.Set(0, -2 * y, 0);
                            reverse.transform.GetChild(i).Rotate(vector);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// The first time a child is seen, a DataValueCtrl is added that stores its current local
        /// euler angles. On later calls the child is reset to those stored angles, so the stored
        /// value is always the pose from the first visit.
        /// </summary>
        private void ReverseInit(Transform tranReverse)
        {
            if (tranReverse != null)
            {
                for (int i = 0; i < tranReverse.childCount; i++)
                {
                    Transform transform = tranReverse.transform.GetChild(i);
                    DataValueCtrl comp = transform.gameObject.GetComponent<DataValueCtrl>();
                    if (comp == null)
                    {
                        comp = transform.gameObject.AddComponent<DataValueCtrl>();
                        comp.m_localEulerAngles = transform.localEulerAngles;
                    }
                    else
                    {
                        transform.localEulerAngles = comp.m_localEulerAngles;
                    }
                }
            }
        }
        /// <summary>
        /// Returns the first transform, in GetComponentsInChildren order, whose name equals anchor,
        /// or null when none does. For "Dummy01" it returns what ParameterDef.GetAnchorNewBoneDummy
        /// gives for that bone and "BoneNewDummy". For "w_top" and "f_blow" it calls ResetRotation
        /// on the model's own bone before returning it.
        /// </summary>
        public Transform GetAnchor(Transform model, string anchor)
        {
            // By default this includes the model itself and only active children, so inactive
            // anchors are never found.
            Transform[] componentsInChildren = model.GetComponentsInChildren<Transform>();
            for (int i = 0; i < componentsInChildren.Length; i++)
            {
                if (componentsInChildren[i].name == anchor)
                {
                    if (anchor.Equals("Dummy01"))
                    {
                        return ParameterDef.GetAnchorNewBoneDummy(componentsInChildren[i].transform, "BoneNewDummy");
                    }
                    if (anchor.Equals("w_top") || anchor.Equals("f_blow"))
                    {
                        componentsInChildren[i].transform.ResetRotation();
                    }
                    return componentsInChildren[i].transform;
                }
            }

            return null;
        }

        /// <summary>
        /// Example: with delay 0.5 and duation 2, starting at time 10, effects are placed on the
        /// first frame after 10.5 and released on the first frame after 12.5.
        /// </summary>
        private void Start()
        {
            this.startTime = Time.time + this.delay;
            this.endTime = this.startTime + this.duation;
            this.first = true;
        }

        private void Update()
        {
            // Both bounds are strict. If no frame lands inside the window, PlaceEffect never runs
            // and the cleanup below finds goEffs empty.
            if ((((Time.time > this.startTime) && (Time.time < this.endTime)) && first))
            {
                this.PlaceEffect();
                first = false;
            }
            // Destroy removes the component at the end of the frame, so this release runs only
            // once.
            if (Time.time > this.endTime)
            {
                foreach (GameObject obj2 in this.goEffs)
                {
                    // The path is worked out again from effect, so it matches the path used when
                    // the objects were created.
                    ObjectsPoolMgr.me.ProcessEffectObjectDead(obj2, this.GetEffectPath(), false, false);
                    if (obj2 != null)
                    {
                        // The null check skips entries that have already been destroyed; the
                        // others are moved under the pool's container object.
                        obj2.transform.parent = ObjectsPoolMgr.me.GetPoolContainObject().transform;
                    }
                }
                UnityEngine.Object.Destroy(this);
                Reverse();
            }
        }
        /// <summary>
        /// Keeps the trailing '/', so the path and the name from GetEffectName rejoin into the
        /// original string.
        /// </summary>
        private string GetEffectPath()
        {
            string str = string.Empty;
            if (this.effect.Contains("/"))
            {
                int index = this.effect.LastIndexOf("/");
                str = this.effect.Substring(0, index + 1);
            }
            return str;
        }
        private string GetEffectName()
        {
            string str = string.Empty;
            if (this.effect.Contains("/"))
            {
                int startIndex = this.effect.LastIndexOf("/");
                str = this.effect.Substring(startIndex + 1);
                return str;
            }
            return this.effect;
        
        }

        /// <summary>
        /// Every effect created by the latest PlaceEffect; Update releases all of them after
        /// endTime.
        /// </summary>
        private List<GameObject> goEffs = new List<GameObject>();
        private Transform reverse;
        public bool isReversed;
    }
}
