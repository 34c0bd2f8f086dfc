/*
 * 用来表示一个简单的Pool池，
 * 存储、管理Particle System、Effect Object资源
 * */
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// Singleton caching loaded prefabs by name and keeping pools of instantiated objects for a general
/// pool and a seaway pool.
/// </summary>
public class ResourcesPoolMgr : Singleton<ResourcesPoolMgr>  {
	
    #region Public Methods

    #region Init

    public void Init()
    {
        m_mapResourcesPool.Clear();
        m_mapPrebObjectsPool.Clear();
    }
	//! 清除资源池和对象池
    public void RemoveAll()
    {
        m_mapResourcesPool.Clear();
      
        foreach (List<GameObject> listPool in m_mapPrebObjectsPool.Values)
        {
            RemoveAllDeadObjects(listPool);
        }
        // The seaway pool is not cleared here, and neither are background textures.
        m_mapPrebObjectsPool.Clear();
        Resources.UnloadUnusedAssets();
    }

    private void RemoveAllDeadObjects(List<GameObject> listDeadObjects)
    {
        for (int i = 0; i < listDeadObjects.Count; ++i)
        {
            UnityEngine.Object.Destroy(listDeadObjects[i]);
        }
        listDeadObjects.Clear();
    }
    #endregion

    #region Public Common Resource Method Functions
    // resource pool,Store Effect Preob(with animation, maybe not animation )
    // Resource pool map,key:"prebPath&Name" , storeGameObject 
    private Dictionary<string, GameObject> m_mapResourcesPool = new Dictionary<string, GameObject>();
	
	//! 加载资获取Resources下的资源
	/*
	 * @param strName 需要创建的资源名字
	 * @return 返回一个GameObject
	 */
    public GameObject GetResource(string strName)
    {
        GameObject objPrefab = null;

        // A failed load stores null under strName, so later calls return null without retrying the
        // load.
        if (!m_mapResourcesPool.TryGetValue(strName, out objPrefab))
        {
            objPrefab = Resources.Load(strName, typeof(GameObject)) as GameObject;
            m_mapResourcesPool.Add(strName, objPrefab);
        }
        
        return objPrefab;
    }

    // store the Effect Preob(with animation, maybe not animation )
    // Effect Object pool map,key:"prebPath&Name" , storeGameObject 
    private Dictionary<string, List<GameObject>> m_mapPrebObjectsPool = new Dictionary<string, List<GameObject>>();

	//! 创建一个Object对象
	/*
	 * @param strPath 需要创建的对象的资源Path
	 * @param strName 需要创建的对象的资源名字
	 * @parm bNeedPool 创建的对象是否放入保存池中
	 * @return 返回一个对象，对象为空时创建对象失败
	 */
    public GameObject InstantiateObjectFromPathName(string strPath, string strName, bool bNeedPool = false)
    {
        if (string.IsNullOrEmpty(strName))
        {
            return null;
        }

        // find obj list in map
        string strKey = strPath + strName;
        List<GameObject> listEffectPool = null;
        if (!m_mapPrebObjectsPool.TryGetValue(strKey, out listEffectPool))
        {
            listEffectPool = new List<GameObject>();
            m_mapPrebObjectsPool.Add(strKey, listEffectPool);
        }

        // show in scene from date pool
        GameObject objPrefab = null;
        // remove the dead object from dead list
        for (int i = 0; i < listEffectPool.Count; ++i)
        {
            // Any non-null entry is taken, without checking its name or state, because the list is
            // already keyed by path plus name.
            objPrefab = listEffectPool[i];
            if (objPrefab != null)
            {
                // Remove is safe here only because the loop breaks right after it.
                listEffectPool.Remove(objPrefab);
                break;
            }
        }

        // if there is no Effect Object,create a new one
        if (objPrefab == null)
        {
            GameObject objPrefabEffect = Resources.Load<GameObject>(strKey);
            if (objPrefabEffect != null)
            {
                objPrefab = GameObject.Instantiate(objPrefabEffect);
                objPrefab.name = strName;
            }
        }

        // Only pooled objects are reparented under the shared pool root; otherwise the parent is
        // left unchanged.
        if (bNeedPool && objPrefab != null)
        {
            objPrefab.transform.parent = ObjectsPoolMgr.me.GetPoolContainObject().transform;
        }

        if (objPrefab != null)
        {
            // Objects are always returned active, whether reused or new. A load failure returns
            // null silently.
            objPrefab.SetActive(true);
        }

        return objPrefab;
    }

