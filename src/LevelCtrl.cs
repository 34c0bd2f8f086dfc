/*
 * Tracks one scene switch at a time with two names: the loading name set by LoadLevel, and the
 * current name, which only catches up in CreateSceneFinish. LoadLevel fetches the level bundle,
 * except for the default scene or without bundles, and calls CreateScene once it is ready. If it
 * is not ready, LevelManage calls CreateScene when the bundle arrives. Callers then poll
 * IsLoadLevelEnd, which detects completion, finalises the switch and unloads the previous level
 * bundle. GetLoadProgress reads the same state.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 单个场景切换控制器
/// </summary>
public class LevelCtrl
{
    string m_strCurLevelName;
    string m_strLoadingLevelName;
    /// <summary>
    /// Set only once CreateScene has issued the load, so polling while the bundle is still
    /// downloading reports not finished.
    /// </summary>
    bool m_bIsCreatingScene;

    AsyncOperation m_LevelOP;

    LevelResource m_curLevelRes;        //当前场景资源
    /// <summary>
    /// The level resource that was current before the latest bundle load, kept until the new scene
    /// finishes so it can be released then.
    /// </summary>
    LevelResource m_preLevelRes;

    bool m_bIsAsync;

    public LevelCtrl()
    {
        m_strCurLevelName = string.Empty;
        m_strLoadingLevelName = string.Empty;
        m_bIsCreatingScene = false;
    }

    public string CurLevelName
    {
        get
        {
            return m_strCurLevelName;
        }
        set
        {
            m_strCurLevelName = value;
        }
    }

    public string LoadingLevelName
    {
        get
        {
            return m_strLoadingLevelName;
        }
        set
        {
            m_strLoadingLevelName = value;
        }
    }

    public bool IsLoadLevelEnd()
    {
        bool bRet = false;
        // Equal names mean no switch is pending, including the initial state where both are empty.
        if (m_strCurLevelName != m_strLoadingLevelName)
        {
            // The async path checks its operation and the sync path the loaded scene; CreateSceneFinish
            // runs once because it makes the names equal.
            if (m_bIsCreatingScene && (m_bIsAsync ? m_LevelOP.isDone : SceneManager.GetSceneByName(m_strLoadingLevelName).isLoaded))
            {
                bRet = true;
                CreateSceneFinish();
            }
        }
        else
        {
            bRet = true;
        }
        return bRet;
    }

    public void CreateScene()
    {
        m_bIsCreatingScene = true;
        if (m_bIsAsync)
        {
            // m_LevelOP is only assigned here, and the other methods read it only when m_bIsAsync
            // is true.
            m_LevelOP = SceneManager.LoadSceneAsync(m_strLoadingLevelName);
        }
        else
        {
            SceneManager.LoadScene(m_strLoadingLevelName);
            // Synchronous loading finishes on the next frame, so the name update and cleanup run from IsLoadLevelEnd.
        }
    }

    public void LoadLevel(string strSceneName, bool bIsAsync = true)
    {
        Debuger.LogWarning("LevelCtrl.LoadLevel:strSceneName(" + strSceneName + "),bIsAsync(" + bIsAsync + ")");
        m_strLoadingLevelName = strSceneName;
        // Cleared so a new request cannot be reported done through an earlier CreateScene.
        m_bIsCreatingScene = false;
        m_bIsAsync = bIsAsync;

        if (ResourceLoadConfig.IsUseBundle() && m_strLoadingLevelName != GameData.DefSceneName)
        {
            LevelResource levelRes = Singleton<ResourceDownManager>.me.getResource(ResourceLoadType.Level, strSceneName) as LevelResource;
            // Loading level A then level B leaves pre=A and cur=B, and A's bundle is unloaded when
            // B finishes; loading the default scene leaves both fields unchanged.
            m_preLevelRes = m_curLevelRes;
            m_curLevelRes = levelRes;

            if (levelRes.readyToUse())
            {
                CreateScene();
            }
        }
        else
        {
            CreateScene();
        }
    }

    public float GetLoadProgress()
    {
        float fRet = 0;
        if (m_strCurLevelName != m_strLoadingLevelName)
        {
            if (m_bIsCreatingScene)
            {
                // Synchronous loads report 0 until finished, then 1 once the names match.
                fRet = m_bIsAsync ? m_LevelOP.progress : 0;
            }
        }
        else
        {
            fRet = 1;
        }
        return fRet;
    }

    //替换场景资源内容
    public void SceneObjectsReset()
    {
        if(!ResourceLoadConfig.IsUseBundle())
        {
            return;
        }

        Scene curScene = SceneManager.GetActiveScene();
        GameObject[] roots = curScene.GetRootGameObjects();

        // The material reset on the scene roots runs only in the editor.
        if (Application.isEditor)
        {
            for (int i = 0; i < roots.Length; ++i)
            {
                ParameterDef.SetGameOjbectMaterialsReset(roots[i]);
            }
        }

        ResourceLoadConfig.SaveVerFile();

        return;
    }

    //场景创建完成后
    private void CreateSceneFinish()
    {
        Debuger.LogWarning("LevelCtrl.CreateSceneFinish:m_strLoadingLevelName(" + m_strLoadingLevelName + "),m_bIsAsync(" + m_bIsAsync + ")");
        m_strCurLevelName = m_strLoadingLevelName;

        SceneObjectsReset();

        //非默认场景时卸载上一个场景资源
        if (m_preLevelRes != null && m_strCurLevelName != GameData.DefSceneName && m_preLevelRes.name != m_strCurLevelName)
        {
            Debuger.Log("RemoveResource m_preLevelRes(" + m_preLevelRes.name + ")");

            Singleton<ResourceDownManager>.me.RemoveResource(m_preLevelRes);
            if(m_preLevelRes.bundle != null)
            {
                m_preLevelRes.bundle.Unload(false);
            }

            m_preLevelRes = null;
        }
    }
}
