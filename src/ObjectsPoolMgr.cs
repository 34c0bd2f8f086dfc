/*
 * 
 * 用来表示一个简单的Pool池，
 * 存储、管理Particle System、Effect Object资源
 * */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// Keeps recycled GameObjects for reuse in several separate pools: particle trails, effects keyed
/// by resource path plus name, NGUI items, bag and head items, name-keyed UI prefabs, and scene
/// models. Each pool pairs a get-or-create call with a recycle call. The get-or-create call takes a
/// matching pooled object, or else loads and instantiates a new one. The recycle call deactivates
/// or hides the object and stores it for the next request. Effect and scene objects go under
/// containers that are found or created by name on first use, while UI prefabs go under a parent
/// made beneath "UI Root". Init resets the tracking collections, and RemoveAll destroys the pooled
/// effect, trail and scene objects.
/// </summary>
public class ObjectsPoolMgr : Singleton<ObjectsPoolMgr>  {
    /// <summary>
    /// Cached parent for recycled UI prefabs, created on the first GetUIPoolParent call and reused
    /// while that object still exists.
    /// </summary>
    private GameObject uiParetRoot;

    #region Public Methods
    #region Init

	//! 初始化ObjectsPoolMgr
    public void Init()
    {
        // remove all old datas
        // Particles Trail
        m_listParticlesTrailDeads.Clear();
        // These collections are only emptied, not destroyed, so any objects they held stay in the
        // scene untracked.
        m_listParticlesTrailLivings.Clear();

        // generate pool parent
        GetPoolContainParent();

        // Effect Object
        m_mapEffectObjectPool.Clear();
 
        // SceneModel
        m_listSceneModelPool.Clear();
        // GetPoolContainParent and GetPoolContainObject both look up POOL_NAME, so this normally
        // resolves to the container found or created just above.
        m_objPool = GetPoolContainObject();
    }

    /// <summary>
    /// just remove the output pool objects
    /// </summary>
    public void RemoveAll()
    {    
        // Particles Trail
        RemoveAllDeadObjects(m_listParticlesTrailLivings);
        // Living trail objects are destroyed as well as dead ones, so a caller still holding one
        // is left with a destroyed object.
        RemoveAllDeadObjects(m_listParticlesTrailDeads);

        // Effect Object
        foreach (List<GameObject> listPool in m_mapEffectObjectPool.Values)
        {
            RemoveAllDeadObjects(listPool);
        }
        // Dropping every key after destruction is harmless because CreateEffectObject and
        // ProcessEffectObjectDead recreate missing entries on demand.
        m_mapEffectObjectPool.Clear();

        // Scene Model
        RemoveAllDeadObjects(m_listSceneModelPool);
      
        // Clear Mgr Object children
        ParameterDef.RemoveChildrenNodes(m_objPool);
    }
    #endregion
    #region pool object
    private GameObject m_objPool;
    private GameObject m_seawayObjPool;
    private const string POOL_NAME = "PoolObjects";
    private const string Seaway_POOL_NAME = "SeawayPoolObjects";
    /// <summary>
    /// Lazy lookup: returns the cached object, else one found by name, else a new one at the origin
    /// with no rotation. Unity's null check treats a destroyed object as null, so a destroyed
    /// container is looked up or created again.
    /// </summary>
    public GameObject GetPoolContainObject()
    {
        if (m_objPool == null)
        {
            m_objPool = GameObject.Find(POOL_NAME);

            if (m_objPool == null)
            {
                m_objPool = new GameObject(POOL_NAME);
                m_objPool.transform.position = Vector3.zero;
                m_objPool.transform.rotation = Quaternion.identity;
            }
        }

        return m_objPool;
    }

    /// <summary>
    /// Same find-or-create steps as GetPoolContainObject, under a separate name for seaway objects.
    /// </summary>
    public GameObject GetSeawayPoolContainObject()
    {
        if (m_seawayObjPool == null)
        {
            m_seawayObjPool = GameObject.Find(Seaway_POOL_NAME);

            if (m_seawayObjPool == null)
            {
                m_seawayObjPool = new GameObject(Seaway_POOL_NAME);
                m_seawayObjPool.transform.position = Vector3.zero;
                m_seawayObjPool.transform.rotation = Quaternion.identity;
            }
        }
        return m_seawayObjPool;
    }

