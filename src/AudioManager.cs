/*
 * Plays named audio clips on eight child AudioSource channels: one per ChannelName, plus an eighth
 * that has no enum name. Clips come from Resources, from a local cache, or from a downloaded
 * bundle resource. Public entry points run Initialize lazily; it keeps a single AudioListener on
 * this object, builds the channels with their preset volumes and subscribes dataLoaded to
 * ResourceDownManager. A clip that has not been downloaded yet does not play; once the download
 * finishes, dataLoaded caches it and replays it for the first visible panel registered through
 * PlayRegistPanel. The names array records what each channel was last asked to play, for
 * IsPlaying.
 */
using System;
using System.Collections.Generic;
using BattleClient;
using UI;
using UnityEngine;

/// <summary>
/// 音乐播放管理
/// </summary>
public class AudioManager : SingletonMonoBehaviour<AudioManager>
{
    #region fields

    /// <summary>
    /// 是否初始化
    /// </summary>
    private bool init = false;

    /// <summary>
    /// 通道
    /// </summary>
    private AudioSource[] channels = new AudioSource[8];

    /// <summary>
    /// 当前正在播的音乐
    /// </summary>
    private string[] names = new string[8];

    /// <summary>
    /// 通道分贝音量
    /// </summary>
    private float[] volumns = new float[] { 0.4f, 10f, 1f, 10f, 1f, 1f, 0.5f, 0.5f};

    /// <summary>
    /// Clip cache keyed by the name given to GetClip or dataLoaded; it is filled by Resources loads
    /// and finished downloads, and emptied by Initialize and RemoveAll.
    /// </summary>
    Dictionary<string, AudioClip> m_mapAudioClips = new Dictionary<string, AudioClip>();
    /// <summary>
    /// For each audio name as given to Play, the panels that asked for it, with the channel and
    /// loop to use when its download completes.
    /// </summary>
    Dictionary<string, Dictionary<PanelID, AudioRegeditPanel>> m_mapRegistPanels = new Dictionary<string, Dictionary<PanelID, AudioRegeditPanel>>();
    /// <summary>
    /// 音频通道
    /// </summary>
    public enum ChannelName
    {
        /// <summary>
        /// Each value is an index into channels, names and volumns, so index 7 exists in those
        /// arrays but has no name here.
        /// </summary>
        BgMusic = 0,
        Dialogue = 1,
        Sound = 2,
        Cutin = 3,
        SkillSound = 4,
        TiShi = 5,
        KOF = 6,
    }



    /// <summary>
    /// Last value given to SetPitch, applied to SkillSound and KOF whenever PlayAudioClip starts a
    /// clip on them.
    /// </summary>
    private float pitch = 1f;

    #endregion

    #region methods

    /// <summary>
    /// 初始化
    /// </summary>
    private void Initialize()
    {
        /************************************************************************/
        /*                      设置多个Listen会导致重复播放音频                 */
        /************************************************************************/
        var mainListener = FindObjectsOfType<AudioListener>();
        // Every listener found is destroyed before one is added below, so only this manager's
        // listener is left.
        foreach (var listener in mainListener)
        {
            Destroy(listener);
        }
        this.gameObject.AddComponent<AudioListener>();
        /************************************************************************/

        for (int i = 0; i < 8; i++)
        {
            // Channel i takes its starting volume from volumns[i]; the loop bound of 8 matches the
            // size of both arrays.
            this.channels[i] = this.CreateChannel(i);
            this.channels[i].volume = this.volumns[i];
        }

        // Once this is set, no public method calls Initialize again, so the cache clearing and the
        // event subscription below run once per component.
        this.init = true;

        //清除缓存的音乐文件
        m_mapAudioClips.Clear();
        m_mapRegistPanels.Clear();
        Singleton<ResourceDownManager>.me.addEvent(dataLoaded);
    }

    /// <summary>
    /// Stops every channel and resets playback; compare StopAllMusic, which pauses instead.
    /// </summary>
    public void StopAll()
    {
        if (!this.init)
        {
            this.Initialize();
        }

        foreach (var channel in this.channels)
        {
            channel.Stop();
        }
    }

    /// <summary>
    /// Takes effect at once only on SkillSound, and only while it is playing; KOF, or a stopped
    /// SkillSound, picks the value up on its next PlayAudioClip. Before initialization the slot is
    /// null, so only the field is stored.
    /// </summary>
    public void SetPitch(float pitch)
    {
        this.pitch = pitch;
        if (this.channels[4] != null)
        {
            if (this.channels[4].isPlaying)
            {
                this.channels[4].pitch = pitch;
            }
        }
    }

    /// <summary>
    /// Pauses every channel rather than stopping it, so each keeps its clip and position; a later
    /// Play on a channel stops that source before starting the new clip.
    /// </summary>
    public void StopAllMusic()
    {
        if (!this.init)
        {
            this.Initialize();
        }

        for (int i = 0; i < this.channels.Length; i++)
        {
            this.channels[i].Pause();
        }
    }

    public void StopChannel(ChannelName channel)
    {
        if (!this.init)
        {
            this.Initialize();
        }

        this.channels[(int)channel].Stop();
    }

