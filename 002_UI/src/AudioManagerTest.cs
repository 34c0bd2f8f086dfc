using System;
using UnityEngine;
using UnityEngine.SceneManagement;
/// <summary>
/// Debug screen driven by OnGUI, which Unity may call several times per frame, so every field is
/// re-read from its text box on each call.
/// </summary>
public class AudioManagerTest : MonoBehaviour {
    int channel;
    bool loop;
    String audioname = "Audios/bgm03";
    void OnGUI()
    {
        int x = 0;
        audioname = GUI.TextField(new Rect(0,0,100,30),audioname);
        // Int32.Parse throws on any text that is not a whole number, including an empty box, which
        // aborts the rest of this OnGUI pass; the number is cast straight to a channel value.
        channel = Int32.Parse(GUI.TextArea(new Rect(0, 40, 100, 30), channel.ToString()));
        // Boolean.Parse accepts only "True" or "False" in any case; any other text throws.
        loop = Boolean.Parse(GUI.TextField(new Rect(120, 40, 100, 30), loop.ToString()));

        if (GUI.Button(new Rect(x,200,100,100), "play normal"))
        {
            AudioManager.me.Play(audioname,(AudioManager.ChannelName)channel,loop,false);
        }
        x += 100;
        if (GUI.Button(new Rect(x, 200, 100, 100), "stop all"))
        {
            AudioManager.me.StopAll();
        }
        x += 100;
        if (GUI.Button(new Rect(x, 200, 100, 100), "Donot Destroythis"))
        {
            DontDestroyOnLoad(this.gameObject);
        }
        x += 100;
        if (GUI.Button(new Rect(x, 200, 100, 100), "SwitchScene"))
        {
            SceneManager.LoadSceneAsync("BattleScene019");
        }
        x += 100;
        if (GUI.Button(new Rect(x, 200, 100, 100), "download all"))
        {
            RemoteResourceManager.me.StartDownload();
        }
    }
}