    #endregion
    #region Particles Trail Function
    // two particles trail dead chain 
    // store the following objects for particles trail object
    private List<GameObject> m_listParticlesTrailDeads = new List<GameObject>();
    /// <summary>
    /// Trail objects move between these lists: CreateParticlesTrailObject moves one from dead to
    /// living, and ProcessParticlesTrailDead moves it back.
    /// </summary>
    private List<GameObject> m_listParticlesTrailLivings = new List<GameObject>();
    /// <summary>
    /// Destroys every entry and then empties the list; Unity carries out Destroy at the end of the
    /// current frame.
    /// </summary>
    private void RemoveAllDeadObjects(List<GameObject> listDeadObjects)
    {
        for (int i = 0; i < listDeadObjects.Count; ++i)
        {
            UnityEngine.Object.Destroy(listDeadObjects[i]);
        }
        listDeadObjects.Clear();
    }

	//! 创建一个粒子效果（比如拖尾效果）
	/*!
	 * @param strName 粒子效果的名字
	 * @param vecInitPos 初始化位置
	 */
    public GameObject CreateParticlesTrailObject(string strName, Vector3 vecInitPos)
    {
        // The cap on living trail objects is 20, or 10 (20 / 2) under Low render efficiency. It
        // limits only new instances; reuse from the dead list is not capped.
        int iMaxParticleLimitCount = 20;
        if (ParameterDef.s_eRenderEfficient == ERenderEfficient.Low)
        {
            iMaxParticleLimitCount = iMaxParticleLimitCount / 2;
        }

        if(string.IsNullOrEmpty(strName))
        {
            return null;
        }

        GameObject objParticles = null;
        // find tgt resource in dead chain
        for (int i = 0; i < m_listParticlesTrailDeads.Count; ++i)
        {
            // The first dead object with a matching name is taken. New instances are renamed to
            // strName, so this lookup finds them later.
            if (m_listParticlesTrailDeads[i].name == strName)
            {
                objParticles = m_listParticlesTrailDeads[i];

                // remove target object from chain
                m_listParticlesTrailDeads.Remove(objParticles);
                break;
            }
        }

        if (objParticles == null)
        {
            // Example: under Low efficiency with 10 living objects, 10 < 10 is false, so null is
            // returned without loading anything.
            if (m_listParticlesTrailLivings.Count < iMaxParticleLimitCount)
            {
                GameObject objPrefab = Resources.Load<GameObject>("UIPrefab/Effect/UI_Effect/" + strName);

                // create a new Particles System
                objParticles = GameObject.Instantiate(objPrefab, vecInitPos, Quaternion.identity);
                // Renaming removes the "(Clone)" suffix added by Instantiate, so the name
                // comparison in the dead list matches.
                objParticles.name = strName;
            }
            else
            {
                return null;
            }
        }
        else
        {
            objParticles.transform.position = vecInitPos;
            objParticles.transform.rotation = Quaternion.identity;
            // A reused object is handed back inactive, while a fresh instance keeps the prefab's
            // active state.
            objParticles.SetActive(false);
        }

        // chain the living objects
        m_listParticlesTrailLivings.Add(objParticles);
        return objParticles;
    }

    // store the current dead object to dead chain
    public bool ProcessParticlesTrailDead(GameObject objDead)
    {
        if (objDead == null)
        {
            return false;
        }

        // remove from living list
        if (m_listParticlesTrailLivings.Contains(objDead))
        {
            // Leaving the living list frees one slot under the creation cap.
            m_listParticlesTrailLivings.Remove(objDead);
        }

        // reset all the values to 0
        List<Component> listComps = new List<Component>(objDead.transform.GetComponentsInChildren(typeof(ParticleSystem)));
        List<ParticleSystem> listPars = listComps.ConvertAll<ParticleSystem>(delegate(Component c) { return (ParticleSystem)c; } );
        for (int i = 0; i < listPars.Count; ++i)
        {
            ParticleSystem par = listPars[i];

            // Clearing particles, resetting time and stopping each system makes a reused object
            // start its effect from zero.
            par.Clear(true);
            par.time = 0f;
            par.Stop();
        }

        // stop animation
        objDead.transform.position = Vector3.zero;
        // Kills HOTween tweens on this transform so a running tween cannot move the object after
        // it is pooled.
        HOTween.Kill(objDead.transform);

        objDead.SetActive(false);
        m_listParticlesTrailDeads.Add(objDead);

        return true;
    }

