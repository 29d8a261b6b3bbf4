using System.Collections.Generic;
using DG.Tweening;
using FenveFen;
using UnityEngine;

/// <summary>
/// Plays sounds and music from Resources on sources held by one object kept through scene loads.
/// Sounds play only while enabled in GameSettings, music likewise; lengths are returned either way.
/// </summary>
public static class AudioController
{
    static GameObject holder;
    static AudioSource music;
    static readonly List<AudioSource> sounds = new List<AudioSource>();
    // Clips of a PlaySound(names) still to start.
    static readonly List<Tween> queued = new List<Tween>();

    static void Init()
    {
        // Made again when the kept object was destroyed (e.g. by a reset).
        if (holder != null)
            return;
        holder = new GameObject("AudioController");
        Object.DontDestroyOnLoad(holder);
        music = holder.AddComponent<AudioSource>();
        music.loop = true;
        sounds.Clear();
        queued.Clear();
    }

    static float Length(AudioClip clip)
    {
        return clip != null ? clip.length : 0;
    }

    public static float PlaySound(string name, bool loop = false)
    {
        Init();
        AudioClip clip = Resources.Load<AudioClip>(name);
        if (clip != null && GameSettings.IsSoundsEnabled())
        {
            AudioSource source = sounds.Find(s => !s.isPlaying);
            if (source == null)
            {
                source = holder.AddComponent<AudioSource>();
                sounds.Add(source);
            }
            source.clip = clip;
            source.loop = loop;
            source.Play();
        }
        return Length(clip);
    }

    /// <summary>
    /// Plays the clips one after another with pause seconds between them; returns the whole length.
    /// </summary>
    public static float PlaySound(string[] names, float pause = 0)
    {
        float time = 0;
        for (int i = 0; i < names.Length; i++)
        {
            string name = names[i];
            if (i == 0)
            {
                time = PlaySound(name);
                continue;
            }
            time += pause;
            queued.Add(DOVirtual.DelayedCall(time, () => PlaySound(name)));
            time += Length(Resources.Load<AudioClip>(name));
        }
        return time;
    }

    /// <summary>
    /// Loops the track in place of the one playing; the same track keeps playing.
    /// </summary>
    public static void PlayMusic(string name)
    {
        Init();
        if (music.isPlaying && music.clip.name == name)
            return;
        music.Stop();
        music.clip = Resources.Load<AudioClip>(name);
        if (music.clip != null && GameSettings.IsMusicEnabled())
            music.Play();
    }

    public static void ReleaseStreams()
    {
        Init();
        foreach (Tween tween in queued)
            tween.Kill();
        queued.Clear();
        foreach (AudioSource source in sounds)
            source.Stop();
    }

    public static void Release()
    {
        ReleaseStreams();
        music.Stop();
    }
}
