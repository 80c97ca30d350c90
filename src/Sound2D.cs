using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the registered clips on one hidden object kept across scene loads. Each sound belongs to
/// the effects or the music channel, and the channel's volume, saved between runs, applies to it.
/// </summary>
public static class Sound2D
{
    public enum AudioType
    {
        SFX,
        Music
    }

    private class Sound
    {
        public AudioSource Source;
        public AudioType Type;
    }

    private const string SOUND_VOLUME_KEY = "Sound2D_SoundVolume";
    private const string MUSIC_VOLUME_KEY = "Sound2D_MusicVolume";

    private static GameObject _root;
    private static Dictionary<string, Sound> _sounds = new Dictionary<string, Sound>();
    private static Dictionary<AudioClip, Sound> _clipSounds = new Dictionary<AudioClip, Sound>();
    private static float _soundVolume;
    private static float _musicVolume;

    /// <summary>
    /// Every GameSound calls this from Awake, so only the first call, or the first after the
    /// object was lost, builds anything.
    /// </summary>
    public static void Init()
    {
        if (_root != null) return;

        _root = new GameObject("Sound2D");
        Object.DontDestroyOnLoad(_root);
        _sounds.Clear();
        _clipSounds.Clear();
        // Volumes are kept as whole percents; both start on.
        _soundVolume = StorageManager.LoadInt(SOUND_VOLUME_KEY, 100) / 100f;
        _musicVolume = StorageManager.LoadInt(MUSIC_VOLUME_KEY, 100) / 100f;
    }

    public static float SoundVolume
    {
        get { return _soundVolume; }
        set
        {
            _soundVolume = value;
            StorageManager.Save(SOUND_VOLUME_KEY, Mathf.RoundToInt(value * 100));
            ApplyVolume(AudioType.SFX);
        }
    }

    public static float MusicVolume
    {
        get { return _musicVolume; }
        set
        {
            _musicVolume = value;
            StorageManager.Save(MUSIC_VOLUME_KEY, Mathf.RoundToInt(value * 100));
            ApplyVolume(AudioType.Music);
        }
    }

    /// <summary>
    /// A key added again keeps its source and takes the new clip.
    /// </summary>
    public static void AddSound(string key, AudioClip clip, AudioType type)
    {
        Init();
        Sound sound;
        if (!_sounds.TryGetValue(key, out sound))
        {
            sound = CreateSound(type);
            _sounds.Add(key, sound);
        }
        sound.Type = type;
        sound.Source.clip = clip;
    }

    /// <summary>
    /// Unknown keys are ignored.
    /// </summary>
    public static void Play(string key, bool loop, float delay)
    {
        Sound sound;
        if (_root != null && _sounds.TryGetValue(key, out sound))
        {
            Play(sound, loop, delay);
        }
    }

    /// <summary>
    /// Plays a clip that has no key, on a source kept for that clip.
    /// </summary>
    public static void Play(AudioClip clip, AudioType type, bool loop, float delay)
    {
        if (clip == null) return;
        Init();
        Sound sound;
        if (!_clipSounds.TryGetValue(clip, out sound))
        {
            sound = CreateSound(type);
            sound.Source.clip = clip;
            _clipSounds.Add(clip, sound);
        }
        Play(sound, loop, delay);
    }

    public static void Stop(string key)
    {
        Sound sound;
        if (_root != null && _sounds.TryGetValue(key, out sound))
        {
            sound.Source.Stop();
        }
    }

    private static Sound CreateSound(AudioType type)
    {
        Sound sound = new Sound();
        sound.Type = type;
        sound.Source = _root.AddComponent<AudioSource>();
        return sound;
    }

    private static float GetVolume(AudioType type)
    {
        return type == AudioType.Music ? _musicVolume : _soundVolume;
    }

    private static void Play(Sound sound, bool loop, float delay)
    {
        // A muted channel plays nothing.
        float volume = GetVolume(sound.Type);
        if (volume <= 0f || sound.Source.clip == null) return;

        sound.Source.loop = loop;
        sound.Source.volume = volume;
        if (delay > 0f)
        {
            sound.Source.PlayDelayed(delay);
        }
        else
        {
            sound.Source.Play();
        }
    }

    /// <summary>
    /// Sets the channel's volume on its sources and stops them when it is muted.
    /// </summary>
    private static void ApplyVolume(AudioType type)
    {
        if (_root == null) return;
        float volume = GetVolume(type);
        foreach (Sound sound in AllSounds())
        {
            if (sound.Type != type) continue;
            sound.Source.volume = volume;
            if (volume <= 0f) sound.Source.Stop();
        }
    }

    private static IEnumerable<Sound> AllSounds()
    {
        foreach (Sound sound in _sounds.Values) yield return sound;
        foreach (Sound sound in _clipSounds.Values) yield return sound;
    }
}
