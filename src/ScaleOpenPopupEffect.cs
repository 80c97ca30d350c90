/*
 * Shrinks this view to 90% while any popup is open and restores full size once none remain,
 * reacting to PopupManager's popup update event.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

[DisallowMultipleComponent]
public class ScaleOpenPopupEffect : BaseView
{
    protected override void OnAddEvent()
    {
        base.OnAddEvent();

        PopupManager.Instance.UpdatePopupHandler += Instance_UpdatePopupHandler;
    }

    protected override void OnRemoveEvent()
    {
        base.OnRemoveEvent();

        PopupManager.Instance.UpdatePopupHandler -= Instance_UpdatePopupHandler;
    }

    private void Instance_UpdatePopupHandler()
    {
        // Killing the running tween lets a quick open and close reverse direction at once.
        transform.DOKill();

        if (PopupManager.Instance.HasActivePopup)
        {
            transform.DOScale(0.9f, 0.5f);
        }
        else
        {
            transform.DOScale(1f, 0.5f).SetDelay(0.2f);
        }
    }
}
