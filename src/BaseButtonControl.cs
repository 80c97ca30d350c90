/*
 * Base for components that wire one serialized Button to an overridable click handler, attaching
 * and detaching it through BaseView's add and remove hooks.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class BaseButtonControl : BaseView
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

    protected virtual void OnClickButtonHandler()
    {

    }
}
