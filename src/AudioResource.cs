using UnityEngine;

/// <summary>
/// Audio bundle resource that reads its main asset as an AudioClip; the result is null when the
/// resource isn't loaded or the asset isn't a clip.
/// </summary>
public class AudioResource : AssemblyResource
{
    public AudioResource()
    {
    }

    public AudioClip GetClip()
    {
        return mainData as AudioClip;
    }
}
