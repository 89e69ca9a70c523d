// Stands in for Unity IAP's configuration (StandardPurchasingModule, ConfigurationBuilder, IDs, store configurations).
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing
{
    public enum FakeStoreUIMode { StandardUser }
    public enum AndroidStore { GooglePlay, SamsungApps }
    public enum ProductType { NonConsumable }
    public enum SamsungAppsMode { AlwaysSucceed }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public FakeStoreUIMode useFakeStoreUIMode { get; set; }
        public AndroidStore androidStore { get { return AndroidStore.GooglePlay; } }

        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    public class ProductDefinition
    {
        public string id { get; private set; }

        /// <summary>
        /// The type is dropped here, unlike Unity IAP, whose ProductDefinition keeps it.
        /// </summary>
        public ProductDefinition(string _id, ProductType _type)
        {
            id = _id;
        }
    }

    public class IDs : IEnumerable
    {
        List<KeyValuePair<string, string>> m_ids = new List<KeyValuePair<string, string>>();

        public void Add(string _id, params string[] _stores)
        {
            foreach (string store in _stores) m_ids.Add(new KeyValuePair<string, string>(store, _id));
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_ids.GetEnumerator();
        }
    }

    public class AppleAppStore
    {
        public const string Name = "AppleAppStore";
    }

    public class GooglePlay
    {
        public const string Name = "GooglePlay";
    }

    public interface IMicrosoftConfiguration : IStoreConfiguration
    {
        bool useMockBillingSystem { get; set; }
    }

    public interface IAmazonConfiguration : IStoreConfiguration
    {
        void WriteSandboxJSON(HashSet<ProductDefinition> _products);
    }

    public interface ISamsungAppsConfiguration : IStoreConfiguration
    {
        void SetMode(SamsungAppsMode _mode);
    }

    public class ConfigurationBuilder
    {
        class StoreConfiguration : IMicrosoftConfiguration, IAmazonConfiguration, ISamsungAppsConfiguration
        {
            public bool useMockBillingSystem { get; set; }
            /// <summary>
            /// Nothing is written or set here, unlike Unity IAP.
            /// </summary>
            public void WriteSandboxJSON(HashSet<ProductDefinition> _products) { }
            public void SetMode(SamsungAppsMode _mode) { }
        }

        StoreConfiguration m_configuration = new StoreConfiguration();

        public HashSet<ProductDefinition> products { get; private set; } = new HashSet<ProductDefinition>();

        public static ConfigurationBuilder Instance(IPurchasingModule _first, params IPurchasingModule[] _rest)
        {
            return new ConfigurationBuilder();
        }

        public T Configure<T>() where T : IStoreConfiguration
        {
            return (T)(object)m_configuration;
        }

        public ConfigurationBuilder AddProduct(string _id, ProductType _type, IDs _storeIDs)
        {
            // The store IDs are ignored, so the product keeps one id on every store, where Unity
            // IAP would use the store-specific ones.
            products.Add(new ProductDefinition(_id, _type));
            return this;
        }
    }
}