    /// <summary>
    /// Like InstantiateObjectFromPathName, but uses the separate seaway map and always parents the
    /// object under the seaway root.
    /// </summary>
    public GameObject InstantiateSeaObjectFromPathName(string strPath, string strName)
    {
        if (string.IsNullOrEmpty(strName))
        {
            return null;
        }

        // find obj list in map
        string strKey = strPath + strName;
        List<GameObject> listEffectPool = null;
        if (!m_SeawayObjectsPool.TryGetValue(strKey, out listEffectPool))
        {
            listEffectPool = new List<GameObject>();
            m_SeawayObjectsPool.Add(strKey, listEffectPool);
        }

        // show in scene from date pool
        GameObject objPrefab = null;
        // remove the dead object from dead list
        for (int i = 0; i < listEffectPool.Count; ++i)
        {
            objPrefab = listEffectPool[i];
            if (objPrefab != null)
            {
                listEffectPool.Remove(objPrefab);
                break;
            }
        }

        // if there is no Effect Object,create a new one
        if (objPrefab == null)
        {
            GameObject objPrefabEffect = Resources.Load<GameObject>(strKey);
            if (objPrefabEffect != null)
            {
                objPrefab = GameObject.Instantiate(objPrefabEffect);
                objPrefab.name = strName;
            }
        }

        if (objPrefab != null)
        {
            objPrefab.transform.parent = ObjectsPoolMgr.me.GetSeawayPoolContainObject().transform;
            objPrefab.SetActive(true);
        }

        return objPrefab;
    }

    // store the current dead object to dead chain
	
	//! 创建对象无效时处理
	/*
	 * @param objDead 需要处理的对象
	 * @param strPath 需要创建的对象的资源Path
	 * @return true为处理成功，否则为处理失败
	 */
    public bool ProcessInstantiateObjectDead(GameObject objDead, string strPath)
    {
        if (objDead == null)
        {
            return false;
        }

        // strPath must be the same path used at creation, because the key is strPath + current
        // name.
        objDead.SetActive(false);
        List<GameObject> listEffectPool = null;
        //if need pool ,find prefab path,getPath
        string strKey = strPath + objDead.name;
        if (!m_mapPrebObjectsPool.TryGetValue(strKey, out listEffectPool))
        {
            listEffectPool = new List<GameObject>();
            m_mapPrebObjectsPool.Add(strKey, listEffectPool);
        }

        listEffectPool.Add(objDead);
        return true;
    }

    public bool SeawayProcessInstantiateObjectDead(GameObject objDead, string strPath)
    {
        if (objDead == null)
        {
            return false;
        }

        objDead.SetActive(false);
        List<GameObject> listEffectPool = null;
        //if need pool ,find prefab path,getPath
        string strKey = strPath + objDead.name;
        if (!m_SeawayObjectsPool.TryGetValue(strKey, out listEffectPool))
        {
            listEffectPool = new List<GameObject>();
            m_SeawayObjectsPool.Add(strKey, listEffectPool);
        }

        listEffectPool.Add(objDead);
        return true;
    }
    // Create pool objects
	
	//! 创建Object对象池，预创建对象
	/*
	 * @param iPreCreateCount 预创建对象数量
	 * @param strEffectPath 需要创建的对象的资源Path
	 * @param strEffectName 需要创建的对象的名字
	 * @param bNeedPool  创建Object对象是否需要放入到池子中
	 */
    public void PreInstantiateObjects(int iPreCreateCount, string strEffectPath, string strEffectName, bool bNeedPool = true)
    {
        m_listPreCreate.Clear();

        // Only a null name returns early. An empty name reaches the loop, where
        // InstantiateObjectFromPathName returns null and the loop stops.
        if (strEffectName == null)
        {
            return;
        }

        for (int i = 0; i < iPreCreateCount; ++i)
        {
            GameObject objectModle = InstantiateObjectFromPathName(strEffectPath, strEffectName, bNeedPool);
            // Each object is deactivated right away. All instances are created before any is
            // returned to the pool, so they are distinct. A load failure yields null and stops
            // pre-creation here.
            if (objectModle == null)
            {
                break;
            }
            objectModle.SetActive(false);

            m_listPreCreate.Add(objectModle);
        }

        for (int i = 0; i < m_listPreCreate.Count; ++i)
        {
            ProcessInstantiateObjectDead(m_listPreCreate[i], strEffectPath);
        }
    }

    public void AddBgTexture(Texture _tex)
    {
        m_bgTexture.Add(_tex);
    }

    /// <summary>
    /// Unloads every non-null texture collected through AddBgTexture, then forgets them all.
    /// </summary>
    public void UnloadBgTexture()
    {
        for (int i = 0; i <m_bgTexture.Count; ++i )
        {
            if (m_bgTexture[i] != null)
                Resources.UnloadAsset(m_bgTexture[i]);
        }
        m_bgTexture.Clear();
    }
    #endregion

    private List<GameObject> m_listPreCreate = new List<GameObject>();
    private Dictionary<string, List<GameObject>> m_SeawayObjectsPool = new Dictionary<string, List<GameObject>>();
    #endregion
    private List<Texture> m_bgTexture = new List<Texture>();
}
