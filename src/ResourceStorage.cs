/*
 * Per-type cache of resources keyed by name that also creates and queues missing resources.
 * getResource returns the cached object or builds the subclass that matches this storage's type,
 * registers it with the load manager and adds it to the update list. update() removes entries from
 * that list once they are usable and passes each one to completedHandler, which notifies the
 * download manager unless the error flag is set. update only checks readyToUse, so a resource that
 * fails without becoming usable stays on the list.
 */
using System.Collections.Generic;

public class ResourceStorage
{
	public ResourceLoadType type;
	public Dictionary<string,Resource> storage = new Dictionary<string, Resource>() ;
	protected List<Resource> updateList = new List<Resource>();
	public ResourceStorage()
	{}
	public bool addResource(Resource resource)
	{
		// Duplicates are refused, and resources added here never go on the update list, so
		// update() never reports them.
		if(storage.ContainsKey(resource.name))
		{
			return false;
		}
		storage[resource.name] = resource;
		return true;
	}

	public bool removeResource(Resource resource)
	{
		if(storage.ContainsKey(resource.name))
		{
			return storage.Remove(resource.name);
		}
		return false;
	}

	public bool isResourceLoaded(string name)
	{
		if(storage.ContainsKey(name))
		{
			return true;
		}
		return false;
	}

	public Resource getResource(string name)
	{
		Resource resource = null;
		if(storage.ContainsKey(name))
		{
			resource = storage[name];
		}
		else
		{
			// type must be set before the first getResource call, because it picks the subclass
			// and is copied to the new resource; any other type falls back to AssemblyResource.
			switch(type)
			{
			case ResourceLoadType.Table:
				resource = new TableResource();
				break;
			case ResourceLoadType.Text:
				resource = new TextResource();
				break;
			case ResourceLoadType.Audio:
				resource = new AudioResource();
				break;
			case ResourceLoadType.Actor:
				resource = new ActorResource();
				break;
			case ResourceLoadType.Level:
				resource = new LevelResource();
				break;
			case ResourceLoadType.Simple:
				resource = new SimpleResource();
				break;
			case ResourceLoadType.Images:
				resource = new ImagesResource();
				break;
            case ResourceLoadType.Effects:
                resource = new EffectsResource();
                break;
			default:
				resource = new AssemblyResource();
				break;
			}
			// type and name are set before the resource is handed to the load manager.
			resource.type = type;
			resource.name = name;
			Singleton<ResourceLoadManager>.me.addResource( resource );
			storage[name] = resource;
			updateList.Add(resource);
		}
		return resource;
	}

	public void update()
	{
		int i = 0 ;
		Resource resource;
		while(i < updateList.Count)
		{
			resource = updateList[i];
			if(resource.readyToUse())
			{
				// Removing in place without advancing i stops the next element from being skipped.
				updateList.RemoveAt(i);
				completedHandler(resource);
			}
			else
			{
				i ++ ;
			}
		}
	}

	public bool completedHandler(Resource resource)
	{
		if(resource.error)
		{
			UnityEngine.Debug.LogError("download error: "+ resource.name);
			return false;
		}
		Singleton<ResourceDownManager>.me.loadCompleted(resource.type,resource.name);
		return true;
	}
}
