using UnityEngine;

/// <summary>
/// GameSound class.
/// </summary>
public class GameSound : MonoBehaviour
{
    /// <summary>
    /// Play the specified soundId and delay.
    /// </summary>
    /// <param name="soundId">Sound identifier.</param>
    /// <param name="delay">Delay.</param>
    public static void Play(string soundId, float delay = 0f, bool loop = false)
    {
        // Sound2D.Play takes loop before delay, the reverse of this method's order.
        Sound2D.Play(soundId, loop, delay);
    }

    /// <summary>
    /// Stop the specified soundId.
    /// </summary>
    /// <param name="soundId">Sound identifier.</param>
    public static void Stop(string soundId)
    {
        Sound2D.Stop(soundId);
    }

    /// <summary>
    /// Sets the sound volume.
    /// </summary>
    /// <param name="on">If set to <c>true</c> on.</param>
    public static void SetSoundVolume(bool on)
    {
        // Only 0 or 1 is ever set here; the getters treat any positive volume as on.
        if (on)
            Sound2D.SoundVolume = 1.0f;
        else
            Sound2D.SoundVolume = 0.0f;
    }

    /// <summary>
    /// Sets the music volume.
    /// </summary>
    /// <param name="on">If set to <c>true</c> on.</param>
    public static void SetMusicVolume(bool on)
    {
        if (on)
            Sound2D.MusicVolume = 1.0f;
        else
            Sound2D.MusicVolume = 0.0f;
    }

    /// <summary>
    /// Gets the sound volume.
    /// </summary>
    /// <returns><c>true</c>, if sound volume was gotten, <c>false</c> otherwise.</returns>
    public static bool GetSoundVolume()
    {
        // Any volume above zero counts as on.
        return Sound2D.SoundVolume > 0.0f ? true : false;
    }

    /// <summary>
    /// Gets the music volume.
    /// </summary>
    /// <returns><c>true</c>, if music volume was gotten, <c>false</c> otherwise.</returns>
    public static bool GetMusicVolume()
    {
        return Sound2D.MusicVolume > 0.0f ? true : false;
    }

    protected void Awake()
    {
        // Sound2D must be initialised before InitSound, since subclasses register clips there
        // through AddSound and AddMusic.
        Sound2D.Init();
        InitSound();
    }

    /// <summary>
    /// Override to register clips; runs once from Awake.
    /// </summary>
    protected virtual void InitSound()
    {
    }

    protected void AddSound(string Key, AudioClip source)
    {
        Sound2D.AddSound(Key, source, Sound2D.AudioType.SFX);
    }

    protected void AddMusic(string Key, AudioClip source)
    {
        Sound2D.AddSound(Key, source, Sound2D.AudioType.Music);
    }
}
