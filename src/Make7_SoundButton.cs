/*
 * Plays the button-press sound whenever the referenced Button is clicked. The listener is added in
 * OnAddEvent and removed in OnRemoveEvent, so each add is matched by a removal and listeners do
 * not pile up.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
[DisallowMultipleComponent]
public class Make7_SoundButton : BaseView
{
    [SerializeField] private Button _button;

    protected override void OnAddEvent()
    {
        base.OnAddEvent();
        _button.onClick.AddListener(OnClickButtonHandler);
    }

    protected override void OnRemoveEvent()
    {
        base.OnRemoveEvent();
        _button.onClick.RemoveListener(OnClickButtonHandler);
    }

    private void OnClickButtonHandler()
    {
        GameSound.Play(Make7_GameSound.GameSoundId.PRESS_BUTTON);
    }
}
