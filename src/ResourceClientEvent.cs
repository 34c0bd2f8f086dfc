/*
 * A singleton event hub for download counts. The static Do methods raise DownloadCountInc or
 * DownloadCountDec with the given name, and do nothing when no handler is attached.
 */
using UnityEngine;

public class ResourceClientEvent : Singleton<ResourceClientEvent>
{
	public delegate void OnDownloadCountInc(string url);
	public delegate void OnDownloadCountDec(string url);

	public event OnDownloadCountInc DownloadCountInc;
	public event OnDownloadCountDec DownloadCountDec;
	
	public static void DoDownloadCountDec(string url)
	{
		// The null check matters because invoking an event with no subscribers throws.
		if (Singleton<ResourceClientEvent>.me.DownloadCountDec != null)
		{
			Singleton<ResourceClientEvent>.me.DownloadCountDec(url);
		}
	}
	
	public static void DoDownloadCountInc(string url)
	{
		if (Singleton<ResourceClientEvent>.me.DownloadCountInc != null)
		{
			Singleton<ResourceClientEvent>.me.DownloadCountInc(url);
		}
	}
}
