// Replacement for NGUI's UIPlaySound (see NGUITools.cs): plays its clip through an audio source of its object.
using UnityEngine;

public class UIPlaySound : MonoBehaviour
{
    public AudioClip audioClip;

    public void Play()
    {
        if (audioClip == null) return;
        AudioSource source = GetComponent<AudioSource>();
        if (source == null) source = gameObject.AddComponent<AudioSource>();
        source.clip = audioClip;
        source.Play();
    }
}
