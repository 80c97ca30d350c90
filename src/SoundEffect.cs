/*
 * Plays the assigned clip once as a sound effect whenever enabled.
 */
using UnityEngine;

public class SoundEffect : MonoBehaviour
{
    [SerializeField]
    private AudioClip _sound;

    void OnEnable()
    {
        Sound2D.Play(_sound, Sound2D.AudioType.SFX, false, 0);
    }
}
