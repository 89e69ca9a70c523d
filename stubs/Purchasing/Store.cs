// Stands in for Unity IAP's store (UnityPurchasing, IStoreController, Product, IStoreListener): answers unpaid.
using System;
using System.Collections.Generic;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing
{
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

    public class Product
    {
        StoreStandIn m_store;

        public ProductDefinition definition { get; private set; }

        /// <summary>Owned: only after a test's own call (UnityPurchasing.TestOnly_OwnProduct).</summary>
        public bool hasReceipt { get { return m_store.owned.Contains(definition.id); } }

        internal Product(ProductDefinition _definition, StoreStandIn _store)
        {
            definition = _definition;
            m_store = _store;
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
            StoreStandIn store = StoreStandIn.Instance;
            List<Product> products = new List<Product>();
            foreach (ProductDefinition definition in _builder.products) products.Add(new Product(definition, store));
            StoreController controller = new StoreController(_listener, store, new ProductCollection(products.ToArray()));
            store.Later(() => _listener.OnInitialized(controller, controller));
        }

        /// <summary>Test only: the account owns this product (its hasReceipt turns true).</summary>
        public static void TestOnly_OwnProduct(string _id)
        {
            StoreStandIn.Instance.owned.Add(_id);
        }
    }

    class StoreController : IStoreController, IExtensionProvider, IAppleExtensions, ISamsungAppsExtensions
    {
        IStoreListener m_listener;
        StoreStandIn m_store;

        public ProductCollection products { get; private set; }

        public StoreController(IStoreListener _listener, StoreStandIn _store, ProductCollection _products)
        {
            m_listener = _listener;
            m_store = _store;
            products = _products;
        }

        /// <summary>No payment can be made here: the purchase fails a frame later.</summary>
        public void InitiatePurchase(Product _product)
        {
            m_store.Later(() => m_listener.OnPurchaseFailed(_product, PurchaseFailureReason.PurchasingUnavailable));
        }

        public T GetExtension<T>() where T : IStoreExtension
        {
            return (T)(object)this;
        }

        /// <summary>Finds nothing to restore; the callback reports success a frame later.</summary>
        public void RestoreTransactions(Action<bool> _callback)
        {
            m_store.Later(() => _callback(true));
        }

        public void RegisterPurchaseDeferredListener(Action<Product> _callback)
        {
        }
    }

    /// <summary>The account and the store's answers: a kept object, so a world reset empties it.</summary>
    class StoreStandIn : MonoBehaviour
    {
        static StoreStandIn s_instance;
        List<Action> m_queue = new List<Action>();

        public HashSet<string> owned = new HashSet<string>();

        public static StoreStandIn Instance
        {
            get
            {
                if (s_instance == null)
                {
                    GameObject obj = new GameObject("UnityPurchasing");
                    Object.DontDestroyOnLoad(obj);
                    s_instance = obj.AddComponent<StoreStandIn>();
                }
                return s_instance;
            }
        }

        public void Later(Action _call)
        {
            m_queue.Add(_call);
        }

        void LateUpdate()
        {
            List<Action> calls = m_queue;
            m_queue = new List<Action>();
            foreach (Action call in calls) call();
        }
    }
}
