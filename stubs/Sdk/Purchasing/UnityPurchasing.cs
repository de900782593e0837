// Stand-in for the store SDK's entry points (UnityEngine.Purchasing): no real store. Initialize succeeds at once with
// the products asked for, each priced 99 USD; a purchase fails (OnPurchaseFailed, PurchasingUnavailable) unless a test has set
// StandardPurchasingModule.NextPurchaseSucceeds, which lets the next purchase through to ProcessPurchase.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public class StandardPurchasingModule
    {
        private static StandardPurchasingModule _instance;

        /// <summary>Set only by tests: the next InitiatePurchase of a known product succeeds (the flag is then cleared).</summary>
        public static bool NextPurchaseSucceeds;

        public FakeStoreUIMode useFakeStoreUIMode { get; set; }

        public static StandardPurchasingModule Instance()
        {
            return _instance ?? (_instance = new StandardPurchasingModule());
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<Product> Products = new List<Product>();

        private ConfigurationBuilder()
        {
        }

        /// <summary>
        /// The module is ignored here, and each call returns a new builder with no products.
        /// </summary>
        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            Products.RemoveAll(product => product.definition.id == id);
            var product = new Product(new ProductDefinition(id, type));
            product.metadata.localizedPrice = 99m;
            product.metadata.isoCurrencyCode = "USD";
            Products.Add(product);
            return this;
        }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var controller = new StoreController(listener, new ProductCollection(builder.Products.ToArray()));
            listener.OnInitialized(controller, new ExtensionProvider());
        }

        private class ExtensionProvider : IExtensionProvider
        {
        }

        private class StoreController : IStoreController
        {
            private readonly IStoreListener _listener;
            private int _transactions;

            public StoreController(IStoreListener listener, ProductCollection products)
            {
                _listener = listener;
                this.products = products;
            }

            public ProductCollection products { get; }

            public void InitiatePurchase(string productId)
            {
                var product = products.WithID(productId);
                if (product == null)
                {
                    _listener.OnPurchaseFailed(null, PurchaseFailureReason.ProductUnavailable);
                    return;
                }

                if (!StandardPurchasingModule.NextPurchaseSucceeds)
                {
                    _listener.OnPurchaseFailed(product, PurchaseFailureReason.PurchasingUnavailable);
                    return;
                }

                StandardPurchasingModule.NextPurchaseSucceeds = false;
                _transactions++;
                product.transactionID = "test-" + _transactions;
                product.receipt = "{\"Store\":\"fake\",\"TransactionID\":\"" + product.transactionID + "\"}";
                // The returned PurchaseProcessingResult is ignored, so Pending and Complete act
                // alike; Unity keeps a Pending purchase open until ConfirmPendingPurchase.
                _listener.ProcessPurchase(new PurchaseEventArgs(product));
            }

            /// <summary>
            /// This does nothing here; in Unity it tells the store that the pending transaction is
            /// finished.
            /// </summary>
            public void ConfirmPendingPurchase(Product product)
            {
            }
        }
    }
}
