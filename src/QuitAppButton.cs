/*
 * Quits the application on a button click, attaching and detaching the handler through BaseView's
 * event hooks.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuitAppButton : BaseView
{
    [SerializeField]
    private Button _button;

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
        // Application.Quit does nothing in the editor.
        Application.Quit();
    }
}
