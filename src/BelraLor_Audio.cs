/*
 * Plays the BGM and sound effects loaded from Resources by name. Volumes run from 0 to 100; the BGM
 * fades in, out or to a new level over a number of frames counted in Update.
 */
using System.Collections.Generic;
using UnityEngine;

public class BelraLor_Audio : SingletonMonoBehaviour<BelraLor_Audio>
{
    public int bgmVolume = 100;
    public int soundVolume = 100;

    private AudioSource bgmSource;
    private AudioSource seSource;
    private string bgmName = "";
    private Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();

    // フェード : fadeLevel が fadeTarget へ fadeStep ずつ近づく (0 - 1)
    private float fadeLevel = 1.0f;
    private float fadeTarget = 1.0f;
    private float fadeStep;
    private bool stopAfterFade;

    public void Awake()
    {
        if (this != BelraLor_Audio.Instance)
        {
            Destroy(this);
            return;
        }
        bgmSource = gameObject.AddComponent<AudioSource>();
        bgmSource.loop = true;
        seSource = gameObject.AddComponent<AudioSource>();
    }

    void Update()
    {
        if (fadeLevel != fadeTarget)
        {
            if (fadeLevel < fadeTarget)
            {
                fadeLevel = (fadeLevel + fadeStep < fadeTarget) ? fadeLevel + fadeStep : fadeTarget;
            }
            else
            {
                fadeLevel = (fadeLevel - fadeStep > fadeTarget) ? fadeLevel - fadeStep : fadeTarget;
            }
            if (fadeLevel == fadeTarget && stopAfterFade)
            {
                StopBGM();
            }
        }
        bgmSource.volume = bgmVolume / 100f * fadeLevel;
    }

    private AudioClip GetClip(string name)
    {
        if (!clips.ContainsKey(name))
        {
            clips[name] = Resources.Load(name) as AudioClip;
        }
        return clips[name];
    }

    private void StartFade(float target, int frames)
    {
        fadeTarget = target;
        fadeStep = System.Math.Abs(target - fadeLevel) / (frames > 0 ? frames : 1);
        stopAfterFade = false;
    }

    public void SetBGMVolume(int volume)
    {
        bgmVolume = volume < 0 ? 0 : (volume > 100 ? 100 : volume);
        bgmSource.volume = bgmVolume / 100f * fadeLevel;
    }

    public void SetSEVolume(int volume)
    {
        soundVolume = volume < 0 ? 0 : (volume > 100 ? 100 : volume);
    }

    public void PlaySE(string name)
    {
        AudioClip clip = GetClip(name);
        if (clip != null && soundVolume > 0)
        {
            seSource.PlayOneShot(clip, soundVolume / 100f);
        }
    }

    public void PlaySE(int n)
    {
        PlaySE("se" + n.ToString("00"));
    }

    /// <summary>
    /// Plays name from the start, fading in over frames (0 plays at full level at once). Asking for
    /// the BGM already playing only restarts the fade.
    /// </summary>
    public void PlayBGM(string name, int frames)
    {
        if (NowPlayMusic(name))
        {
            bgmSource.clip = GetClip(name);
            bgmName = name;
            fadeLevel = frames > 0 ? 0 : 1.0f;
            bgmSource.volume = bgmVolume / 100f * fadeLevel;
            bgmSource.Play();
        }
        StartFade(1.0f, frames);
    }

    public void PlayBGMFadIn(string name, int frames)
    {
        PlayBGM(name, frames);
    }

    public void StopBGM()
    {
        bgmSource.Stop();
        bgmName = "";
        stopAfterFade = false;
    }

    public void StopBGMFadOut(int frames)
    {
        StartFade(0, frames);
        stopAfterFade = true;
    }

    public void SetBGMVolumeVolume(int volume, int frames)
    {
        StartFade(volume / 100f, frames);
    }

    /// <summary>
    /// Whether playing name would change what plays now.
    /// </summary>
    public bool NowPlayMusic(string name)
    {
        return !(bgmSource.isPlaying && bgmName == name);
    }
}
