/*
 * Shop popup whose only behaviour here is a close button that hides it through PopupManager; item
 * views such as Make7_ShopItem handle purchases.
 */
using UnityEngine;
using UnityEngine.UI;

public class Make7_ShopPopup : Make7_BasePopup {

    public override string PopupName {
        get { return "ShopPopup"; }
    }

    [SerializeField]
    private Button _closeButton;

    protected override void OnAddEvent() {
        base.OnAddEvent();
        _closeButton.onClick.AddListener(OnClickCloseButtonHandler);
    }

    protected override void OnRemoveEvent() {
        base.OnRemoveEvent();
        _closeButton.onClick.RemoveListener(OnClickCloseButtonHandler);
    }

    private void OnClickCloseButtonHandler() {
        PopupManager.Instance.HidePopup(this);
    }
}