    /// <summary>
    /// Sums live particles over the object's own and its children's particle systems.
    /// GetComponentsInChildren with only a type skips inactive objects.
    /// </summary>
    public int GetParticleCount(GameObject objSel)
    {
        int particleCount = 0;
        List<Component> listComps = new List<Component>(objSel.transform.GetComponentsInChildren(typeof(ParticleSystem)));
        List<ParticleSystem> listPars = listComps.ConvertAll<ParticleSystem>(delegate(Component c) { return (ParticleSystem)c; });
        for (int i = 0; i < listPars.Count; ++i)
        {
            ParticleSystem par = listPars[i];
            particleCount += par.particleCount;
        }

        return particleCount;
    }
    #endregion
    #region Effect Object
    // resource pool,Store Effect Preob(with animation, maybe not animation )
    // Effect Object pool map,key:"prebPath&Name" , storeGameObject 
    private Dictionary<string, List<GameObject>> m_mapEffectObjectPool = new Dictionary<string, List<GameObject>>();

    //! 创建一个Effect对象
	/*
	 * @param strPath 需要创建的Effect的资源Path
	 * @param strName 需要创建的Effect的资源名字
	 * @parm bNeedPool 创建的Effect对象是否放入保存池中
	 * @return 返回一个Effect对象，对象为空时创建Effect对象失败
	 */
    public GameObject CreateEffectObject(string strPath, string strName, bool bNeedPool = true)
    {
        if(string.IsNullOrEmpty(strName))
        {
            return null;
        }

        List<GameObject> listEffectPool = null;
        // The key is a plain concatenation: path "Effect/" and name "Hit" give "Effect/Hit". The
        // same key is passed to Resources.Load below, so strPath needs its trailing separator.
        string strKey = strPath + strName;
        if (!m_mapEffectObjectPool.TryGetValue(strKey, out listEffectPool))
        {
            listEffectPool = new List<GameObject>();
            m_mapEffectObjectPool.Add(strKey, listEffectPool);
        }

        GameObject objPrefab = null;
        // remove the dead object from listEffectPool
        for (int i = 0; i < listEffectPool.Count; ++i)
        {     
            // Null entries, such as destroyed objects, are skipped but left in the list.
            if (listEffectPool[i] != null && listEffectPool[i].name == strName)
            {
                DestroyByTimeCtrl destEffect = listEffectPool[i].GetComponent<DestroyByTimeCtrl>();

                if (destEffect != null)
                {
                    // An object with DestroyByTimeCtrl can be reused only after its dead time.
                    // Until then objPrefab stays null and the scan moves on to later entries.
                    if (Time.time > destEffect.GetDeadTime())
                    { 
                        objPrefab = listEffectPool[i];
                    }
                }
				else
				{
					objPrefab = listEffectPool[i];
				}


				if(objPrefab != null)
                {
                     // The loop breaks right after the removal, so the shifted indices are never
                     // read.
                     listEffectPool.Remove(objPrefab);
                     break;
                }
            }
        }

        // if there is no Effect Object,create a new one
        if (objPrefab == null)
        {
            GameObject objPrefabEffect = null;
            // Bundle paths load through EffectResMgr; any other path loads from Resources using
            // the combined key.
            if (Singleton<EffectResMgr>.me.IsEffectBundlePath(strPath))
            {
                // Load from AssetBundle
                objPrefabEffect = Singleton<EffectResMgr>.me.GetEffectResource(strPath, strName);
            }
            else
            {
                // old resource method
                objPrefabEffect = Resources.Load<GameObject>(strKey);
            }

            if (objPrefabEffect != null)
            {
                objPrefab = GameObject.Instantiate(objPrefabEffect);
                objPrefab.name = strName;
            }
            else
            {
                // On a load failure objPrefab stays null, and null is returned after this log.
                Debuger.LogError("can't find the effect,the path is =====>>>>>>>"+strKey);
            }
        }
        else
        {
            TrailRenderer renderer = objPrefab.GetComponentInChildren<TrailRenderer>();
            // A reused object with a TrailRenderer in its hierarchy stays inactive here, while
            // others are reactivated.
            if(renderer == null)
            {
                objPrefab.SetActive(true);
            }
        }

        if (bNeedPool)
        {
            if (objPrefab != null)
            {
                // Pooled objects go under the pool container, and their hierarchy is moved to
                // layer 20 through ParameterDef.SetChildLayer.
                objPrefab.transform.parent = GetPoolContainObject().transform;

                // layer process
                ParameterDef.SetChildLayer(objPrefab.transform, 20);
            }
        }

        return objPrefab;
    }

