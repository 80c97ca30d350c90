// Stand-in for the in-app billing plug-in's UnityEngine.Purchasing.Product, ProductDefinition and PurchaseFailureReason (billing service).
namespace UnityEngine.Purchasing
{
    public class ProductDefinition
    {
        internal ProductDefinition(string id)
        {
            this.id = id;
        }

        public string id { get; private set; }
    }

    /// <summary>
    /// Unity's Product also has metadata, receipt and transaction fields; this stub keeps only the
    /// definition.
    /// </summary>
    public class Product
    {
        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
        }

        public ProductDefinition definition { get; private set; }
    }

    public enum PurchaseFailureReason
    {
        PurchasingUnavailable,
        ExistingPurchasePending,
        ProductUnavailable,
        SignatureInvalid,
        UserCancelled,
        PaymentDeclined,
        DuplicateTransaction,
        Unknown
    }
}
