/*
 * Downloads game content over HTTP in a fixed coroutine sequence and later loads the downloaded
 * asset bundles from disk. StartDownload first picks which base URL answers for scenelist.txt,
 * then fetches and caches every scene bundle listed there, then compares a remote reslist.txt of
 * path,md5 pairs against a local list in persistent storage. Only entries that are missing locally
 * or have a different hash are fetched. Progress and completion go out through onProcess and
 * onFinished. The local list is then rebuilt from the remote entries minus failed downloads and
 * written back, so the next run skips files that already matched.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

/// <summary>
/// Coroutines run on this MonoBehaviour, so StopDownload halts whichever step of the chain is
/// running, including a half-finished resource loop.
/// </summary>
public class RemoteResourceManager : SingletonMonoBehaviour<RemoteResourceManager> {
    public delegate void OnProcess(float percent);

    /// <summary>
    /// Invoked after each queued resource with the completed fraction, in (0,1]; scene downloads do
    /// not report through it.
    /// </summary>
    public OnProcess onProcess;

    public delegate void OnFinished();

    /// <summary>
    /// Invoked once after the resource loop, even when nothing was queued, and before the local
    /// list is refreshed and saved.
    /// </summary>
    public OnFinished onFinished;

    //resource url
    private string resurl_out = "http://203.0.113.12/game/";

    private string resurl_in = "http://203.0.113.12/game/";

    /// <summary>
    /// Base URL for every later download; it must be set by TryInnerNet before any other URL is
    /// built.
    /// </summary>
    private string resurl = "http://203.0.113.12/game/";

    /// <summary>
    /// Keyed by full file path, so Load opens each bundle file once and reuses it afterwards.
    /// </summary>
    private Dictionary<string, AssetBundle> loadedResArray = new Dictionary<string, AssetBundle>();

    /// <summary>
    /// Keyed by trimmed scene name; Add throws if the same name arrives twice, for example when
    /// StartDownload runs a second time on this instance.
    /// </summary>
    private Dictionary<string, AssetBundle> scenes = new Dictionary<string, AssetBundle>();

    /// <summary>
    /// Keyed by resource path; filled from reslist.txt, or copied from reslistLocal when that
    /// download fails.
    /// </summary>
    private Dictionary<string, Item> reslistRemote;

    private Dictionary<string, Item> reslistLocal;

    /// <summary>
    /// Rebuilt on each run; reslistFailed collects paths whose download SaveFile could not write.
    /// </summary>
    private List<Item> reslistDownloading;

    private List<string> reslistFailed;

    private string[] scenelist;

    /// <summary>
    /// Stores one "path,md5" line per resource, the same format as the remote reslist.txt.
    /// </summary>
    private string localResListPath {
        get { return Application.persistentDataPath + "/reslistLocal.txt"; }
    }

    private enum ResourceType {
        Unknown = 0,
        Texture = 1,
        Role = 2,
        Music = 3
    }

    private enum ResourceStatus {
        Remote = 0,
        Downloading = 1,
        Local = 2
    }

    private struct Item {
        public string path;
        public string md5;

        public Item(string path, string md5) {
            this.path = path;
            this.md5 = md5;
        }
    }

    /// <summary>
    /// Becomes true once every scene bundle has been fetched, while resource downloads may still be
    /// running.
    /// </summary>
    public bool CanSkip() {
        return canSkip;
    }

    public void StartDownload() {
        StartCoroutine(DownloadAllResources());
    }

    public void StopDownload() {
        StopAllCoroutines();
    }

    private bool canSkip = false; //scenelist downloaded, if scenelist downloaded completely, we can do something. for example, enter the scene directly with player's progress locally

    private IEnumerator TryOutNet() {
        var url = resurl_out + "scenelist.txt";
        Debug.Log(url);
        var www = new WWW(url);

        yield return www;

        if (String.IsNullOrEmpty(www.error)) {
            resurl = resurl_out;
        }
        else {
            resurl = resurl_in;
        }
    }

    /// <summary>
    /// Probes the inner URL; on any error it falls back to the outer URL without testing that one.
    /// </summary>
    private IEnumerator TryInnerNet() {
        var url = resurl_in + "scenelist.txt";
        Debug.Log(url);
        var www = new WWW(url);
        yield return www;
        if (String.IsNullOrEmpty(www.error)) {
            resurl = resurl_in;
        }
        else {
            resurl = resurl_out;
        }
        Debug.Log("resurl:" + resurl);
    }

    /// <summary>
    /// The order matters: the base URL is chosen before any other request, and canSkip is set only
    /// after every scene coroutine has finished.
    /// </summary>
    private IEnumerator DownloadAllResources() {
        //first of all, check if the innerNet is available, it is more faster
        yield return StartCoroutine(TryInnerNet());
        //then download the scenelist
        yield return StartCoroutine(DownloadScenes());
        canSkip = true;

        //then start download resources
        yield return StartCoroutine(DownloadRes());
    }

    private IEnumerator DownloadScenes() {
        yield return StartCoroutine(DownloadSceneList());
        Debug.Log(scenelist.Length);
        foreach (var scenepath in scenelist) {
            var scenepath_ = scenepath.Trim(); //there may be some \r,clear it 
            Debug.Log(scenepath_);
            // Skips blank lines and very short names, such as the empty entry left after a
            // trailing newline.
            if (scenepath_.Length > 5) {
                yield return StartCoroutine(DownloadSingleScene(scenepath_));
            }
        }
    }

    private IEnumerator DownloadSceneList() {
        var url = resurl + "scenelist.txt";
        Debug.Log(url);
        var www = new WWW(url);
        yield return www;

        Debug.Log("abc");
        //parse scenelist
        scenelist = www.text.Split('\n');
    }

    private IEnumerator DownloadSingleScene(string scenepath) {
        // Example: base + "Android" + "/Scenes/" + "Battle" + ".unity3d", where the platform part
        // comes from the Application.platform enum name.
        var url = resurl + Application.platform + "/Scenes/" + scenepath + ".unity3d";
        Debug.Log(url);
        // Goes through Unity's bundle cache, keyed by URL and version, so a repeated run can reuse
        // a cached scene bundle.
        var www = WWW.LoadFromCacheOrDownload(url, 42);
        yield return www;
        scenes.Add(scenepath, www.assetBundle);
    }

    /// <summary>
    /// Queues each remote entry that is absent from the local list or has a different md5. Example:
    /// local {a:X}, remote {a:Y, b:Z} queues both a and b. Entries that match are not checked on
    /// disk here.
    /// </summary>
    void GenerateDownloadingResList() {
        reslistDownloading = new List<Item>();
        reslistFailed = new List<string>();
        foreach (var itemRemote in reslistRemote.Values) {
            //if it's not exist in local, download it
            if (!reslistLocal.ContainsKey(itemRemote.path)) {
                reslistDownloading.Add(itemRemote);
                continue;
            }
            //if it's exist in local and not the same with remote. download it
            if (reslistLocal[itemRemote.path].md5 != itemRemote.md5) {
                reslistDownloading.Add(itemRemote);
                continue;
            }
        }
    }

    private IEnumerator RealDownloadRes() {
        // Progress is idx/count, e.g. 3 of 4 gives 0.75; with zero items the loop never runs, so
        // nothing is divided by zero.
        var count = reslistDownloading.Count;
        var idx = 0;
        foreach (var item in reslistDownloading) {
            yield return StartCoroutine(DownloadSingleRes(item));
            idx++;
            if (onProcess != null) {
                onProcess(idx * 1.0f / count);
            }
        }
        if (onFinished != null) {
            onFinished();
        }
    }

    /// <summary>
    /// Each line is split on ',' and its first two fields are used; a repeated path makes Add
    /// throw. With no file, the list stays empty and every remote entry is queued.
    /// </summary>
    private void LoadReslistLocal() {
        Debug.Log("LoadReslistLocal path:" + localResListPath);
        reslistLocal = new Dictionary<string, Item>();
        if (File.Exists(localResListPath)) {
            var sr = new StreamReader(localResListPath);
            while (!sr.EndOfStream) {
                //从文件中读取文件到Reader
                var line = sr.ReadLine(); //取Reader中的内容
                var strs = line.Split(',');
                var item = new Item(strs[0], strs[1]);
                reslistLocal.Add(strs[0], item);
            }
            sr.Close();
        }
        Debug.Log("reslistLocal count in LoadReslistLocal" + reslistLocal.Count);
    }

    private void SaveReslistLocal() {
        Debug.Log("SaveReslistLocal");
        // Deleting first means append mode still produces a fresh file that holds only the current
        // entries.
        if (File.Exists(localResListPath)) {
            File.Delete(localResListPath);
        }
        var sw = new StreamWriter(localResListPath, true, Encoding.GetEncoding("utf-8")); //一定要加true,否则会覆盖原来的数据
        foreach (var item in reslistLocal.Values) {
            sw.WriteLine(item.path + "," + item.md5); //由于一般是把各个变量单元项目写入文件的，所以每次调用WriteLine（）后面都要加一个换行
        }
        sw.Close();
    }

    //not necessary
    //remove no longer existing resources from locallist.
    //add newly added or updated resources to locallist
    void RefreshReslistLocal() {
        // Keeps local entries that still appear remotely, then overwrites them with each
        // downloaded item not in reslistFailed. A failed item keeps its old local md5, or stays
        // absent, so it is queued again on the next run.
        Debug.Log("RefreshReslistLocal");
        var reslistLocalCopy = reslistLocal;
        Debug.Log("reslistLocal coun pre:" + reslistLocal.Count);
        reslistLocal = new Dictionary<string, Item>();
        foreach (var item in reslistLocalCopy.Values) {
            if (reslistRemote.ContainsKey(item.path)) {
                reslistLocal.Add(item.path, item);
            }
        }
        foreach (var item in reslistDownloading) {
            if (!reslistFailed.Contains(item.path)) {
                reslistLocal[item.path] = item;
            }
        }
        Debug.Log("reslistLocal count:" + reslistLocal.Count);
    }

    /// <summary>
    /// The local list must be loaded before DownloadResList, because on a download error the remote
    /// list becomes a copy of it, and then nothing is queued.
    /// </summary>
    private IEnumerator DownloadRes() {
        Debug.Log("DownloadResList");
        //load local reslist
        LoadReslistLocal();
        //download remote reslist
        yield return StartCoroutine(DownloadResList());
        //generate downloading reslist
        GenerateDownloadingResList();
        //real download res
        yield return StartCoroutine(RealDownloadRes());
        //not necessary. remove no longer existing resources from locallist. add newly added or updated resources to locallist
        RefreshReslistLocal();
        //update reslistlocal
        SaveReslistLocal();
    }

    private IEnumerator DownloadResList() {
        var url = resurl + Application.platform + "/reslist.txt";
        Debug.Log(url);
        var www = new WWW(url);
        yield return www;
        if (!String.IsNullOrEmpty(www.error)) {
            Debug.LogError("reslist download error:" + www.error);
            // Copying the local list makes GenerateDownloadingResList find no differences, so this
            // run downloads nothing and saves the same list.
            reslistRemote = new Dictionary<string, Item>(reslistLocal);
            yield break;
        }
        reslistRemote = new Dictionary<string, Item>();
        var arr = www.text.Split('\n');
        for (var i = 0; i < arr.Length; i++) {
            // Lines under five characters, such as blank or trailing ones, are skipped before the
            // split.
            if (arr[i].Length < 5) {
                continue;
            }
            var strs = arr[i].Split(',');
            var path = strs[0];
            var md5 = strs[1];
            var path_ = path.Trim(); //there may be some \r,clear it
            var md5_ = md5.Trim();
            // Only paths containing a dot are kept: "ui/bg.png,AB12" stays and "ui,AB12" is
            // dropped. A duplicate path makes Add throw.
            if (path_.Contains(".")) {
                reslistRemote.Add(path_, new Item(path_, md5_));
            }
        }
    }

    //remote file md5 generated on windows
    //if the res was updated, will the md5 changed on windows?
    private static string GetMD5ByFile(string fileName) {
        // Hashes the whole file and builds uppercase hex, padding each byte to two digits (0x0A
        // gives "0A"). VerifyMd5 compares with ==, so the remote hashes must use the same case to
        // match.
        var file = new FileStream(fileName, FileMode.Open); //fileName为要计算MD5的文件
        var md5 = new MD5CryptoServiceProvider();
        var retVal = md5.ComputeHash(file);
        md5.Clear();
        var fileMd5 = string.Empty;
        for (var i = 0; i < retVal.Length; ++i) {
            fileMd5 += retVal[i].ToString("X").PadLeft(2, '0');
        }
        file.Close();
        return fileMd5;
    }

    private IEnumerator RealDownloadSingleRes(Item item) {
        // The request uses item.path as listed, but SaveFile stores the file under GetFullPath,
        // which adds ".unity3d" if it is missing.
        var url = resurl + Application.platform + "/" + item.path;
        Debug.Log("-" + url);
        var www = new WWW(url);
        yield return www;
        // Runs even after a failed request, so the failure can be recorded in reslistFailed.
        SaveFile(www, item.path);
    }

    private bool IsFileExistInLocal(Item item) {
        var path = GetFullPath(item.path);
        return File.Exists(path);
    }

    /// <summary>
    /// Rehashes the file on every call, so the cost grows with file size.
    /// </summary>
    private bool VerifyMd5(Item item) {
        //Verify Md5
        //maybe we should record all local files's MD5 for better performance
        var localpath = GetFullPath(item.path);
        string localMd5;
        localMd5 = GetMD5ByFile(localpath);
        var remoteMd5 = item.md5;
        Debug.Log("localpath:" + localpath);
        Debug.Log("md5_local:" + localMd5 + ", md5_remote" + remoteMd5);
        return localMd5 == remoteMd5;
    }

    private IEnumerator DownloadSingleRes(Item item) {
        // Short-circuit order matters: the hash is computed only when the file exists, because the
        // FileStream in GetMD5ByFile opens with FileMode.Open.
        if (!IsFileExistInLocal(item) || !VerifyMd5(item)) {
            yield return StartCoroutine(RealDownloadSingleRes(item));
        }
    }

    /// <summary>
    /// Example: persistentDataPath "/data/app", platform Android, path "ui/bg.png" gives
    /// "/data/app/Android/ui/bg.png.unity3d".
    /// </summary>
    private string GetFullPath(string path) {
        var dir = Application.persistentDataPath;
        if (!dir.EndsWith("/")) {
            dir += "/";
        }
        dir = dir + Application.platform + "/";
        var filepath = dir + path;
        if (!filepath.EndsWith(".unity3d")) {
            filepath += ".unity3d";
        }
        return filepath;
    }

    private void SaveFile(WWW www, string path) {
        var realpath = GetFullPath(path);
        //check the path directory exist or not
        var dirpath = realpath.Substring(0, realpath.LastIndexOf("/"));
        if (!Directory.Exists(dirpath)) {
            Directory.CreateDirectory(dirpath);
        }
        // A successful response overwrites any existing file; an error leaves the old file in
        // place and marks the path as failed.
        if (www.error == null || string.Empty == www.error) {
            Debug.Log(realpath);
            using (var stream = File.Create(realpath)) {
                var bytes = www.bytes;
                stream.Write(bytes, 0, bytes.Length);
            }
        }
        else {
            Debug.LogError("www is empty. url:" + www.url);
            if (reslistFailed != null) {
                reslistFailed.Add(path);
            }
        }
    }

    private void OnGUI() {
    }

    public bool HasResouce(string path) {
        return true;
    }

    /// <summary>
    /// Resolves the path with GetFullPath and caches each bundle that opens. It returns null when
    /// the bundle is missing, has no main asset, or that asset is not a T, because the "as" cast
    /// fails. A failed open is not cached, so it is retried on the next call.
    /// </summary>
    public T Load<T>(string path) where T : UnityEngine.Object {
        var fullPath = GetFullPath(path);
        AssetBundle assetBundle = null;
        if (loadedResArray.ContainsKey(fullPath)) {
            assetBundle = loadedResArray[fullPath];
        }
        else {
            assetBundle = AssetBundle.LoadFromFile(fullPath);
            if (null != assetBundle) {
                loadedResArray.Add(fullPath, assetBundle);
            }
        }
        if (null == assetBundle || null == assetBundle.mainAsset) {
            Debuger.LogWarning("Load Resource(" + path + ") failed. RemoteResourceManager.Load");
            return null;
        }
        return assetBundle.mainAsset as T;
    }
}
