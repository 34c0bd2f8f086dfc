/*
 * Keeps a role's buff visuals in step with battle events. Init gathers the role's model
 * transforms. onEvent then spawns pooled effects when buffs attach and returns them to the pool
 * once no remaining buff needs them; it also stacks extra copies for BingheFlag buffs and plays
 * short effects for some property gains. It further shows an effect while a big skill is queued
 * and the model is visible. Live buff effects sit in effectDic under a key built from the s_buff
 * folder, the effect name and the model name, so each effect exists once per model and is found
 * again by rebuilding that key.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using BattleInterface;

namespace BattleClient
{
    using RoleProperty = BattleInterface.RoleProperty;
    public class UpdateRoleState {
        /// <summary>
        /// Pairs a key with its pooled effect object and remembers its anchor name and last
        /// requested visibility.
        /// </summary>
        class EffectItem
        {
            public string path;
            public GameObject go;
            public bool show;
            public string strFxEffectAnchor;

            public virtual void Show(bool value, bool init = true)
            {
                show = value;

                SetActive(go, value);
            }
            /// <summary>
            /// Deactivates the object, hands it back to the pool under the s_buff folder and drops
            /// the reference. go is null afterwards, which is why callers check it before calling.
            /// </summary>
            public virtual void Destroy()
            {
                go.SetActive(false);

                Singleton<ObjectsPoolMgr>.me.ProcessEffectObjectDead(go,"Effects/s_buff/",false);

                go = null;
            }

            /// <summary>
            /// Deactivating before activating means an already active object still goes through a
            /// disable and an enable, so anything started on enable, such as particles, restarts.
            /// </summary>
            protected void SetActive(GameObject gameObject, bool active)
            {
                if (gameObject == null)
                {
                    return;
                }
                if (active)
                {
                    gameObject.SetActive(false);
                    gameObject.SetActive(true);
                }
                else {
                    gameObject.SetActive(active);
                }

            }
        }

        /// <summary>
        /// With showtype 1, each further attach of the same buff adds another copy, laid out in a
        /// row with the main object; a showtype 0 item stays a single object.
        /// </summary>
        class BuffEffectItem : EffectItem
        {
            public string strEffectName=string.Empty;
            List<GameObject> lists = new List<GameObject> ();
            public int showtype;

            /// <summary>
            /// Set to the number of shown objects (main plus copies) each time a copy is added; it
            /// stays 0 until the first copy exists.
            /// </summary>
            private int count=0;

            public override void Show(bool value, bool init = true)
            {
                // init false is the visibility refresh: a stacking item is shown only once at
                // least one copy exists (count 2 or more), so a lone BingheFlag object is hidden
                // by any refresh. With init true, a showtype 0 item ignores the call entirely.
                if (!init)
                {
                    if(count>=2)
                        base.Show(value, true);
                    else
                        base.Show(false, true);

                    return;
                }

                if (showtype == 1)
                {
                    if (value)
                    {
                        // Each copy is a sibling of the main object with the same rotation and
                        // scale, so ResetPosition can place them all in one shared space. The back
                        // offset set here is overwritten by ResetPosition.
                        Transform effect1 = Singleton<ObjectsPoolMgr>.me.CreateEffectObject("Effects/s_buff/", strEffectName, true).transform;
                        effect1.parent = this.go.transform.parent;
                        effect1.localPosition = this.go.transform.localPosition + Vector3.back * 0.2f;
                        effect1.localRotation = this.go.transform.localRotation;
                        effect1.localScale = this.go.transform.localScale;

                        lists.Add(effect1.gameObject);
                        count = lists.Count + 1;
                        base.Show(value, true);

                        ResetPosition();
                    }

                    // Copies follow value even when no new copy was made, so an attach while
                    // effects are hidden also hides the existing copies.
                    for (int i = 0; i < lists.Count; ++i)
                    {
                        SetActive(lists[i], value);
                    }
                }
            }

            public override void Destroy()
            {
                // Returns the main object first, then every copy, and empties the list so the item
                // holds nothing afterwards.
                base.Destroy();

                for (int i = 0; i < lists.Count; ++i)
                {

                    lists[i].SetActive(false);
                    Singleton<ObjectsPoolMgr>.me.ProcessEffectObjectDead(lists[i], "Effects/s_buff/", false);
                }

                lists.Clear();
            }

            void ResetPosition()
            {
                if (showtype == 1)
                {
                    if (show)
                    {
                        // Centers the row along the parent's z axis at 0.2 spacing and zeroes x
                        // and y. With two copies, start is 0.2, the main object goes to z 0.2 and
                        // the copies to 0 and -0.2.
                        float start = lists.Count * 0.2f * 0.5f;
                        float current = -start;
                        go.transform.localPosition = lists.Count == 0 ? Vector3.zero : Vector3.forward * -current;
                        for (int i = 0; i < lists.Count; ++i)
                        {
                            current += 0.2f;            // 每个间隔 0.2
                            lists [i].transform.localPosition = Vector3.forward * -current;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The role these effects belong to; it is not replaced after construction.
        /// </summary>
        ClientRole m_curRole;
        /// <summary>
        /// Filled by Init in the order of the role's data.Model list; each transform's name forms
        /// part of every effect key.
        /// </summary>
        List<Transform> m_models = new List<Transform>();
        /// <summary>
        /// The pooled big-skill effect; it is null whenever it is not out.
        /// </summary>
        public GameObject goBigSkillInqueEffect;
        private const string TINT_COLOR = "_TintColor";
        /// <summary>
        /// Keys are the s_buff folder plus effect name plus model name, so one buff on two models
        /// gives two entries.
        /// </summary>
        Dictionary<string,EffectItem> effectDic = new Dictionary<string, EffectItem> ();

        public UpdateRoleState(ClientRole role)
        {
            m_curRole = role;

            Init();
        }

        /// <summary>
        /// Clears the list first, so it can be rerun after the models change. Each entry of
        /// data.Model must already be present in m_mapRealModels.
        /// </summary>
        public void Init()
        {
            m_models.Clear();

            m_colorChangeRed = new Color(1.0f, 0.0f, 0.0f, 1.0f);
            m_colorDefault = new Color(1.0f, 1.0f, 1.0f, 1.0f);

            for (int i = 0; i < m_curRole.data.Model.Length; ++i)
            {
                m_models.Add(m_curRole.m_mapRealModels[m_curRole.data.Model[i]].transform);
            }
        }
        public Transform GetAnchor(Transform model, string anchor)
        {
            // Searches the model and its active descendants by exact name and takes the first
            // match; when nothing matches, it returns the model itself.
            Transform[] allans = model.GetComponentsInChildren<Transform>();

            for(int i =0;i<allans.Length;++i)
            {
                if (allans [i].name == anchor)
                {
                    // Three anchor names are redirected through
                    // ParameterDef.GetAnchorNewBoneDummy: Dummy01 with BoneNewDummy, and w_top or
                    // f_blow with the name plus _new.
                    if (anchor.Equals("Dummy01")) {
                        return ParameterDef.GetAnchorNewBoneDummy(allans [i].transform, "BoneNewDummy");
                    }
                    if (anchor.Equals("w_top") || anchor.Equals("f_blow"))
                    {
                        return ParameterDef.GetAnchorNewBoneDummy(allans[i].transform, anchor + "_new");
                    }
                    return allans [i].transform;
                }
            }
            return model;
        }

        void OnRolePropertityChanged(BattleEvent_RolePropertyChanged evt)
        {
            if (evt == null)
            {
                return;
            }

            // An Mp change caused by a kill only floats the kill reward, and any other Mp change
            // except ChangeBySelfPro is ignored. Changes to other properties go on to the effect
            // table.
            if (evt.property == RoleProperty.Mp)
            {
                if (evt.waytype == ChangePropertyByWayType.ChangeByKill) {
                    UiFloatEffect.Begin(evt.role, FloatEffectType.KillEnemyReward);
                    return;
                }
                else if (evt.waytype != ChangePropertyByWayType.ChangeBySelfPro) {
                    return;
                }
            }


            // The table has four slots per property value: effect name and anchor for a gain at
            // offsets 0 and 1, and for a loss at offsets 2 and 3. Example: property value 4
            // gaining gives index 16, which is s_huixue_b on Dummy01. Every filled name slot is a
            // multiple of four, so losses spawn nothing, and the 68 slots cover property values 0
            // to 16.
            string[] strBuffConfigs = new string[68];
            strBuffConfigs[4] = "sanli_sp01_buff";
            strBuffConfigs[5] = "Dummy01";
            strBuffConfigs[16] = "s_huixue_b";
            strBuffConfigs[17] = "Dummy01";
            strBuffConfigs[52] = "NengLiangHuiFu_Buff";
            strBuffConfigs[53] = "Dummy01";
            int index = (int)evt.property * 4 + (evt.gainlose == GainLose.Gain ? 0 : 2);

            if (strBuffConfigs[index] != null)
            {
                if (evt.property == RoleProperty.Mp)
                {
                    // Energy gains also float the amount, truncated to an int.
                    UiFloatEffect.Begin(this.m_curRole, FloatEffectType.AddEnergy, (int)evt.deita);
                }
                for (int i = 0; i < m_models.Count; ++i)
                {
                    Transform anchor = GetAnchor(m_models[i],strBuffConfigs[index+1]);

                    // Spawns one short-lived effect per model, placed on the anchor and parented
                    // to it, with a DestroyByTimeCtrl set up on the s_buff folder and a duation of
                    // 1.0.
                    GameObject effect1 = Singleton<ObjectsPoolMgr>.me.CreateEffectObject("Effects/s_buff/", strBuffConfigs[index], true);
                    effect1.transform.position = anchor.position;
                    effect1.transform.rotation = anchor.rotation;
                    effect1.transform.parent = anchor;
                    DestroyByTimeCtrl gc = Utils.getComponentSingleton<DestroyByTimeCtrl>(effect1);
                    gc.Init(true,"Effects/s_buff/",0.0f);
                    gc.duation = 1.0f;
                }
            }
        }

        public void onEvent(BattleEvent evt)
        {
            if (evt.eventType == BattleEventType.RoleBuffAttached) {
                BattleEvent_RoleBuffAttached evt_buffAdd = evt as BattleEvent_RoleBuffAttached;

                for (int i = 0; i < m_models.Count; ++i) {
                    // An empty effect name breaks out on the first model, so such buffs get no
                    // visual.
                    string strEffectName = evt_buffAdd.buff.data.FxEffectName;
                    if (string.IsNullOrEmpty (strEffectName)) {
                        break;
                    }

                    string path = "Effects/s_buff/" + strEffectName + m_models [i].name;
                    // The first attach on a model creates the item. A repeat attach only calls
                    // Show, which adds a copy to a BingheFlag item when effects may show and
                    // changes nothing for a plain item.
                    if (!effectDic.ContainsKey(path))
                    {
                        GameObject effect=Singleton<ObjectsPoolMgr>.me.CreateEffectObject("Effects/s_buff/", strEffectName, true);
						// If the pool returns no object, nothing is recorded, so the next attach
						// tries again.
						if (effect != null) {
							BuffEffectItem item = new BuffEffectItem ();
							item.path = path;
							item.strFxEffectAnchor = evt_buffAdd.buff.data.FxEffectAnchor;
							item.strEffectName = strEffectName;
							item.showtype = 0;
                            if (evt_buffAdd.buff.data.Type == BuffStatusType.BingheFlag)
								item.showtype = 1;

							Transform anchor = GetAnchor (m_models [i], evt_buffAdd.buff.data.FxEffectAnchor);
							if (anchor == null) {
								Debuger.LogError ("Can not find buff anchor " + evt_buffAdd.buff.data.FxEffectAnchor);
								anchor = m_models [i];
							}
							item.go = effect;
							item.go.transform.parent = anchor;
							item.go.transform.ResetLocal();

                            // f_blow effects are turned 90 degrees about z and get a
                            // MoveByAnchorPosition that follows the model's f_blow child; a
                            // missing child is only logged.
                            if (string.Compare(item.strFxEffectAnchor, "f_blow") == 0)
                            {
                                Transform blowAnchor = m_models[i].FindChildWithName(item.strFxEffectAnchor);
                                if (null!=blowAnchor)
                                {
                                    item.go.transform.localEulerAngles = new Vector3(0,0,90);
                                    MoveByAnchorPosition m_MoveScript = Utils.getComponentSingleton<MoveByAnchorPosition>(item.go);
                                    m_MoveScript.FollowObj = blowAnchor;
                                }else
                                {
                                    Debuger.LogError("cant find the f_blow anchor,please check!");
                                }
                            }

							effectDic [path] = item;

							// The first object starts active only when CanShowRolesBuffEffect
							// allows it.
							effectDic [path].go.SetActive (CanShowRolesBuffEffect ());
						}
                    } else
                    {
                        bool visible = CanShowRolesBuffEffect();

                        effectDic[path].Show(visible);
                    }
                }



            } else if (evt.eventType == BattleEventType.RoleBuffRemoved) {
                BattleEvent_RoleBuffRemoved evt_buffRemove = evt as BattleEvent_RoleBuffRemoved;
                {

                    string strEffectName = evt_buffRemove.buff.data.FxEffectName;
                    if (!string.IsNullOrEmpty (strEffectName)) {
                        for (int i = 0; i < m_models.Count; ++i) {
                            // Several buffs can share one effect name, so the effect stays while
                            // any buff still in the role's list builds the same key.
                            string path = "Effects/s_buff/" + strEffectName + m_models [i].name;

                            //buff 的移除，需检查改角色是否还含有这个buff
                            if (!IfRoleContainEffectBuff (m_curRole, path)) {
                                if (effectDic.ContainsKey (path)) {

                                    // An entry whose go is null is logged and left in the
                                    // dictionary.
                                    if (effectDic [path].go != null) {
                                        effectDic [path].Destroy ();
                                        effectDic.Remove (path);
                                    } else {
                                        Debug.LogError ("effectDic[buffType].go == null");
                                    }
                                }
                            }
                        }
                    }
                }

                switch(evt_buffRemove.buff.type)
                {
                    // For BianYang, any effects still present whose key matches this buff's effect
                    // name are re-anchored on their model and reset to the local origin.
                    case BattleInterface.BuffStatusType.BianYang:
                        {
                            string strEffectName = evt_buffRemove.buff.data.FxEffectName;

                            foreach (string k in effectDic.Keys)
                            {
                                if (this.effectDic[k].go != null)
                                {
                                    for (int i = 0; i < m_models.Count; ++i)
                                    {
                                        string path = "Effects/s_buff/" + strEffectName + m_models[i].name;

                                        if (k.Equals(path))
                                        {
                                            Transform anchor = GetAnchor(m_models[i], this.effectDic[k].strFxEffectAnchor);
                                            if (anchor == null)
                                            {
                                                anchor = m_models[i];
                                            }
                                            this.effectDic[k].go.transform.parent = anchor;
                                            this.effectDic[k].go.transform.ResetLocal();
                                        }
                                        
                                    }
                                }
                            }

                        }
                        break;
                }

            } else if (evt.eventType == BattleEventType.RolePropertyChanged)
            {

                OnRolePropertityChanged(evt as BattleEvent_RolePropertyChanged);
            }else if (evt.eventType == BattleEventType.RoleEnable || evt.eventType == BattleEventType.RoleDisable)
            {
                //do not update other effect,only the effect with buff
                foreach (string k in effectDic.Keys) {
                    // Enable and disable both activate every entry still backed by a buff. They
                    // set it active directly, without consulting CanShowRolesBuffEffect.
                    if (IfRoleContainEffectBuff (m_curRole, k)) {
                        GameObject obj = effectDic [k].go;
                        obj.SetActive (true);
                    }
                }
            } else if (evt.eventType == BattleEventType.RoleMaskChanged)
            {
                BattleEvent_RoleMaskChanged evt_roleMaskChanged = evt as BattleEvent_RoleMaskChanged;

                // ModelVisible changes rerun the big-skill check because that effect needs both
                // masks.
                if (evt_roleMaskChanged.mask == RoleMask.ShowBuffEffect) {
                    UpdateBuffEffectsVisable ();
                } else if (evt_roleMaskChanged.mask == RoleMask.BigSkillInQueue)
                    UpdateBigSkillInQueue();
                else if (evt_roleMaskChanged.mask == RoleMask.ModelVisible)
                    UpdateBigSkillInQueue();
            }
        }

        public void UpdateBigSkillInQueue()
        {
            // Example: BigSkillInQueue set but ModelVisible cleared sends the effect back to the
            // pool.
            bool visible = m_curRole.TestMask(RoleMask.BigSkillInQueue) && m_curRole.TestMask(RoleMask.ModelVisible);

            if (visible)
            {
                if (goBigSkillInqueEffect == null)
                {
                    // Created inactive and activated only after it is parented and reset, so it
                    // first appears directly on the model.
                    goBigSkillInqueEffect = Singleton<ObjectsPoolMgr>.me.CreateEffectObject("UIPrefab/Effect/UI_Effect/", "DaZhao_DengDai_New", true);
                    goBigSkillInqueEffect.SetActive(false);
                }

                if (goBigSkillInqueEffect != null && m_curRole != null)
                {
                    GameObject modelRole = m_curRole.model;
                    if (m_curRole.model != null)
                    {
                        goBigSkillInqueEffect.transform.parent = modelRole.transform;
                        goBigSkillInqueEffect.transform.ResetLocal();
                    }
                    goBigSkillInqueEffect.SetActive(true);
                }
            }
            else
            {
                // The effect is returned to the pool and forgotten, so the next queued big skill
                // takes a fresh object.
                if (goBigSkillInqueEffect != null)
                {

                    //销毁
                    Singleton<ObjectsPoolMgr>.me.ProcessEffectObjectDead(goBigSkillInqueEffect,"UIPrefab/Effect/UI_Effect/",false,false);
                    goBigSkillInqueEffect = null;
                }
            }
        }

        public void UpdateBuffEffectsVisable()
        {
            bool visible = CanShowRolesBuffEffect();

            foreach (EffectItem item in effectDic.Values)
            {
                // With init false, plain items toggle and restart, while stacking items follow the
                // copy rule in BuffEffectItem.Show.
                item.Show(visible, false);
            }
        }

        public bool CanShowRolesBuffEffect()
        {
            return m_curRole.isInBattle && m_curRole.TestMask(RoleMask.ShowBuffEffect);
        }

        /// <summary>
        /// Rebuilds the key for every buff in the given role's list against this object's models
        /// and reports any match; null buffs are skipped.
        /// </summary>
        public bool IfRoleContainEffectBuff(ClientRole role,string path)
        {
            for (int i = 0; i < role.buffs.Count; ++i)
            {
                ClientBuff clientbuffObj = role.buffs[i];

                if (clientbuffObj != null)
                {
                    for (int j = 0; j < m_models.Count; ++j)
                    {
                        string buffConfigPath = "Effects/s_buff/" + clientbuffObj.data.FxEffectName + m_models[j].name;
                        if (buffConfigPath == path)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        //kill buff effect
        public void ClearBuffEffect()
        {
            // Items whose go is already null are skipped, but every entry is removed from the
            // dictionary afterwards.
            foreach(EffectItem item in effectDic.Values)
            {
                GameObject obj = item.go;
                if (obj != null)
                {
                    item.Destroy();
                }
            }
            effectDic.Clear();
        }

        /// <summary>
        /// Shows or hides a child named RedPoint under this buff's effect on each model that has an
        /// entry; buffs without an effect name do nothing.
        /// </summary>
        public void RefreshBuffEffect(ClientBuff buff,bool bIsChange)
        {
            Debuger.Log("RefreshBuffEffect:roleIndex(" + m_curRole.roleIndex + 
                "),bIsChange(" + bIsChange + ")");

            string strFxEffectName=buff.data.FxEffectName;
            if (!string.IsNullOrEmpty(strFxEffectName))
            {
                for (int i = 0; i < m_models.Count; ++i)
                {
                    string path = "Effects/s_buff/" + strFxEffectName + m_models[i].name;
                    if (effectDic.ContainsKey(path))
                    {
                        var item = effectDic[path];

                        RefreshObjectRedPoint(item.go, bIsChange);
                    }
                }
            }
        }


        private Color m_colorChangeRed;
        private Color m_colorDefault;

        private void RefreshObjectMat(GameObject objSel, bool bIsChange)
        {
            if (objSel != null)
            {
                Color color = m_colorDefault;
                if (bIsChange)
                {
                    color = m_colorChangeRed;
                }

                List<Component> rendererList = new List<Component>(objSel.transform.GetComponentsInChildren(typeof(Renderer)));
                List<Renderer> RendererList = rendererList.ConvertAll<Renderer>(c => (Renderer)c);

                for (int i = 0; i < RendererList.Count; i++)
                {

                    Renderer renderer = RendererList[i];
                    if (renderer != null)
                    {

                        Material mat =renderer.material;
                        if (mat.HasProperty(TINT_COLOR))
                        {

                            mat.SetColor(TINT_COLOR, color);

                        }
                    }
                }
            }
        }


        private void RefreshObjectRedPoint(GameObject objSel, bool bIsChange)
        {
            if (objSel != null)
            {
                GameObject _objRedPoint = Utils.FindGameObjectInChildren("RedPoint", objSel.transform);
                if (_objRedPoint != null)
                {
                    _objRedPoint.SetActive(bIsChange);
                }
            }
        }

    }
}
