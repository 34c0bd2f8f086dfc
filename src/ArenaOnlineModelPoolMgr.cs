/*
 * Keeps inactive model instances in lists keyed by name so they can be handed out again instead of
 * being loaded and instantiated each time. ResourceModelPool takes a pooled instance or
 * instantiates a new one from Resources, ProcessInstantiateObjectDead deactivates an instance and
 * files it under its GameObject name, and CheckPoolNum empties everything once too many are held.
 * New instances are renamed to modelName, and the key ignores the load path, so a returned object
 * comes back only through a request for that same name. modelNum counts the held instances across
 * all lists.
 */
using UnityEngine;
using System.Collections.Generic;

public class ArenaOnlineModelPoolMgr {

    /// <summary>
    /// A list can hold destroyed entries; Unity's overloaded null check makes the reuse loop and
    /// CheckPoolNum pass over them.
    /// </summary>
    private Dictionary<string, List<GameObject>> ModelPool = new Dictionary<string, List<GameObject>>();
    private static ArenaOnlineModelPoolMgr poolMgr;
    /// <summary>
    /// Threshold for CheckPoolNum: with 20 or more held instances, the whole pool is destroyed.
    /// </summary>
    private const int maxModelNum = 20;
    public int modelNum = 0;
    public static ArenaOnlineModelPoolMgr Ins
    {
        get
        {
            if (poolMgr == null)
            {
                poolMgr = new ArenaOnlineModelPoolMgr();
            }
            return poolMgr;
        }
    }

    /// <summary>
    /// 得到资源类型的模型
    /// </summary>
    /// <param name="modelName">模型名字</param>
    /// <returns></returns>
    public GameObject ResourceModelPool(string path,string modelName)
    {
        GameObject obj = null;
        if (ModelPool.ContainsKey(modelName))
        {
            List<GameObject> modelList = ModelPool[modelName];
            if (modelList != null)
            {
                // Takes the first live entry and stops, so modelNum drops by exactly one per call
                // that reuses.
                for (int i = 0; i < modelList.Count;i++ )
                {
                    if (modelList[i] != null)
                    {
                        obj = modelList[i];
                        modelList.Remove(obj);
                        modelNum--;
                        break;
                    }
                }
            }
            else
            {
                ModelPool[modelName] = new List<GameObject>();
            }
        }
        if (obj == null)
        {
            // The Resources path is path followed directly by modelName, so path must end with its
            // separator, as in "Actor/".
            GameObject cardPrefab = Resources.Load<GameObject>(path + modelName);
            obj = GameObject.Instantiate(cardPrefab) as GameObject;   
            obj.name = modelName;
        }
        obj.SetActive(true);
        return obj;
    }

    /// <summary>
    /// 资源模型消亡 加入到对象池子中
    /// </summary>
    /// <param name="obj"></param>
    public void ProcessInstantiateObjectDead(GameObject obj)
    {
        string modelName = obj.name;
        obj.SetActive(false);
        if (ModelPool.ContainsKey(modelName))
        {
            List<GameObject> objList = ModelPool[modelName];
            if (objList != null)
            {
                objList.Add(obj);
                modelNum++;
            }
            else
            {
                objList = new List<GameObject>();
                objList.Add(obj);
                modelNum++;
            }

        }
        else
        {
            List<GameObject> objList = new List<GameObject>();   
            objList.Add(obj);
            modelNum++;
            ModelPool.Add(modelName, objList);
        }
        // Every returned object is moved under modelPoolParent, which needs ArenaScreenManager.Ins
        // to resolve.
        obj.transform.parent = ArenaScreenManager.Ins.modelPoolParent.transform;
    }


    /// <summary>
    /// 检查模型缓存是否过多
    /// </summary>
    public void CheckPoolNum()
    {
        Debuger.Log("Model  Num ------------------------" + modelNum);
        if (modelNum >= maxModelNum)
        {
            // Destroys every live held instance, empties each list, then drops the lists and
            // resets modelNum through RemoveAll.
            foreach (KeyValuePair<string,List<GameObject>> kp in ModelPool)
            {
                if (kp.Value != null)
                {
                    for (int i = 0;i < kp.Value.Count;i++)
                    {
                        if (kp.Value[i] != null)
                        {
                            GameObject.Destroy(kp.Value[i]);
                        }
                    }
                    kp.Value.Clear();
                }
            }
            RemoveAll();
        }
    }

    /// <summary>
    /// Forgets all pooled references and zeroes the count without destroying any object.
    /// </summary>
    public void RemoveAll()
    {
        modelNum = 0;
        ModelPool.Clear();
    }
}
