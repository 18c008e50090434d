// Stand-in for Unity IAP (UnityEngine.Purchasing): a store that knows the configured products and answers every purchase unpaid unless a test makes it pay.
using System;
using System.Collections.Generic;
using LitJson;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable }

    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

    public enum PurchaseProcessingResult { Complete }

    public enum PurchaseFailureReason { PaymentDeclined }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(string productId);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>();
    }

    public interface IAppleExtensions
    {
        void RegisterPurchaseDeferredListener(Action<Product> callback);
    }

    public class ProductDefinition
    {
        public string id { get; }
        internal ProductDefinition(string id) { this.id = id; }
    }

    public class ProductMetadata
    {
        public string localizedTitle { get; }
        public string localizedDescription { get; }
        public string isoCurrencyCode { get; }
        public decimal localizedPrice { get; }
        public string localizedPriceString { get; }

        internal ProductMetadata(string priceString, string title, string description, string currencyCode, decimal price)
        {
            localizedPriceString = priceString;
            localizedTitle = title;
            localizedDescription = description;
            isoCurrencyCode = currencyCode;
            localizedPrice = price;
        }
    }

    public class Product
    {
        public ProductDefinition definition { get; }
        public ProductMetadata metadata { get; }
        public bool availableToPurchase { get; }
        /// <summary>Set by the last paid purchase of this product (null before).</summary>
        public string transactionID { get; internal set; }
        public string receipt { get; internal set; }

        internal Product(ProductDefinition definition, ProductMetadata metadata)
        {
            this.definition = definition;
            this.metadata = metadata;
            // Every product is marked available; in Unity IAP this flag follows what the store
            // reported for the product.
            availableToPurchase = true;
        }
    }

    public class ProductCollection
    {
        public Product[] all { get; }

        internal ProductCollection(Product[] all) { this.all = all; }

        public Product WithID(string id)
        {
            foreach (Product p in all)
            {
                if (p.definition.id == id) return p;
            }
            return null;
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; }
        internal PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }
    }

    public class StandardPurchasingModule
    {
        static readonly StandardPurchasingModule instance = new StandardPurchasingModule();

        /// <summary>
        /// Test hook (nothing in the app sets it): when true, the next InitiatePurchase is paid and
        /// the flag goes back to false. Otherwise purchases answer unpaid (OnPurchaseFailed).
        /// </summary>
        public static bool PayNextPurchase;

        public static StandardPurchasingModule Instance() { return instance; }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<string> productIds = new List<string>();

        public static ConfigurationBuilder Instance(StandardPurchasingModule first)
        {
            // The module argument is ignored; in Unity IAP the builder takes its store
            // configuration from the modules passed here.
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            // Like the real builder, an id added twice is one product.
            if (!productIds.Contains(id)) productIds.Add(id);
            return this;
        }
    }

    public abstract class UnityPurchasing
    {
        /// <summary>
        /// Answers at once: OnInitialized with the builder's products, or NoProductsAvailable when
        /// the builder has none.
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            if (builder.productIds.Count == 0)
            {
                listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                return;
            }
            var products = new List<Product>();
            foreach (string id in builder.productIds)
            {
                // Metadata as Unity's fake store gives it when no real store is there.
                products.Add(new Product(new ProductDefinition(id),
                    new ProductMetadata("$0.01", "Fake title for " + id, "Fake description", "USD", 0.01m)));
            }
            var store = new StandInStore(listener, new ProductCollection(products.ToArray()));
            // The listener is answered before Initialize returns, whereas Unity IAP initializes
            // asynchronously and calls back once the store replies.
            listener.OnInitialized(store, store);
        }
    }

    /// <summary>The store behind IStoreController; it issues the receipts of paid purchases.</summary>
    internal class StandInStore : IStoreController, IExtensionProvider, IAppleExtensions
    {
        internal const string StoreName = "StandInStore";
        internal static readonly HashSet<string> IssuedTransactions = new HashSet<string>();

        readonly IStoreListener listener;

        public ProductCollection products { get; }

        internal StandInStore(IStoreListener listener, ProductCollection products)
        {
            this.listener = listener;
            this.products = products;
        }

        public void InitiatePurchase(string productId)
        {
            Product product = products.WithID(productId);
            if (product == null)
            {
                Debug.Log("Unable to purchase unknown product with id: " + productId);
                return;
            }
            if (!StandardPurchasingModule.PayNextPurchase)
            {
                // Failure and success both reach the listener inside InitiatePurchase, where Unity
                // IAP reports the outcome later, after the store answers.
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                return;
            }
            StandardPurchasingModule.PayNextPurchase = false;

            string transactionId = Guid.NewGuid().ToString("N");
            var payload = new JsonData();
            payload["productId"] = productId;
            payload["packageName"] = Application.identifier;
            payload["purchaseTime"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            var receipt = new JsonData();
            receipt["Store"] = StoreName;
            receipt["TransactionID"] = transactionId;
            receipt["Payload"] = payload.ToJson();

            IssuedTransactions.Add(transactionId);
            product.transactionID = transactionId;
            product.receipt = receipt.ToJson();
            listener.ProcessPurchase(new PurchaseEventArgs(product));
        }

        public T GetExtension<T>()
        {
            // Only the Apple extension is asked for; on this store it never defers a purchase.
            return this is T extension ? extension : default(T);
        }

        public void RegisterPurchaseDeferredListener(Action<Product> callback)
        {
        }
    }
}
