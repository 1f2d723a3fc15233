using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the game's sounds through one AudioSource. player.Awake calls Init at every scene load; the
/// source goes with the old scene, so Init makes it again then.
/// </summary>
public class SoundManager
{
    public static readonly SoundManager Instance = new SoundManager();
    AudioSource 音源;
    readonly Dictionary<SoundName, AudioClip> 音效 = new Dictionary<SoundName, AudioClip>();

    public void Init()
    {
        if (音源 != null)
        {
            return;
        }
        音源 = new GameObject("SoundManager").AddComponent<AudioSource>();
        foreach (SoundName name in Enum.GetValues(typeof(SoundName)))
        {
            音效[name] = Resources.Load<AudioClip>("Sound/" + name);
        }
    }

    public void PlayEffect(SoundName name, float 音量 = 1)
    {
        音源.PlayOneShot(音效[name], 音量);
    }
}
