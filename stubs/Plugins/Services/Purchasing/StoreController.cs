// Stand-in for Unity IAP's store controller, listener and extension interfaces
// (UnityEngine.Purchasing; the app stores are hosts these machines lack). A purchase answers unpaid
// through OnPurchaseFailed; with StandardPurchasingModule.TestOnlyPaid (tests only) it answers paid
// through ProcessPurchase with a receipt, and stays pending until ConfirmPendingPurchase; the store
// keeps the orders it answered paid, for receipt validation.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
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

        void InitiatePurchase(Product product);

        void ConfirmPendingPurchase(Product product);
    }

    public interface IStoreExtension
    {
    }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    internal class ExtensionProvider : IExtensionProvider, IAppleExtensions
    {
        public T GetExtension<T>() where T : IStoreExtension
        {
            return this is T ? (T)(object)this : default(T);
        }

        public void RestoreTransactions(Action<bool> callback)
        {
            // Nothing was ever bought on this machine, so there is nothing to restore.
            callback(true);
        }
    }

    internal class StoreController : IStoreController
    {
        private readonly IStoreListener _listener;
        private readonly List<Product> _pending = new List<Product>();
        private static readonly Dictionary<string, string> _paidOrders = new Dictionary<string, string>();
        private static int _lastTransactionId;

        public StoreController(IStoreListener listener, ConfigurationBuilder builder)
        {
            _listener = listener;
            Product[] all = new Product[builder.Products.Count];
            for (int i = 0; i < all.Length; i++)
            {
                all[i] = new Product(builder.Products[i]);
            }
            products = new ProductCollection(all);
        }

        /// <summary>
        /// The store whose ids the products use: the device's store, or none on other platforms
        /// (then a product's store-specific id is its own id).
        /// </summary>
        public static string StoreName
        {
            get
            {
                switch (Application.platform)
                {
                    case RuntimePlatform.Android:
                        return GooglePlay.Name;
                    case RuntimePlatform.IPhonePlayer:
                    case RuntimePlatform.OSXPlayer:
                        return AppleAppStore.Name;
                    default:
                        return null;
                }
            }
        }

        public ProductCollection products { get; private set; }

        public void InitiatePurchase(Product product)
        {
            if (product == null || Array.IndexOf(products.all, product) < 0)
            {
                _listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable);
                return;
            }

            if (_pending.Contains(product))
            {
                _listener.OnPurchaseFailed(product, PurchaseFailureReason.ExistingPurchasePending);
                return;
            }

            if (!StandardPurchasingModule.TestOnlyPaid)
            {
                _listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                return;
            }

            product.transactionID = "TEST." + (++_lastTransactionId);
            product.receipt = MakeReceipt(product);
            _paidOrders[product.transactionID] = product.definition.storeSpecificId;
            if (_listener.ProcessPurchase(new PurchaseEventArgs(product)) == PurchaseProcessingResult.Pending)
            {
                _pending.Add(product);
            }
        }

        /// <summary>
        /// Whether the store answered this order as paid, for this product (what a receipt
        /// validation asks the store).
        /// </summary>
        internal static bool IsPaid(string orderId, string storeSpecificId)
        {
            string paidProduct;
            return orderId != null && _paidOrders.TryGetValue(orderId, out paidProduct) && paidProduct == storeSpecificId;
        }

        public void ConfirmPendingPurchase(Product product)
        {
            _pending.Remove(product);
        }

        private static string MakeReceipt(Product product)
        {
            string json = Newtonsoft.Json.JsonConvert.SerializeObject(new Dictionary<string, object>
            {
                { "orderId", product.transactionID },
                { "productId", product.definition.storeSpecificId }
            });
            string payload = Newtonsoft.Json.JsonConvert.SerializeObject(new Dictionary<string, object>
            {
                { "json", json },
                { "signature", string.Empty }
            });
            return Newtonsoft.Json.JsonConvert.SerializeObject(new Dictionary<string, object>
            {
                { "Store", StoreName ?? "none" },
                { "TransactionID", product.transactionID },
                { "Payload", payload }
            });
        }
    }
}
