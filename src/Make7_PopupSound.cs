/*
 * Plays the popup sound, with argument 0.2, each time this object becomes enabled.
 */
using UnityEngine;

public class Make7_PopupSound : MonoBehaviour
{
    private void OnEnable()
    {
        GameSound.Play(Make7_GameSound.GameSoundId.POPUP_SHOW, 0.2f);
    }
}
