// Stand-in for the in-app billing plug-in's UnityEngine.Purchasing.IAPButton (billing service): a click asks a store that never takes payment.
using System;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UnityEngine.Purchasing
{
    public class IAPButton : MonoBehaviour
    {
        [Serializable]
        public class OnPurchaseCompletedEvent : UnityEvent<Product>
        {
        }

        [Serializable]
        public class OnPurchaseFailedEvent : UnityEvent<Product, PurchaseFailureReason>
        {
        }

        public string productId;

        public OnPurchaseCompletedEvent onPurchaseComplete = new OnPurchaseCompletedEvent();

        public OnPurchaseFailedEvent onPurchaseFailed = new OnPurchaseFailedEvent();

        private Button _button;

        // The Button may be added after this component, so both OnEnable and Start try to hook it.
        private void OnEnable()
        {
            HookButton();
        }

        private void Start()
        {
            HookButton();
        }

        private void OnDestroy()
        {
            if (_button != null) _button.onClick.RemoveListener(PurchaseProduct);
            _button = null;
        }

        private void HookButton()
        {
            if (_button != null) return;
            _button = GetComponent<Button>();
            if (_button != null) _button.onClick.AddListener(PurchaseProduct);
        }

        private void PurchaseProduct()
        {
            PurchaseFailureReason reason = Store.Purchase(productId);
            onPurchaseFailed.Invoke(new Product(new ProductDefinition(productId)), reason);
        }

        // Test-only: the one way a purchase completes; the store stand-in itself never takes payment.
        public void CompletePurchaseForTest()
        {
            System.Console.Out.WriteLine("[store] purchase completed by test: " + productId);
            onPurchaseComplete.Invoke(new Product(new ProductDefinition(productId)));
        }

        // The store: no payment is ever taken, every purchase is refused.
        private static class Store
        {
            public static PurchaseFailureReason Purchase(string id)
            {
                System.Console.Out.WriteLine("[store] purchase refused: " + id);
                return PurchaseFailureReason.PurchasingUnavailable;
            }
        }
    }
}
