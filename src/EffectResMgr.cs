/*
 * Keeps the two effect asset bundles, "effects" and "effectbuffs", once they are loaded, and loads
 * effect prefabs from them by folder path. dataLoaded stores each loaded Effects resource under
 * its bundle name. GetEffectResource maps "Effects/" and "Effects/s_buff/" to those bundles and
 * loads the named asset. Any other path, or a run without bundles, goes to Resources with path and
 * name joined. RemoveAll releases every stored bundle.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 特效资源管理器
/// </summary>
public class EffectResMgr : Singleton<EffectResMgr>
{
    public const string EFFECT_BUNDLE = "effects";
    public const string EFFECT_BUFF_BUNDLE = "effectbuffs";

    Dictionary<string, EffectsResource> m_mapEffectsResource = new Dictionary<string, EffectsResource>();

    public void Init()
    {
        Singleton<ResourceDownManager>.me.addEvent(dataLoaded);
    }

    ~EffectResMgr()
    {
        Singleton<ResourceDownManager>.me.removeEvent(dataLoaded);
    }

    //资源加载回调
    public void dataLoaded(ResourceLoadType eType, string strName)
    {
        if(eType == ResourceLoadType.Effects)
        {
            EffectsResource effRes = Singleton<ResourceDownManager>.me.getResource(ResourceLoadType.Effects, strName) as EffectsResource;
            // Indexer assignment, so a repeated notification replaces the entry instead of
            // throwing.
            m_mapEffectsResource[strName] = effRes;
        }
    }

    public void RemoveAll()
    {
        foreach(string strKey in m_mapEffectsResource.Keys)
        {
            EffectsResource curEffect = m_mapEffectsResource[strKey];
            Singleton<ResourceDownManager>.me.RemoveResource(curEffect);
            // Unload(false) frees the bundle while keeping assets already loaded from it alive.
            curEffect.bundle.Unload(false);
            curEffect = null;
        }
        m_mapEffectsResource.Clear();
    }

    public GameObject GetEffectResource(string strPath, string strName)
    {
        GameObject objEff = null;

        if (ResourceLoadConfig.IsUseBundle() && IsEffectBundlePath(strPath))
        {
            // Null here means the bundle has not arrived yet, so the method returns null with no
            // Resources fallback.
            EffectsResource effResource = GetEffectResource(strPath);
            if (effResource != null)
            {
                objEff = effResource.bundle.LoadAsset(strName) as GameObject;

                //加载完成后处理shader
                ParameterDef.SetGameOjbectMaterialsReset(objEff);
            }
        }
        else
        {
            // Path and name are joined directly, so the path must end with "/" to form a valid
            // Resources path.
            objEff = Resources.Load<GameObject>(strPath + strName);
        }
        return objEff;
    }

    public bool IsEffectBundlePath(string strPath)
    {
        // Exact string match only; "Effects" without the trailing slash falls to the Resources
        // branch.
        if(strPath == "Effects/s_buff/" || strPath == "Effects/")
        {
            return true;
        }
        return false;
    }

    EffectsResource GetEffectResource(string strPath)
    {
        EffectsResource effRet = null;

        // Returns null if the matching bundle has not finished loading yet.
        if (strPath == "Effects/s_buff/")
        {
            m_mapEffectsResource.TryGetValue(EFFECT_BUFF_BUNDLE, out effRet);
        }
        else if(strPath == "Effects/")
        {
            m_mapEffectsResource.TryGetValue(EFFECT_BUNDLE, out effRet);
        }
        else
        {
            Debug.LogError("Error GetEffectResource:strPath(" + strPath + ")");
        }

        return effRet;
    }
}
