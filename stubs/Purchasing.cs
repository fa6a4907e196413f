// Stand-in for Unity IAP (UnityEngine.Purchasing): a store that initialises, offers the products
// it is given at a price from its own list, restores nothing and answers every purchase unpaid.
// No store is reached. Only a test's own call to CompletePurchaseForTest completes a purchase.
// Written for this project from what its scripts call; it is not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing.Extension
{
    public interface IPurchasingModule
    {
    }
}

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable,
        Subscription
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable,
        NoProductsAvailable,
        AppNotKnown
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

    public enum PurchaseProcessingResult
    {
        Complete,
        Pending
    }

    public interface IStoreListener
    {
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(string productId);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IStoreExtension
    {
    }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public class ProductMetadata
    {
        public string localizedPriceString;
    }

    public class Product
    {
        public string id;
        public ProductMetadata metadata;
        public override string ToString() => id;
    }

    public class ProductCollection
    {
        internal readonly List<Product> All = new List<Product>();
        public Product WithID(string id) => All.FirstOrDefault(p => p.id == id);
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ConfigurationBuilder
    {
        internal readonly List<(string id, ProductType type)> Products = new List<(string, ProductType)>();

        public static ConfigurationBuilder Instance(IPurchasingModule module) => new ConfigurationBuilder();

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            Products.Add((id, type));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        private static readonly Dictionary<ProductType, string> PriceList = new Dictionary<ProductType, string>
        {
            [ProductType.Consumable] = "$0.99", [ProductType.NonConsumable] = "$1.99", [ProductType.Subscription] = "$4.99"
        };

        private static Store _store;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            _store = new Store(listener);
            foreach (var (id, type) in builder.Products)
            {
                _store.products.All.Add(new Product { id = id, metadata = new ProductMetadata { localizedPriceString = PriceList[type] } });
            }

            // Calls OnInitialized synchronously inside Initialize, unlike Unity IAP, which reports
            // initialisation later, once the store answers.
            listener.OnInitialized(_store, _store);
        }

        /// <summary>For tests only: the store answers that the product was paid for.</summary>
        public static void CompletePurchaseForTest(string productId) =>
            _store.Listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = _store.products.WithID(productId) });

        private class Store : IStoreController, IExtensionProvider, IAppleExtensions
        {
            internal readonly IStoreListener Listener;

            public Store(IStoreListener listener) => Listener = listener;

            public ProductCollection products { get; } = new ProductCollection();

            public void InitiatePurchase(string productId) =>
                Listener.OnPurchaseFailed(products.WithID(productId), PurchaseFailureReason.PaymentDeclined);

            public T GetExtension<T>() where T : IStoreExtension => (T)(object)this;

            public void RestoreTransactions(Action<bool> callback) => callback(true);
        }
    }
}