	//! 创建一个Effect对象无效时处理,进入深度回收
	/*
	 * @param objDead 需要处理的Effect对象
	 * @param strPath 需要创建的Effect的资源Path
	 * @param bLocateZero 是否需要重置对象坐标为（0，0，0）
	 * @parm bNeedPool  是否需要保存在物体池中
	 * @return true为处理成功，否则为处理失败
	 */
    public bool ProcessEffectObjectDead(GameObject objDead, string strPath,  bool bLocateZero = false, bool bNeedPool = false)
    {
        if(objDead == null)
        {
            return false;
        }

        objDead.SetActive(false);
        if (bLocateZero)
        {
            objDead.transform.position = Vector3.zero;
        }

        List<GameObject> listEffectPool = null;
        // The key uses objDead.name. Because CreateEffectObject names instances strName, the same
        // strPath puts the object back under its creation key.
        string strKey = strPath + objDead.name;
        if (!m_mapEffectObjectPool.TryGetValue(strKey, out listEffectPool))
        {
            listEffectPool = new List<GameObject>();
            m_mapEffectObjectPool.Add(strKey, listEffectPool);
        }

        listEffectPool.Add(objDead);

        // Reparenting happens only when asked; with the default false the object keeps its current
        // parent.
        if (bNeedPool)
        {
            objDead.transform.parent = GetPoolContainObject().transform;
        }
        return true;
    }

    /// <summary>
    /// Counts every entry across all effect keys, null entries included.
    /// </summary>
    private int GetDeadObjectsCount()
    {
        int iRet = 0;
        foreach (KeyValuePair<string, List<GameObject>> kvp in m_mapEffectObjectPool)
        {
            iRet += kvp.Value.Count;
        }

        return iRet;
    }
	

	//! 创建Effect对象池，预创建对象
	/*
	 * @param iPreCreateCount 预创建Effect对象数量
	 * @param strEffectPath Effect对象的资源路径
	 * @param strEffectName Effect对象名字
	 * @parm bNeedPool  是否需要放入到池中
	 */
    public void PreCreatePoolObjects(int iPreCreateCount, string strEffectPath, string strEffectName, bool bNeedPool = true)
    {
        // m_listPreCreate is shared scratch space and is emptied on each call.
        m_listPreCreate.Clear();
        for (int i = 0; i < iPreCreateCount; ++i )
        {
            // No instance is returned to the pool until this loop ends, so none of the objects
            // made here is handed out again within the loop.
            GameObject objectModle = CreateEffectObject(strEffectPath, strEffectName, bNeedPool);
            objectModle.SetActive(true);

            m_listPreCreate.Add(objectModle);
        }

        for(int i = 0; i < m_listPreCreate.Count; ++i)
        {
            // Each object is returned with the default arguments, so it keeps its position and is
            // not reparented here.
            ProcessEffectObjectDead(m_listPreCreate[i], strEffectPath);
        }
    }
	
    #endregion	

    //! 清楚指定对象的（指定）粒子系统
	/*
	 * @param objSel 需要清楚粒子系统的对像
	 */
    public void SelGameObjectClearParticles(GameObject objSel)
    {
        // Same reset steps as ProcessParticlesTrailDead, but the object stays active and is not
        // pooled.
        List<Component> listComps = new List<Component>(objSel.transform.GetComponentsInChildren(typeof(ParticleSystem)));
        List<ParticleSystem> listPars = listComps.ConvertAll<ParticleSystem>(delegate(Component c) { return (ParticleSystem)c; });
        for (int i = 0; i < listPars.Count; ++i)
        {
            ParticleSystem par = listPars[i];

            par.Clear(true);
            par.time = 0f;
            par.Stop();
        }
    }

	
    #endregion

    #region NGUI Item 资源创建功能池

