/*
 * Wraps one WWW request for one Resource at a time. downLoad starts the request, and the manager
 * polls update each frame. update returns true once the processer can go back to idle: after a
 * failed start, after a request error, or after success, which for encrypted resources means once
 * decryption reports done. ProcessLoadCompleted passes the result to the resource, calling
 * ResetResource on error or loadCompletedHandler on success, then drops both references.
 */
using Client.Data;
using UnityEngine;

/// <summary>
/// 资源加载处理;这是线程
/// </summary>
public class ResourceLoadProcesser
{
    private Resource resource;
    private WWW wwwRequest;
    public string url
    {
        get
        {
            if (resource != null)
                return resource.URL;
            return null;
        }
    }

    public void downLoad(Resource res)
    {
        if (this.wwwRequest != null)
        {
            this.wwwRequest = null;
            this.resource = null;
        }
        try
        {
            // If the WWW constructor throws, the resource's error handler runs at once, and the
            // flags make the next update return true exactly once.
            this.wwwRequest = new WWW(res.URL);
            this.resource = res;
            this.completed = false;
            this.loadFailed = false;
        }
        catch
        {
            if (this.wwwRequest != null)
            {
                this.wwwRequest = null;
            }
            Debug.LogError("error url: " + res.URL + " and resource name: " + res.name);
            res.loadErrorHandler();
            this.resource = null;
            this.completed = true;
            this.loadFailed = true;
        }
    }

    public bool update()
    {
        if (this.loadFailed)
        {
            this.loadFailed = false;
            return true;
        }
        if (!this.completed)
        {
            if (this.wwwRequest != null && this.wwwRequest.url.Length > 0 && this.wwwRequest.isDone)
            {
                if(wwwRequest.error != null)
				{
					//	对象会突然无法使用，原因是没有经过这个函数，一直等待
                    ProcessLoadCompleted();
                    return true;
                }
                else
                {
                    // IsDecryptedCompleted is asked every frame with the same bytes until it
                    // returns true; until then the processer stays running.
                    if(resource.IsEncrypted())
                    {
                        bool bIsDecrypted = resource.IsDecryptedCompleted( wwwRequest.bytes );
                        if ( bIsDecrypted )
                        {
                            ProcessLoadCompleted();
                            return true;
                        }
                    }
                    else
                    {
                        ProcessLoadCompleted();
                        return true;
                    }
                }
            }
        }
        return false;
    }

    public float progress()
    {
        // Reports the request's 0 to 1 progress, or 0 when no request is active.
        if (this.wwwRequest != null && !string.IsNullOrEmpty(wwwRequest.url))
        {
            return this.wwwRequest.progress;
        }
        return 0;
    }
    
    private bool completed = false;
    private bool loadFailed = false;

    public Resource GetResource()
    {
        return this.resource;
    }
    
    public bool IsCompleted()
    {
        return completed;
    }

    private void ProcessLoadCompleted()
    {
        this.completed = true;
        
        if (this.wwwRequest.error != null)
        {
			Debug.LogError( "ProcessLoadCompleted:error(" + this.wwwRequest.error + "),url(" + this.wwwRequest.url + ")" );
            // On a request error the resource is reset rather than passed to its error handler.
            this.resource.ResetResource();
        }
        else
        {
            this.resource.loadCompletedHandler( this.wwwRequest );
        }

        this.wwwRequest = null;
        this.resource = null;
    }
}
