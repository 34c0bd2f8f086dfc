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
    String channelText = "0";
    String loopText = "False";
    String audioname = "Audios/bgm03";
    void OnGUI()
    {
        int x = 0;
        audioname = GUI.TextField(new Rect(0,0,100,30),audioname);
        // The boxes keep their text while it is typed; text that is not a whole number, including
        // an empty box, keeps the previous channel; the number is cast straight to a channel value.
        channelText = GUI.TextArea(new Rect(0, 40, 100, 30), channelText);
        int parsedChannel;
        if (Int32.TryParse(channelText, out parsedChannel))
            channel = parsedChannel;
        // Only "True" or "False" in any case is accepted; any other text keeps the previous value.
        loopText = GUI.TextField(new Rect(120, 40, 100, 30), loopText);
        bool parsedLoop;
        if (Boolean.TryParse(loopText, out parsedLoop))
            loop = parsedLoop;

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