    #region ItemPool with Layer
    /// <summary>
    /// One queue serves every prefab, so getPoolItem may dequeue an item made from a different
    /// prefab than the one passed.
    /// </summary>
    Queue<GameObject> mItemPool = new Queue<GameObject>();
    /// <summary>
    /// Every item handed out since the last RevoveryToPool. Items are only recycled together, as
    /// one batch.
    /// </summary>
    List<GameObject> AllCreateItem = new List<GameObject>();

    //! 获取一个NGUI Item
	/*
	 * @param prefab 需要创建NGUI的Prefab名字
	 * @return 返回一个NGUI对象
	 */
    public GameObject getPoolItem(GameObject prefab)
    {
        GameObject go;
        if (mItemPool.Count == 0)
        {
            go = GameObject.Instantiate(prefab);
        }

        else
        {
            go = mItemPool.Dequeue();
        }
        go.SetActive(true);

        AllCreateItem.Add(go);
        return go;
    }

	//! 回收NGUI对象
    public void RevoveryToPool()
    {
        // Deactivates and requeues every outstanding item at once.
        for (int i = 0; i < AllCreateItem.Count; ++i)
        {
            AllCreateItem[i].SetActive(false);
            mItemPool.Enqueue(AllCreateItem[i]);
        }
        AllCreateItem.Clear();
    }
    #endregion
    #endregion

    #region 创建Item对象的资源池管理
    List<GameObject> m_BagitemRevoveryPool = new List<GameObject>();
    Queue<GameObject> m_BagitemPool = new Queue<GameObject>();
    /// <summary>
    /// The most bag items kept per RecoverTopool call; later ones are destroyed.
    /// </summary>
    int bagItemPoolCount = 10;

	//! 创建创建Item对象池，从中获取Item
	/*
	 * @param go 需要创建出的Item名字
	 * @return 返回游戏物体
	 */
    public GameObject GetBagItem(GameObject go)
    {
       
        GameObject bagItemGo = null;
        if (m_BagitemPool.Count == 0)
        {
            bagItemGo = GameObject.Instantiate(go);
        }
        else
        {
            bagItemGo = m_BagitemPool.Dequeue();
        }
        // Bag items are shown and hidden by scale (one versus zero), not by SetActive, so a
        // recycled item stays active.
        bagItemGo.transform.localScale = Vector3.one;
        m_BagitemRevoveryPool.Add(bagItemGo);
        return bagItemGo;
    }

	//! 回收创建Item对象池，
    public void RecoverTopool()
    {
        for (int i = 0; i < m_BagitemRevoveryPool.Count; ++i)
        {
            // Example: with 14 items out, indices 0 to 9 are shrunk to zero and queued, and
            // indices 10 to 13 are destroyed.
            if (i < bagItemPoolCount)
            {
                m_BagitemRevoveryPool[i].transform.localScale = Vector3.zero;
                m_BagitemPool.Enqueue(m_BagitemRevoveryPool[i]);
            }
            else {
                GameObject.DestroyObject(m_BagitemRevoveryPool[i]);
            }
        }
        m_BagitemRevoveryPool.Clear();
    }
    #endregion

    #region 创建HeadItem对象的资源池管理
    List<GameObject> m_HeaditemRevoveryPool = new List<GameObject>();
    Queue<GameObject> m_HeaditemPool = new Queue<GameObject>();
    /// <summary>
    /// The most head items kept per RecoverToHeadpool call; the rest are destroyed.
    /// </summary>
    int HeadItemPoolCount = 10;
	//! 创建创建Item对象池，从中获取Item
    public GameObject GetHeadItem(GameObject go)
    {
        GameObject bagItemGo = null;
        if (m_HeaditemPool.Count == 0)
        {
            bagItemGo = GameObject.Instantiate(go);
        }
        else
        {
            bagItemGo = m_HeaditemPool.Dequeue();
        }
        // As with bag items, visibility is driven by scale: one here, zero on recovery.
        bagItemGo.transform.localScale = Vector3.one;
        m_HeaditemRevoveryPool.Add(bagItemGo);
        return bagItemGo;
    }

