using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Plays the game's sounds by name (clips from Resources) on a pool of AudioSources that survives
/// scene loads; music has its own. All are muted while GameSettings has sounds off.
/// </summary>
public static class AudioController
{
    static GameObject holder;
    static AudioSource music;
    static List<AudioSource> voices = new List<AudioSource>();
    static List<AudioSource> paused = new List<AudioSource>();
    static float soundsVolume = 1f;
    static Tween sequence;
    static float sequenceEnd;

    static void Init()
    {
        if (holder == null)
        {
            holder = new GameObject("AudioController");
            Object.DontDestroyOnLoad(holder);
            music = holder.AddComponent<AudioSource>();
            music.loop = true;
            voices.Clear();
            paused.Clear();
        }
    }

    static AudioSource Voice()
    {
        Init();
        foreach (AudioSource v in voices)
        {
            if (!v.isPlaying && !paused.Contains(v))
                return v;
        }
        AudioSource voice = holder.AddComponent<AudioSource>();
        voices.Add(voice);
        return voice;
    }

    static AudioSource Play(string name, bool loop)
    {
        AudioSource voice = Voice();
        voice.clip = Resources.Load<AudioClip>(name);
        voice.loop = loop;
        voice.volume = soundsVolume;
        voice.mute = !GameSettings.IsSoundsEnabled();
        voice.Play();
        return voice;
    }

    /// <summary>
    /// Returns the clip's length, for the caller to wait until it ends.
    /// </summary>
    public static float PlaySound(string name)
    {
        return Play(name, false).clip.length;
    }

    /// <summary>
    /// Plays names[index] and then the following names one after another; returns their total length.
    /// </summary>
    public static float PlaySound(string[] names, int index)
    {
        float length = PlaySound(names[index]);
        if (index + 1 < names.Length)
        {
            sequence = DOVirtual.DelayedCall(length, () => PlaySound(names, index + 1));
            for (int i = index + 1; i < names.Length; i++)
                length += Resources.Load<AudioClip>(names[i]).length;
            sequenceEnd = Time.time + length;
        }
        return length;
    }

    public static void PlaySoundLoop(string name)
    {
        Play(name, true);
    }

    public static void StopSound(string name)
    {
        foreach (AudioSource v in voices)
        {
            if (v.clip != null && v.clip.name == name)
            {
                v.Stop();
                paused.Remove(v);
            }
        }
    }

    public static void PlayMusic(string name)
    {
        Init();
        if (music.isPlaying && music.clip != null && music.clip.name == name)
            return;
        music.clip = Resources.Load<AudioClip>(name);
        music.mute = !GameSettings.IsSoundsEnabled();
        music.Play();
    }

    public static void SetMusicVolume(float volume)
    {
        Init();
        music.volume = volume;
    }

    public static void SetSoundsVolume(float volume)
    {
        soundsVolume = volume;
        foreach (AudioSource v in voices)
            v.volume = volume;
    }

    /// <summary>
    /// Stops the sounds still playing (and the rest of a sequence); with loops, the looping ones too.
    /// Music goes on.
    /// </summary>
    public static void Release(bool loops = false)
    {
        if (sequence != null)
            sequence.Kill();
        sequence = null;
        sequenceEnd = 0;
        foreach (AudioSource v in voices)
        {
            if (loops || !v.loop)
            {
                v.Stop();
                paused.Remove(v);
            }
        }
    }

    /// <summary>
    /// Seconds until the sounds playing now (and a sequence) end; looping sounds are not counted.
    /// </summary>
    public static float GetSoundsEndTime()
    {
        float end = Mathf.Max(0, sequenceEnd - Time.time);
        foreach (AudioSource v in voices)
        {
            if ((v.isPlaying || paused.Contains(v)) && !v.loop)
                end = Mathf.Max(end, v.clip.length - v.time);
        }
        return end;
    }

    /// <summary>
    /// Pauses or resumes everything, music included (while an ad covers the game).
    /// </summary>
    public static void Pause(bool pause)
    {
        PauseStreams(pause);
        if (music != null)
            Pause(new[] { music }, pause);
    }

    /// <summary>
    /// Pauses or resumes the sounds, not the music (the pause menus).
    /// </summary>
    public static void PauseStreams(bool pause)
    {
        Pause(voices, pause);
    }

    static void Pause(IEnumerable<AudioSource> sources, bool pause)
    {
        foreach (AudioSource s in sources)
        {
            if (pause && s.isPlaying)
            {
                s.Pause();
                paused.Add(s);
            }
            else if (!pause && paused.Remove(s))
                s.UnPause();
        }
    }
}
