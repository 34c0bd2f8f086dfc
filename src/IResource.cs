/*
 * A resource that can be loaded exposes its URL and receives either the finished WWW download or
 * an error call.
 */
using UnityEngine;

public interface IResource
{
    string URL { get; }
    
    void loadCompletedHandler(WWW www);

    void loadErrorHandler();

}