    /// <summary>
    /// Finds the clip one of three ways: a name under a bundle sub-directory goes to GetClip with
    /// the short bundle name, bIsUsePool uses GetClip's cached Resources path, and otherwise the
    /// clip comes from Resources.Load without caching. A null clip plays nothing and leaves names
    /// unchanged.
    /// </summary>
    public void Play(
        string name, ChannelName channel = ChannelName.BgMusic,
        bool loop = false, bool bIsUsePool = false
        )
    {
        if (!this.init)
        {
            this.Initialize();
        }

        // While a BattleClientDebug instance exists, the music and sound settings are not checked.
        if (BattleClientDebug.GetInstance() == null)
        {
            if (!GameData.Ins.canMusicPlay && channel == ChannelName.BgMusic)
                return;

            if (!GameData.Ins.canSoundPlay && channel != ChannelName.BgMusic)
                return;
        }

        // The check always looks at the BgMusic channel, whatever channel was requested, so a name
        // already playing there returns here for every channel.
        if (SingletonMonoBehaviour<AudioManager>.me.IsPlaying(AudioManager.ChannelName.BgMusic, name))
        {
            return;
        }

        AudioClip clipAudio = null;
        string strAudioBundleName = string.Empty;
        if (IsDownLoadAudioName(name, out strAudioBundleName))
        {
            clipAudio = this.GetClip(strAudioBundleName, true);
        }
        else if(bIsUsePool)
        {
            clipAudio = this.GetClip(name, false);
        }
        else
        {
            clipAudio = Resources.Load<AudioClip>(name);
        }

        this.PlayAudioClip(clipAudio, channel, loop);
        if (clipAudio != null)
        {
            // Replaces the GameObject name that PlayAudioClip stored, so IsPlaying compares
            // against the requested name.
            this.names[(int)channel] = name;
        }
    }

    /// <summary>
    /// Records only the first request for each name and panel pair, then plays at once; a later
    /// call for the same pair keeps the original channel and loop. If the clip is still
    /// downloading, ProcessDownLoadClip uses this record to start it later.
    /// </summary>
    public void PlayRegistPanel(
        string strName, PanelID eID, 
        ChannelName eChannel = ChannelName.BgMusic,
        bool loop = false)
    {
        Debuger.Log("PlayRegistPanel:eID(" + eID.ToString() + ")");
        Dictionary<PanelID, AudioRegeditPanel> mapPanels = null;
        if (!m_mapRegistPanels.TryGetValue(strName, out mapPanels))
        {
            mapPanels = new Dictionary<PanelID, AudioRegeditPanel>();
            m_mapRegistPanels.Add(strName, mapPanels);
        }

        if (!mapPanels.ContainsKey(eID))
        {
            AudioRegeditPanel RegPanel = new AudioRegeditPanel();
            RegPanel.m_ePanelID = eID;
            RegPanel.m_eChannel = eChannel;
            RegPanel.m_bLoop = loop;
            mapPanels.Add(eID, RegPanel);
        }
        Play(strName, eChannel, loop);
    }

    private void PlayAudioClip(AudioClip audioClip, ChannelName channel, bool loop)
    {
        if (audioClip == null)
            return;

        AudioSource asChannel = this.channels[(int)channel];

        asChannel.Stop();
        asChannel.clip = audioClip;
        asChannel.loop = loop;
        asChannel.Play();

        // Stores this component's GameObject name, not the clip name; Play then replaces it with
        // the requested name.
        this.names[(int)channel] = this.name;

        // No other code sets pitch on the other channels, so they keep their initial pitch.
        if (channel == ChannelName.SkillSound || channel == ChannelName.KOF)
        {
            asChannel.pitch = this.pitch;
        }
    }

    /// <summary>
    /// Returns false before initialization (null slot), and when the channel has no clip or is not
    /// playing; otherwise it returns true only when the recorded name equals name by
    /// string.CompareTo.
    /// </summary>
    public bool IsPlaying(ChannelName channel, string name)
    {
        if (this.channels[(int)channel] == null)
            return false;

        if (this.channels[(int)channel].clip == null)
            return false;

        if (this.channels[(int)channel].isPlaying == false)
            return false;

        if (this.names[(int)channel].CompareTo(name) == 0)
            return true;

        return false;
    }

    /// <summary>
    /// 创建通道
    /// </summary>
    private AudioSource CreateChannel(int channel)
    {
        GameObject goChannel = new GameObject();
        // Each channel is named by its index and placed at the manager's local origin with
        // identity rotation and unit scale, so every channel sits at the manager's position.
        goChannel.name = channel.ToString();

        goChannel.transform.parent = this.transform;
        goChannel.transform.localScale = Vector3.one;
        goChannel.transform.localPosition = Vector3.zero;
        goChannel.transform.localRotation = Quaternion.identity;

        AudioSource asChannel = goChannel.AddComponent<AudioSource>();

        return asChannel;
    }

