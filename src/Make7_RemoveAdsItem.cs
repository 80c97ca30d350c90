/*
 * Shop entry selling ad removal through a Unity IAP button. It is hidden at init for premium
 * users. A completed purchase marks the user premium, hides the item and hides the banner ad at
 * once.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class Make7_RemoveAdsItem : BaseView {
    
    [SerializeField]
    private IAPButton _buyButton;

    protected override void OnInit() {
        base.OnInit();
        // Hidden so ad removal cannot be bought twice.
        if (Make7_Model.Instance.IsPremiumUser) {
            gameObject.SetActive(false);
        }
    }

    protected override void OnAddEvent() {
        base.OnAddEvent();
        _buyButton.onPurchaseComplete.AddListener(OnPurchaseCompleteHandler);
        _buyButton.onPurchaseFailed.AddListener(OnPurchaseFailedHandler);
    }

    protected override void OnRemoveEvent() {
        base.OnRemoveEvent();
        _buyButton.onPurchaseComplete.RemoveListener(OnPurchaseCompleteHandler);
        _buyButton.onPurchaseFailed.RemoveListener(OnPurchaseFailedHandler);
    }

    /// <summary>
    /// A failed purchase leaves the item visible and the user not premium.
    /// </summary>
    private void OnPurchaseFailedHandler(Product product, PurchaseFailureReason reason) {
    }

    private void OnPurchaseCompleteHandler(Product product) {
        // Premium is set before hiding, so later checks see it at once.
        Make7_Model.Instance.SetPremiumUser();
        gameObject.SetActive(false);
        // The banner is hidden now, not only from the next session.
        AdmobBannerHelper.Instance.HideBannerAdmob();
    }
}
