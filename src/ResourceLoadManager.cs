/*
 * Schedules downloads. A pool of processers created in the constructor moves between
 * idleProcessers and runningProcessers, and waitedResources is the queue, with prior resources at
 * its front. Each update, driven by ResourceDownManager.Update, advances the running processers,
 * returns finished ones to the idle pool, ages the delays of waiting resources and starts at most
 * one waiting resource that is not delayed. Here m_listDisconnectResources is only filled by
 * AddDisconnectResource, read by ResourceDownManager.Reset and cleared by Reset.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 是进行资源管理的
/// </summary>
public class ResourceLoadManager : Singleton<ResourceLoadManager>
{
	public const float PER_NUM_RES_SCENE = 10f;
	/// <summary>
	/// The pool size is fixed at construction. setThreadNum later changes only the cap on running
	/// processers, and that cap never exceeds MAX_THREAD_NUM (5).
	/// </summary>
	public int allowThreadNum = ResourceLoadConfig.MAX_THREAD_NUM;
    public Queue<ResourceLoadProcesser> idleProcessers = new Queue<ResourceLoadProcesser>();
    public List<ResourceLoadProcesser> runningProcessers = new List<ResourceLoadProcesser>();
    public List<Resource> waitedResources = new List<Resource>();
	// 断开下载
	public List<Resource> m_listDisconnectResources = new List<Resource>();

    public void setThreadNum(int threadNum)
    {
        allowThreadNum = Mathf.Min(threadNum, ResourceLoadConfig.MAX_THREAD_NUM);
    }
    
    public ResourceLoadManager()
    {
        for (int i = 0; i < allowThreadNum; ++i)
        {
            ResourceLoadProcesser processer = new ResourceLoadProcesser();
            idleProcessers.Enqueue(processer);
        }
    }

    public bool addResource(Resource resource)
    {
		
		Debug.Log( "ResourceLoadManager.addResource:" + resource.URL );
        // A duplicate add is ignored but still returns true; the count event is raised only for
        // new entries.
        if (!waitedResources.Contains(resource))
        {
			if ( resource.IsPrior() )
			{
				waitedResources.Insert( 0, resource );
			}
			else
			{
            	waitedResources.Add(resource);
			}
			ResourceClientEvent.DoDownloadCountInc( resource.GetFileNameContainPrefix() );
        }

        return true;
    }

	public bool removeResource(Resource resource)
	{
        if (waitedResources.Contains(resource))
        {
            waitedResources.Remove(resource);
            return true;
        }
		return false;
	}
    
    public bool update()
    {
        ResourceLoadProcesser processer = null;
        
        int index = 0;
        // The index advances only when a processer is kept, because Remove shifts the next
        // processer into the current slot.
        while (index < runningProcessers.Count)
        {
            processer = runningProcessers[index];
            if (processer.update())
            {
                runningProcessers.Remove(processer);
                idleProcessers.Enqueue(processer);
            }
            else
            {
                index ++;
            }
        }

        for(int i = 0; i < waitedResources.Count; i++)
        {
            Resource res = waitedResources[i];
            res.UpdateDelayTime(Time.deltaTime);
        }

        // At most one download starts per update; with 5 waiting and 5 idle, filling all slots
        // takes 5 frames.
        if (waitedResources.Count > 0 && idleProcessers.Count > 0 && runningProcessers.Count < allowThreadNum)
        {
			for ( int i = 0; i < waitedResources.Count; ++i )
			{
				Resource resource = waitedResources[i];
				bool isDelay = resource.GetDelay();
				if(!isDelay)
				{
					// The break right after Remove keeps the loop from walking the shifted list.
					waitedResources.Remove(resource);
					processer = idleProcessers.Dequeue();
					processer.downLoad(resource);
					runningProcessers.Add(processer);
					break;
				}
			}
        }

        return false;
    }

    /// <summary>
    /// Sums the 0 to 1 fractions of running, unfinished downloads whose prefixed names are keys in
    /// resources; two at 0.5 and 0.25 give 0.75.
    /// </summary>
    public float progress( Dictionary<string, bool> resources)
    {
        float progress = 0.0f;
        for (int i = 0; i < runningProcessers.Count; ++i)
        {
            ResourceLoadProcesser processer = runningProcessers[i];
            if(string.IsNullOrEmpty(processer.url)) continue;
            if (!processer.IsCompleted())
            {
                Resource resource = processer.GetResource();
                if (resource != null && resources.ContainsKey(resource.GetFileNameContainPrefix()))
                {
                    float singleProgress = processer.progress();
                    progress += singleProgress;
                }
            }
        }
        return progress;
    }

	public void Reset()
	{
		waitedResources.Clear();
		m_listDisconnectResources.Clear();
		ResourceLoadProcesser processer = null;
		// Processers go back to idle without their request being cleared; the next downLoad
		// replaces both the request and the resource.
		while( runningProcessers.Count > 0 )
		{
			processer = runningProcessers[0];
			runningProcessers.Remove( processer );
			idleProcessers.Enqueue( processer );
		}
	}

	public bool AddDisconnectResource( Resource resource )
	{
		UnityEngine.Debug.Log( "ResourceLoadManager.AddDisconnectResource:" + resource.URL );
		
		if ( !m_listDisconnectResources.Contains( resource ) )
		{
			m_listDisconnectResources.Add( resource );
		}	
		return true;
	}
}
