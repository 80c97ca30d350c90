/*
 * Popup with two buttons: close hides it, and the other hides it and then opens the shop popup by
 * name.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class NoCoinPopup : BasePopup
{
    [SerializeField] private Button _closeButton;
    [SerializeField] private Button _gotoShopButton;

    public override string PopupName
    {
        get { return BasePopupName.NO_COIN_POPUP; }
    }

    protected override void OnAddEvent()
    {
        base.OnAddEvent();
        _closeButton.onClick.AddListener(ClickCloseButtonHandler);
        _gotoShopButton.onClick.AddListener(ClickGotoShopButtonHandler);
    }

    protected override void OnRemoveEvent()
    {
        base.OnRemoveEvent();
        // Removes the same method groups added in OnAddEvent; equal delegates let RemoveListener
        // find them.
        _closeButton.onClick.RemoveListener(ClickCloseButtonHandler);
        _gotoShopButton.onClick.RemoveListener(ClickGotoShopButtonHandler);
    }

    /// <summary>
    /// Virtual, so subclasses can change where the shop button leads.
    /// </summary>
    protected virtual void ClickGotoShopButtonHandler()
    {
        HidePopupSelf();
        PopupManager.Instance.ShowPopup(BasePopupName.SHOP_POPUP, null, 0f);
    }

    private void ClickCloseButtonHandler()
    {
        HidePopupSelf();
    }
}
