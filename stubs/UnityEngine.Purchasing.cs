/*
 * Billing stand-in for Unity IAP (UnityEngine.Purchasing): no store is reached. Initialize hands
 * the listener a controller holding the added products, and every purchase answers unpaid through
 * OnPurchaseFailed. Nothing here can make a purchase pay.
 */
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable
    }

    public enum PurchaseProcessingResult
    {
        Complete
    }

    public enum PurchaseFailureReason
    {
        PaymentDeclined
    }

    public enum InitializationFailureReason
    {
    }

    public class ProductDefinition
    {
        public string id { get; }

        /// <summary>
        /// The type is dropped, unlike Unity IAP, which keeps it on the definition.
        /// </summary>
        public ProductDefinition(string id, ProductType type)
        {
            this.id = id;
        }

        public override string ToString() { return id; }
    }

    public class Product
    {
        public ProductDefinition definition { get; }
        /// <summary>
        /// Always true here; in Unity IAP it follows what the store reports.
        /// </summary>
        public bool availableToPurchase { get { return true; } }

        public Product(ProductDefinition definition) { this.definition = definition; }
    }

    public class ProductCollection
    {
        internal readonly List<Product> all = new List<Product>();

        public Product WithID(string id) { return all.Find(p => p.definition.id == id); }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; }

        public PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }
    }

    public interface IExtensionProvider
    {
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public interface IPurchasingModule
    {
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        /// <summary>
        /// The module is ignored, unlike Unity IAP, which builds the configuration from it.
        /// </summary>
        public static ConfigurationBuilder Instance(IPurchasingModule module) { return new ConfigurationBuilder(); }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new ProductDefinition(id, type));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        private class UnpaidStore : IStoreController, IExtensionProvider
        {
            public IStoreListener listener;
            public ProductCollection products { get; } = new ProductCollection();

            public void InitiatePurchase(Product product)
            {
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }
        }

        /// <summary>
        /// OnInitialized runs at once, inside this call, unlike Unity IAP, which answers later,
        /// once the store has replied.
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            UnpaidStore store = new UnpaidStore { listener = listener };
            foreach (ProductDefinition definition in builder.products) store.products.all.Add(new Product(definition));
            listener.OnInitialized(store, store);
        }
    }
}