	//! 回收创建Item对象池
    public void RecoverToHeadpool()
    {
        for (int i = 0; i < m_HeaditemRevoveryPool.Count; ++i)
        {
            if (i < HeadItemPoolCount)
            {
                // Only the first HeadItemPoolCount items in hand-out order are kept; the others
                // are destroyed below.
                m_HeaditemRevoveryPool[i].transform.localScale = Vector3.zero;
                m_HeaditemPool.Enqueue(m_HeaditemRevoveryPool[i]);
            }
            else {
                GameObject.DestroyObject(m_HeaditemRevoveryPool[i]);
            }
        }
        m_HeaditemRevoveryPool.Clear();
    }

    #endregion

    #region 资源池管理
    /// <summary>
    /// Keyed by GameObject name. Instances must keep their prefab's name to return to the right
    /// queue.
    /// </summary>
    public Dictionary<string, Queue<GameObject>> poolDic = new Dictionary<string, Queue<GameObject>>();

	//! 从池中获取一个UI预设
    public GameObject GetItemPrefabInPool(GameObject go)
    {
        string itemName = go.name;
        GameObject itemGo = null;
        // A fresh instance is made when no queue exists for the name, or when HaveKey finds that
        // queue empty. Only a non-empty queue is dequeued.
        if (poolDic.Count == 0||!poolDic.ContainsKey(itemName))
        {
            itemGo = GameObject.Instantiate(go);
            // Renaming to the prefab name drops "(Clone)", so RevoveryItemPrefabToPool queues the
            // item under the same key.
            itemGo.name = itemName;
        }
        else if (HaveKey(itemName))
        {
            itemGo = GameObject.Instantiate(go);
            itemGo.name = itemName;
        }
        else
        {
            itemGo = poolDic[itemName].Dequeue();

            // Toggling inactive then active runs OnDisable and OnEnable on the item's components,
            // which the comment ties to restarting the NGUI display.
            itemGo.SetActive(false);
            //瞬间刷新，让在终点处创建的NGUI在起点处走秀
            itemGo.SetActive(true);
        }
        itemGo.transform.localScale = Vector3.one;
        itemGo.SetActive(false);
        //瞬间刷新，让在终点处创建的NGUI在起点处走秀
        itemGo.SetActive(true);
        return itemGo;
    }

	//! 判断池中是否有key
    public bool HaveKey(string key)
    {
        // Returns true only when the key exists and its queue is empty; a missing key or a
        // non-empty queue gives false.
        if (poolDic.ContainsKey(key))
        {
            if (poolDic[key].Count == 0)
            {
                return true;
            }
        }
        return false;
    }

	//! 回收NGUI预设
    public void RevoveryItemPrefabToPool(GameObject objDead)
    {
        if (objDead != null)
        {
            string itemName = objDead.name;
            // Reparenting comes first, so the scale and position reset below are relative to the
            // UI pool parent.
            objDead.transform.parent = GetUIPoolParent();
            objDead.transform.localScale = Vector3.one;
            objDead.transform.localPosition = Vector3.zero;
            objDead.SetActive(false);
            if (poolDic != null)
            {
                if (!poolDic.ContainsKey(itemName))
                {
                    Queue<GameObject> goQueue = new Queue<GameObject>();
                    poolDic.Add(itemName, goQueue);
                    goQueue.Enqueue(objDead);
                }
                else
                {
                    // Items are queued by their current name, so a renamed item lands under a
                    // different key.
                    poolDic[itemName].Enqueue(objDead);
                }
            }
        }
    }

	//! 获取UI的池的位置
    public Transform GetUIPoolParent()
    {
        if (uiParetRoot == null)
        {
            uiParetRoot = new GameObject("UIPoolParent");
            // Needs a scene object named "UI Root"; without one GameObject.Find returns null and
            // reading its transform throws.
            uiParetRoot.transform.parent = GameObject.Find("UI Root").transform;
            Utils.ResetTransform(uiParetRoot);
            uiParetRoot.transform.localPosition=Vector3.zero;
        }
        return uiParetRoot.transform;
    }

	//! 清楚池中的对象
    public void FatePoolRemove()
    {
        foreach (Queue<GameObject> queue in poolDic.Values)
        {
            while (queue.Count>0)
            {
                // DestroyImmediate removes each object at once rather than at the end of the
                // frame.
                GameObject.DestroyImmediate(queue.Dequeue());
            }
        }
        poolDic.Clear();
    }
    #endregion

