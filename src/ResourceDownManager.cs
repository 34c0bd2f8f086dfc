/*
 * Keeps one ResourceStorage per load type, all eight created in the constructor, and sends
 * lookups, loaded checks and removals to the storage for the given type. Update ticks every
 * storage and then the ResourceLoadManager queue. Completion and error notifications go out to
 * subscribers through loadCompletedHandler and loadErrorHandler; addEvent and removeEvent manage
 * the completion list. Reset removes from storage the resources of every waiting, disconnected and
 * running download, then clears the load manager.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 资源存储管理器
/// </summary>
public class ResourceDownManager : Singleton<ResourceDownManager>
{
	public delegate void loadCompleteddelegate(ResourceLoadType type, string name);
	
	public delegate bool loadErrorEvent(ResourceLoadType type, string name);
	
	public bool versionsFixed = false;
	
	public delegate void versionsFixedDelegate();

	public Dictionary<ResourceLoadType, ResourceStorage> resourceStorage;

	public ResourceDownManager()
	{
		resourceStorage = new Dictionary<ResourceLoadType, ResourceStorage>();
		// A type not registered here has no storage: getResource logs an error and returns null
		// for it, and isResourceLoaded returns false.
		resourceStorage[ResourceLoadType.Table] = this.createResourceStorage(ResourceLoadType.Table);
		resourceStorage[ResourceLoadType.Text] = this.createResourceStorage(ResourceLoadType.Text);
		resourceStorage[ResourceLoadType.Audio] = this.createResourceStorage(ResourceLoadType.Audio);
		resourceStorage[ResourceLoadType.Actor] = this.createResourceStorage(ResourceLoadType.Actor);
		resourceStorage[ResourceLoadType.Level] = this.createResourceStorage(ResourceLoadType.Level);
		resourceStorage[ResourceLoadType.Simple] = this.createResourceStorage(ResourceLoadType.Simple);
		resourceStorage[ResourceLoadType.Images] = this.createResourceStorage(ResourceLoadType.Images);
		resourceStorage[ResourceLoadType.Effects] = this.createResourceStorage(ResourceLoadType.Effects);
	}

	public void Init()
	{
	}

	public void Destroy()
	{

	}

	public ResourceStorage createResourceStorage(ResourceLoadType type)
	{
		ResourceStorage storage = new ResourceStorage();
		storage.type = type;
		return storage;
	}

	public Resource getResource(ResourceLoadType eType, string strName)
	{
		// A null or empty name is rejected the same way as an unknown type, with an error log and
		// a null result.
		if (resourceStorage.ContainsKey(eType) && !string.IsNullOrEmpty(strName))
		{
			return resourceStorage[eType].getResource(strName);
		}
		
		Debug.LogError("Error getResource:eType(" + eType + "),strName(" + strName + ")");

		return null;
	}

	//	判断是否已经加载出来
	public bool isResourceLoaded( ResourceLoadType type, string name )
	{
		if ( resourceStorage.ContainsKey( type ) )
		{
			return resourceStorage[type].isResourceLoaded( name );
		}
		else
		{
			return false;
		}
	}

	public bool completedHandler()
	{
		return false;
	}

	public void Update()
	{
		// The key set is fixed after construction; the loop depends on no storage entry being
		// added or removed while update runs.
		foreach(ResourceLoadType type in resourceStorage.Keys)
		{
			resourceStorage[type].update();
		}
		Singleton<ResourceLoadManager>.me.update();
	}

	public event loadCompleteddelegate loadCompletedHandler = null;
	public event loadErrorEvent loadErrorHandler = null;

	/// <summary>
	/// Raises the completion event with the type and name; LoginResPreLoad counts these to measure
	/// its progress.
	/// </summary>
	public void loadCompleted(ResourceLoadType type, string name)
	{
		if(loadCompletedHandler != null)
		{
			loadCompletedHandler(type, name);
		}
	}
	
	public void loadError(ResourceLoadType type, string name)
	{
		if(loadErrorHandler != null)
		{
			loadErrorHandler(type, name);
		}
	}

    public void addEvent(loadCompleteddelegate de)
    {
        loadCompletedHandler += de;
    }

    public void removeEvent(loadCompleteddelegate de)
    {
        loadCompletedHandler -= de;
    }

	/// <summary>
	/// Returns false for a null resource, a type without storage or an empty name; otherwise it
	/// returns the storage's own result.
	/// </summary>
	public bool RemoveResource( Resource resResource )
	{
		bool bIsRemove = false;
		if ( resResource != null && resourceStorage.ContainsKey( resResource.type ) 
			&& !string.IsNullOrEmpty( resResource.name ) )
		{
			bIsRemove = resourceStorage[resResource.type].removeResource( resResource );
		}
		return bIsRemove;
	}

	public void Reset()
	{
		// These loops run before ResourceLoadManager.Reset because that call clears the very lists
		// they read.
		for ( int i = 0; i < Singleton<ResourceLoadManager>.me.waitedResources.Count; ++i )
		{
			Resource resResource = Singleton<ResourceLoadManager>.me.waitedResources[i];
			RemoveResource( resResource );
		}
		for ( int i = 0; i < Singleton<ResourceLoadManager>.me.m_listDisconnectResources.Count; ++i )
		{
			Resource resResource = Singleton<ResourceLoadManager>.me.m_listDisconnectResources[i];
			RemoveResource( resResource );
		}
		for ( int i = 0; i < Singleton<ResourceLoadManager>.me.runningProcessers.Count; ++i )
		{
			// A processer that holds no resource returns null here, which RemoveResource turns
			// into false.
			Resource resResource = Singleton<ResourceLoadManager>.me.runningProcessers[i].GetResource();
			RemoveResource( resResource );
		}
		Singleton<ResourceLoadManager>.me.Reset();
	}
}
