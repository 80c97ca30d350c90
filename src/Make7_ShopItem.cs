/*
 * Coin pack in the shop whose amount is set in the inspector; it shows that amount and adds it
 * through CoinManager when its IAP button reports a completed purchase.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class Make7_ShopItem : BaseView {
    
    /// <summary>
    /// The same value is shown on the label and credited on purchase, so the two always match.
    /// </summary>
    [SerializeField]
    private int _coin;

    [SerializeField]
    private Text _coinText;

    [SerializeField]
    private IAPButton _buyButton;

    protected override void OnInit() {
        base.OnInit();
        _coinText.text = _coin.ToString();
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
    /// Failed purchases grant nothing and change nothing.
    /// </summary>
    private void OnPurchaseFailedHandler(Product product, PurchaseFailureReason reason) {
    }

    private void OnPurchaseCompleteHandler(Product product) {
        // No ownership flag is kept, so every completed purchase adds coins again.
        CoinManager.Instance.Add(_coin);
    }
}