    #region 游戏场景对象创建池
    private GameObject m_SceneObjPool;
    private List<GameObject> m_listSceneModelPool = new List<GameObject>();
    private const string Scene_POOL_NAME = "ScenePoolObjects";
    private GameObject m_objPoolParent;
    private const string POOL_EFFECT_NAME = "EffectObjects";

	//! 返回游戏场景池
    public GameObject GetScenePoolContainObject()
    {
        if (m_SceneObjPool == null)
        {
            // Resolved lazily as a child of the pool parent, and looked up again if the cached
            // object was destroyed.
            m_SceneObjPool = GetPoolChildOjbect(Scene_POOL_NAME);
        }

        return m_SceneObjPool;
    }

	//! 创建游戏场景对象
	/*
		@param strSceneName 游戏场景名字
		@return 游戏场景
	*/
    public GameObject CreateSceneModelObject(string strSceneName)
    {
        if (string.IsNullOrEmpty(strSceneName))
        {
            return null;
        }

        GameObject objSceneModel = null;

        // remove the dead object from dead list
        for (int i = 0; i < m_listSceneModelPool.Count; ++i)
        {
            GameObject objSceneModel1 = m_listSceneModelPool[i];

            // The first pooled model with a matching name is reused; null entries are skipped.
            if (objSceneModel1 != null && strSceneName == objSceneModel1.name)
            {

                objSceneModel = objSceneModel1;
                m_listSceneModelPool.Remove(objSceneModel1);
                break;
            }
        }

        // if there is no Effect Object,create a new one
        if (objSceneModel == null)
        {
            GameObject objPrefab = Resources.Load<GameObject>("ScenePreb/" + strSceneName);
            if (objPrefab != null)
            {
                objSceneModel = GameObject.Instantiate(objPrefab);
                objSceneModel.name = strSceneName;
            }
            else
            {
                // On a load failure an error is reported and null is returned without mounting
                // anything.
                ParameterDef.ReportError("Error! CreateSceneModelObject:strSceneName(" + strSceneName + ")", string.Empty);
            }
        }
        else
        {
            // A reused model is reactivated, while a new instance keeps the prefab's active state.
            objSceneModel.SetActive(true);
        }

        // mount
        if (objSceneModel != null)
        {
            // Both new and reused models are mounted under the scene pool container.
            objSceneModel.transform.parent = GetScenePoolContainObject().transform;
        }

        return objSceneModel;
    }

	//! 回收游戏场景对象
    public bool ProcessSceneModelCollect(GameObject objSceneModel)
    {
        if (objSceneModel == null)
        {
            return false;
        }

        objSceneModel.SetActive(false);
        // Resetting the position means a reused model starts at the origin unless the caller moves
        // it.
        objSceneModel.transform.position = Vector3.zero;
        m_listSceneModelPool.Add(objSceneModel);

        return true;
    }

    private GameObject GetPoolChildOjbect(string strChildName)
    {
        GameObject objChild = null;
        Transform tranPoolParent = GetPoolContainParent().transform;
        for (int i = 0; i < tranPoolParent.childCount; ++i)
        {
            Transform tranChild = tranPoolParent.GetChild(i);
            // The loop does not break, so if several children share the name, the last one wins.
            if (tranChild.name == strChildName)
            {
                objChild = tranChild.gameObject;
            }
        }

        // Create New
        if (objChild == null)
        {
            objChild = new GameObject();
            objChild.name = strChildName;
            objChild.transform.parent = tranPoolParent;
            // A new child gets its local transform normalised through
            // ParameterDef.TransformLocalNormal.
            ParameterDef.TransformLocalNormal(objChild.transform);
        }

        return objChild;
    }

	//! 游戏物体池的父对象
    public GameObject GetPoolContainParent()
    {
        if (m_objPoolParent == null)
        {
            // Uses the same POOL_NAME as GetPoolContainObject, so both methods resolve to one
            // scene object once it exists.
            m_objPoolParent = GameObject.Find(POOL_NAME);

            if (m_objPoolParent == null)
            {
                m_objPoolParent = new GameObject(POOL_NAME);
                ParameterDef.TransformLocalNormal(m_objPoolParent.transform);
            }
        }

        return m_objPoolParent;
    }

    /// <summary>
    /// Scratch list used only by PreCreatePoolObjects to hold instances before they are returned to
    /// the pool.
    /// </summary>
    private List<GameObject> m_listPreCreate = new List<GameObject>();
    #endregion
}
