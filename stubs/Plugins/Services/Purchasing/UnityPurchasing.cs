// Stand-in for Unity IAP (UnityEngine.Purchasing; the app stores are hosts these machines lack).
// The store initialises with the products the game asks for. Nobody can pay on this machine, so
// every purchase answers unpaid through IStoreListener.OnPurchaseFailed; only a test may set
// StandardPurchasingModule.TestOnlyPaid to make the store answer a purchase as paid.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            if (builder.Products.Count == 0)
            {
                listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                return;
            }

            listener.OnInitialized(new StoreController(listener, builder), new ExtensionProvider());
        }
    }

    public interface IPurchasingModule
    {
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        /// <summary>
        /// Only a test may set this: the store then answers each purchase as paid, with a receipt.
        /// </summary>
        public static bool TestOnlyPaid;

        private static StandardPurchasingModule _instance;

        private StandardPurchasingModule()
        {
        }

        public static StandardPurchasingModule Instance()
        {
            if (_instance == null)
            {
                _instance = new StandardPurchasingModule();
            }

            return _instance;
        }
    }

    public class ConfigurationBuilder
    {
        private ConfigurationBuilder()
        {
            Products = new List<ProductDefinition>();
        }

        internal List<ProductDefinition> Products { get; private set; }

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            string storeSpecificId = storeIDs != null ? storeIDs.ForStore(StoreController.StoreName) : null;
            Products.Add(new ProductDefinition(id, string.IsNullOrEmpty(storeSpecificId) ? id : storeSpecificId, type));
            return this;
        }
    }

    public class IDs : IEnumerable<KeyValuePair<string, string>>
    {
        private readonly Dictionary<string, string> _idsByStore = new Dictionary<string, string>();

        public void Add(string id, params string[] stores)
        {
            for (int i = 0; i < stores.Length; i++)
            {
                _idsByStore[stores[i]] = id;
            }
        }

        internal string ForStore(string store)
        {
            string id;
            return store != null && _idsByStore.TryGetValue(store, out id) ? id : null;
        }

        public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
        {
            return _idsByStore.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public static class AppleAppStore
    {
        public const string Name = "AppleAppStore";
    }

    public static class GooglePlay
    {
        public const string Name = "GooglePlay";
    }
}
