/*
 * Caches actor prefabs loaded from asset bundles and hands them to callers through queued
 * callbacks. LoadActorModel adds a callback to the pending list for that model name and requests
 * the resource. dataLoaded runs when ResourceDownManager reports a load (once Init has registered
 * it), or directly when the resource is already ready. It stores the prefab, resets its materials,
 * then runs and clears every pending callback for that name. GetActorRes returns the cached prefab
 * or a proxy without a callback; without bundles, both paths load from Resources under "Actor/".
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 加载模型回调信息
/// </summary>
public class ActorModelInfo
{
    /// <summary>
    /// The callback receives the loaded prefab plus the objectInfo stored here; callBack must be
    /// set before InvokeInfo runs.
    /// </summary>
    public delegate void CallBack(GameObject objPreb, ModelObjectInfo objectInfo);
    public ModelObjectInfo objectInfo;
    public CallBack callBack;

    public void InvokeInfo(GameObject objPreb)
    {
        callBack(objPreb, objectInfo);
    }
}

/// <summary>
/// Actor模型资源管理器
/// </summary>
public class ActorResMgr : Singleton<ActorResMgr> {

    /// <summary>
    /// Prefab cache keyed by model name, filled only by dataLoaded.
    /// </summary>
    Dictionary<string, GameObject> m_mapActors = new Dictionary<string, GameObject>();
    /// <summary>
    /// Pending callbacks per model name; each list is emptied after its callbacks have been
    /// delivered.
    /// </summary>
    Dictionary<string, List<ActorModelInfo>> m_mapModelInfos = new Dictionary<string, List<ActorModelInfo>>();
    public void Init()
    {
        Singleton<ResourceDownManager>.me.addEvent(dataLoaded);
    }

    ~ActorResMgr()
    {
        Singleton<ResourceDownManager>.me.removeEvent(dataLoaded);
    }

    //资源加载回调
    public void dataLoaded(ResourceLoadType eType, string strName)
    {
        if (eType == ResourceLoadType.Actor)
        {
            //判断资源是否存储过
            if (!m_mapActors.ContainsKey(strName))
            {
                ActorResource actorRes = Singleton<ResourceDownManager>.me.getResource(ResourceLoadType.Actor, strName) as ActorResource;
                GameObject objLoaded = actorRes.mainData as GameObject;
                m_mapActors[strName] = objLoaded;

                //加载完成后处理shader
                ParameterDef.SetGameOjbectMaterialsReset(objLoaded);
            }

            //确保添加回调完成，但是刚加载后还没加入列表，同时也已经被UseBundle继续创建
            List<ActorModelInfo> curModelInfos = null;
            // The list may not exist yet if the load notification arrives before any
            // LoadActorModel call for that name.
            if (!m_mapModelInfos.TryGetValue(strName, out curModelInfos))
            {
                curModelInfos = new List<ActorModelInfo>();
                m_mapModelInfos.Add(strName, curModelInfos);
            }

            //不同情况下多个actor都调用相同actor，需要挨个调用回调
            if (curModelInfos.Count > 0)
            {
                for(int i = 0 ; i < curModelInfos.Count ; ++i)
                {
                    ActorModelInfo modelAnimation = curModelInfos[i];
                    // Every waiting caller gets the same cached prefab object.
                    modelAnimation.InvokeInfo(m_mapActors[strName]);
                }

                //回调全部调用后清空列表
                curModelInfos.Clear();
            }
        }
    }

    /// <summary>
    /// 异步加载，立即获得GameObject会出现加载过渡
    /// </summary>
    /// <param name="strModelName"></param>
    /// <returns></returns>
    public GameObject GetActorRes(string strModelName)
    {
        GameObject objGet = null;
        if (ResourceLoadConfig.IsUseBundle())
        {
            if (m_mapActors.ContainsKey(strModelName))
            {
                objGet = m_mapActors[strModelName];    
            }
            else
            {
                Debuger.LogWarning("GetActorRes:Model(" + strModelName + ")");
                // A proxy prefab stands in while the real one loads; the request below starts that
                // load, so a later call returns the cached prefab once dataLoaded has stored it.
                objGet = Resources.Load<GameObject>("Other/actorProxy");
                Singleton<ResourceDownManager>.me.getResource(ResourceLoadType.Actor, strModelName);
            }
        }
        else
        {
            objGet = Resources.Load<GameObject>("Actor/" + strModelName);
        }

        return objGet;
    }

    public void LoadActorModel(string strModelName, ActorModelInfo animCtrl)
    {
        if (ResourceLoadConfig.IsUseBundle())
        {
            //回调添加操作前置，确保同时创建多个Actor后能够挨个回调
            List<ActorModelInfo> curModelInfos = null;
            if(!m_mapModelInfos.TryGetValue(strModelName, out curModelInfos))
            {
                curModelInfos = new List<ActorModelInfo>();
                m_mapModelInfos.Add(strModelName, curModelInfos);
            }

            // The callback is queued before the readiness check because dataLoaded, called just
            // below when the resource is ready, only delivers callbacks already in the list.
            curModelInfos.Add(animCtrl);

            ActorResource actorRes = Singleton<ResourceDownManager>.me.getResource(ResourceLoadType.Actor, strModelName) as ActorResource;
            if (actorRes.readyToUse())
            {
                dataLoaded(ResourceLoadType.Actor, strModelName);
            }
        }
        else
        {
            GameObject objGet = Resources.Load<GameObject>("Actor/" + strModelName);
            animCtrl.InvokeInfo(objGet);
        }
    }

    public void RemoveActor(string strModelName)
    {
        if(m_mapActors.ContainsKey(strModelName))
        {
            // Only the cache entry is dropped; pending callbacks stay, and the next dataLoaded for
            // this name re-reads the resource and resets its materials again.
            m_mapActors.Remove(strModelName);
        }
    }
}
