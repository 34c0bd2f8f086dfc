/*
 * Singleton front for a single LevelCtrl. It forwards load requests and polling calls, and on a
 * Level bundle notification starts scene creation only if that bundle is for the scene currently
 * being loaded. Init must run first, since it creates the LevelCtrl and registers the notification
 * handler.
 */
using UnityEngine;

public class LevelManage : Singleton<LevelManage>
{
    LevelCtrl m_curLevel;

    public void Init()
    {
        Singleton<ResourceDownManager>.me.addEvent(dataLoaded);
        m_curLevel = new LevelCtrl();
    }

    ~LevelManage()
    {
        Singleton<ResourceDownManager>.me.removeEvent(dataLoaded);
    }

    //资源加载回调
    public void dataLoaded(ResourceLoadType eType, string strName)
    {
        if (eType == ResourceLoadType.Level)
        {
            Debuger.Log("LevelManage.dataLoaded:eType(" + eType + "),strName(" + strName + ")");
            
            //资源加载完成，开始加载场景
            if ( strName == m_curLevel.LoadingLevelName)
            {
                m_curLevel.CreateScene();
            }
        }
    }

    //异步加载场景
    public void LoadLevelAsync(string strSceneName, bool bIsAsync = true)
    {
        // A load is started unless the scene is already pending, so a re-request while
        // loading a different name restarts loading.
        if (m_curLevel.LoadingLevelName != strSceneName)
        {
            m_curLevel.LoadLevel(strSceneName, bIsAsync);
        }
    }

    //判断当前场景是否加载完成
    public bool IsLoadLevelEnd()
    {
        return m_curLevel.IsLoadLevelEnd();
    }

    public float GetLoadProgress()
    {
        return m_curLevel.GetLoadProgress();
    }
}
