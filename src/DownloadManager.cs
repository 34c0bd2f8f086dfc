/*
 * Runs Unity WWW requests as coroutines on a singleton and passes each finished request, with the
 * type and name it started with, to the caller's callback. Download builds its URL from
 * Game.Ins.Urlpath, a per-type folder and the name, while the notify variants use other addresses
 * and only pass type and name through.
 */
using UnityEngine;
using System.Collections;

public class DownloadManager : SingletonMonoBehaviour<DownloadManager> {

	public delegate void DwonloadCallback (ResourceType type, string name, WWW w);

	public enum ResourceType
	{
		Texture,
		Role,
	}
	/// <summary>
	/// Indexed by (int)ResourceType, so the order must follow the enum: Texture maps to "texture/"
	/// and Role to "role/".
	/// </summary>
	public string [] paths = new string[]{
		"texture/",
		"role/"
	};
	public IEnumerator Downloading(ResourceType type , string name ,DwonloadCallback cb)	{
		Debug.Log(Game.Ins.Urlpath + paths[(int)type] + name);
		WWW w = new WWW(Game.Ins.Urlpath + paths[(int)type] + name);
		yield return w;
		cb(type,name,w);
	}
	public void Download(ResourceType type , string name ,DwonloadCallback cb){
		StartCoroutine(Downloading(type,name,cb));
	}

	public void DownNotifyload(ResourceType type , string name ,DwonloadCallback cb){
		StartCoroutine(DownNotifyloading(type,name,cb));
	}

	public IEnumerator DownNotifyloading(ResourceType type , string name ,DwonloadCallback cb)	{
		string strNotifyAddress = GameData.m_HostServerURL;
		// A random query number, as in notify.lst?48213, makes each request URL differ from the
		// last.
		strNotifyAddress += "notify.lst?" + UnityEngine.Random.Range(0, int.MaxValue);
		
		Debug.Log("DownNotifyloading:" + strNotifyAddress);
		WWW w = new WWW(strNotifyAddress);
		yield return w;
		cb(type,name,w);
	}

	public void DownTWNotifyload(ResourceType type, string name, DwonloadCallback cb){
		StartCoroutine(DownTWNotifyloading(type,name,cb));
	}
	
	public IEnumerator DownTWNotifyloading(ResourceType type, string name, DwonloadCallback cb)
	{
		string strNotifyAddress = "http://api.publisher.example/mobile/user/kr_sgl.htm";

		Debuger.Log("DownNotifyloading:" + strNotifyAddress);
		WWW w = new WWW(strNotifyAddress);
		yield return w;
		cb(type,name,w);
	}
}
