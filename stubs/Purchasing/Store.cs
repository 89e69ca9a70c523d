// Stands in for Unity IAP's store (UnityPurchasing, IStoreController, Product, IStoreListener): answers unpaid.
using System;
using System.Collections.Generic;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing
{
    public enum PurchaseProcessingResult { Complete }
    public enum PurchaseFailureReason { PurchasingUnavailable }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

    public class Product
    {
        public ProductDefinition definition { get; private set; }

        /// <summary>Owned: only after a test's own call (UnityPurchasing.TestOnly_OwnProduct).</summary>
        public bool hasReceipt { get { return StoreAccount.Instance.owned.Contains(definition.id); } }

        internal Product(ProductDefinition _definition)
        {
            definition = _definition;
        }
    }

    public class ProductCollection
    {
        public Product[] all { get; private set; }

        internal ProductCollection(Product[] _all)
        {
            all = _all;
        }
    }

    public class PurchaseEventArgs
    {
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product _product);
    }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> _callback);
        void RegisterPurchaseDeferredListener(Action<Product> _callback);
    }

    public interface ISamsungAppsExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> _callback);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IStoreListener
    {
        void OnInitializeFailed(InitializationFailureReason _error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs _e);
        void OnPurchaseFailed(Product _product, PurchaseFailureReason _reason);
        void OnInitialized(IStoreController _controller, IExtensionProvider _extensions);
    }

    public abstract class UnityPurchasing
    {
        /// <summary>Succeeds (a frame later) with the products asked for, none owned.</summary>
        public static void Initialize(IStoreListener _listener, ConfigurationBuilder _builder)
        {
            List<Product> products = new List<Product>();
            foreach (ProductDefinition definition in _builder.products) products.Add(new Product(definition));
            StoreController controller = new StoreController(_listener, new ProductCollection(products.ToArray()));
            AN_Callbacks.Later(() => _listener.OnInitialized(controller, controller));
        }

        /// <summary>Test only: the account owns this product (its hasReceipt turns true).</summary>
        public static void TestOnly_OwnProduct(string _id)
        {
            StoreAccount.Instance.owned.Add(_id);
        }
    }

    class StoreController : IStoreController, IExtensionProvider, IAppleExtensions, ISamsungAppsExtensions
    {
        IStoreListener m_listener;

        public ProductCollection products { get; private set; }

        public StoreController(IStoreListener _listener, ProductCollection _products)
        {
            m_listener = _listener;
            products = _products;
        }

        /// <summary>No payment can be made here: the purchase fails a frame later.</summary>
        public void InitiatePurchase(Product _product)
        {
            AN_Callbacks.Later(() => m_listener.OnPurchaseFailed(_product, PurchaseFailureReason.PurchasingUnavailable));
        }

        public T GetExtension<T>() where T : IStoreExtension
        {
            return (T)(object)this;
        }

        /// <summary>Finds nothing to restore; the callback reports success a frame later.</summary>
        public void RestoreTransactions(Action<bool> _callback)
        {
            AN_Callbacks.Later(() => _callback(true));
        }

        public void RegisterPurchaseDeferredListener(Action<Product> _callback)
        {
        }
    }

    /// <summary>The account: a kept object, so a world reset empties it. (Answers come a frame later, through AN_Callbacks.)</summary>
    class StoreAccount : SA.Common.Pattern.Singleton<StoreAccount>
    {
        public HashSet<string> owned = new HashSet<string>();
    }
}
