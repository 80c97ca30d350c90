using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
[DisallowMultipleComponent]
public class ControlSoundButton : BaseView
{
    [SerializeField]
    private Button _button;

    [SerializeField]
    private GameObject _disableObject;

    /// <summary>
    /// Ons the init.
    /// </summary>
    protected override void OnInit()
    {
        base.OnInit();

        // The optional disable object is shown while sound effects are muted.
        if (_disableObject != null)
            _disableObject.SetActive(!GameSound.GetSoundVolume());
    }

    /// <summary>
    /// Ons the add event.
    /// </summary>
    protected override void OnAddEvent()
    {
        base.OnAddEvent();

        _button.onClick.AddListener(OnClickButtonHandler);
    }

    /// <summary>
    /// Ons the remove event.
    /// </summary>
    protected override void OnRemoveEvent()
    {
        base.OnRemoveEvent();

        _button.onClick.RemoveListener(OnClickButtonHandler);
    }

    /// <summary>
    /// Raises the click button event.
    /// </summary>
    private void OnClickButtonHandler()
    {
        // Toggles only the sound-effect volume; music is unaffected.
        GameSound.SetSoundVolume(!GameSound.GetSoundVolume());

        if (_disableObject != null)
            _disableObject.SetActive(!GameSound.GetSoundVolume());
    }
}