    /// <summary>
    /// Maps a full audio name to a bundle name, and only when bundles are in use. Worked case: with
    /// prefix P and sub-directory D, the name P+D+"/clip" matches strPath P+D, Substring skips that
    /// plus one separator character to leave "clip", and the result is "D/clip". If the remainder
    /// still contains "/", the loop tries the next sub-directory.
    /// </summary>
    private bool IsDownLoadAudioName(string strAudioName, out string strAudioBundleName)
    {
        strAudioBundleName = string.Empty;
        if (!ResourceLoadConfig.IsUseBundle())
        {
            return false;
        }

        string strPrefix = ResourceLoadConfig.s_mapPrefix[ResourceLoadType.Audio];
        for (int i = 0; i < ResourceLoadConfig.AUDIO_SUB_DIR_ARRAY.Length; ++i)
        {
            string strPath = strPrefix + ResourceLoadConfig.AUDIO_SUB_DIR_ARRAY[i];
            if (strAudioName.StartsWith(strPath))
            {
                string strName = strAudioName.Substring(strPath.Length + 1);
                if (!strName.Contains("/"))
                {
                    strAudioBundleName = ResourceLoadConfig.AUDIO_SUB_DIR_ARRAY[i] + "/" + strName;
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Returns a cached clip when one is present. On a miss, the download path returns the
    /// resource's clip only once readyToUse is true and does not cache it, because dataLoaded does
    /// that. The Resources path caches whatever it loads, null included, so a null entry is loaded
    /// again on the next call.
    /// </summary>
    public AudioClip GetClip(string strName, bool bIsDownLoad = false)
    {
        AudioClip clipAudio = null;
        if (!string.IsNullOrEmpty(strName))
        {
            m_mapAudioClips.TryGetValue(strName, out clipAudio);
            if (clipAudio == null)
            {
                if (bIsDownLoad)
                {
                    AudioResource resAudio = Singleton<ResourceDownManager>.me.getResource(ResourceLoadType.Audio, strName) as AudioResource;
                    if (resAudio.readyToUse())
                    {
                        clipAudio = resAudio.GetClip();
                    }
                }
                else
                {
                    ///加载系统资源
                    clipAudio = Resources.Load<AudioClip>(strName);
                    AudioClipsAdd(strName, clipAudio);
                }
            }
        }
        else
        {
            Debuger.LogWarning("getClip:strName(" + strName + ")");
        }
        return clipAudio;
    }

    /// <summary>
    /// Handler subscribed in Initialize. For audio resources it caches the finished clip under
    /// strName and then replays it for a registered panel; other resource types are ignored.
    /// </summary>
    public void dataLoaded(ResourceLoadType type, string strName)
    {
        ///声音资源下载完成
        if (type == ResourceLoadType.Audio)
        {
            AudioResource resAudio = Singleton<ResourceDownManager>.me.getResource(ResourceLoadType.Audio, strName) as AudioResource;
            AudioClip clipAudio = resAudio.GetClip();
            if (clipAudio != null)
            {
                AudioClipsAdd(strName, clipAudio);

                ProcessDownLoadClip(clipAudio, strName);
            }
            else
            {
                Debug.LogWarning("Error AudioManager.dataLoaded:" + strName);
            }
        }
    }

    /// <summary>
    /// 处理下载
    /// </summary>
    private void ProcessDownLoadClip(AudioClip clipAudio, string strName)
    {
        // Registrations are keyed by the name given to Play, so the audio prefix is put back in
        // front of strName before the lookup.
        string strPrefix = ResourceLoadConfig.s_mapPrefix[ResourceLoadType.Audio];
        string strAudioFullName = strPrefix + strName;
        if (m_mapRegistPanels.ContainsKey(strAudioFullName))
        {
            Dictionary<PanelID, AudioRegeditPanel> mapPanels = m_mapRegistPanels[strAudioFullName];
            // Only the first registered panel that is visible gets playback, with its own channel
            // and loop; Play then resolves the name again through its usual path.
            foreach(AudioRegeditPanel RegisterPanel in mapPanels.Values)
            {
                if(PanelManage.me.getPanelById(RegisterPanel.m_ePanelID).IsVisible())
                {
                    Play(strAudioFullName, RegisterPanel.m_eChannel, RegisterPanel.m_bLoop);
                    break;
                }
            }
        }
    }

    private void AudioClipsAdd(string strName, AudioClip tempClip)
    {
        if (m_mapAudioClips.ContainsKey(strName))
        {
            m_mapAudioClips[strName] = tempClip;
        }
        else
        {
            m_mapAudioClips.Add(strName, tempClip);
        }
    }

    /// <summary>
    /// Empties only the clip cache; panel registrations and the channels themselves stay as they
    /// are, and clips load again when next requested.
    /// </summary>
    public void RemoveAll()
    {
        m_mapAudioClips.Clear();
    }

    #endregion
}

/// <summary>
/// One panel's request to hear a clip, holding the channel and loop that ProcessDownLoadClip uses
/// when the download completes.
/// </summary>
public class AudioRegeditPanel
{
    public PanelID m_ePanelID;

    public AudioManager.ChannelName m_eChannel;

    public bool m_bLoop;
}
