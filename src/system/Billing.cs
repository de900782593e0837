/*
 * Sets up Unity IAP from the server's billing list and carries purchases through server
 * validation. Billing.Init turns each ServerBilling into a StoreBillingItem, registers its StoreId
 * as a consumable product and starts UnityPurchasing with a PaymentListener. When the store
 * reports back, OnInitialized attaches each matching store Product to its item so that the item
 * can become Available. A purchase goes from Billing.Purchase to PaymentListener.InitiatePurchase,
 * then through the store to ProcessPurchase, which asks the server to process the payment and
 * confirms the store transaction only after the server reports success. Billing is a lazily
 * created singleton, and its static listener also serves as the flag that Init has run.
 */
using System.Collections.Generic;
using System.Linq;
using api;
using static api.R;
using state;
using UnityEngine;
using UnityEngine.Purchasing;
using utils.lang;

namespace system
{
    public class Billing
    {
        /// <summary>
        /// Set once by Init and never cleared, so a non-null value means Init has run; Purchase
        /// does nothing but log while it is null.
        /// </summary>
        private static PaymentListener _listener;
        private static Billing _instance;
        /// <summary>
        /// Holds one item per server billing from Init, in server order; OnInitialized looks items
        /// up in it by StoreId, and UpdateStoreBillings by Id.
        /// </summary>
        public readonly List<StoreBillingItem> StoreBillingItems = new List<StoreBillingItem>();
        
        private Billing() {}

        public static Billing Instance
        {
            // Created on first access; there is no locking here.
            get => _instance ?? (_instance = new Billing());
            private set {  }
        }

        public void Init(List<ServerBilling> serverBillingItems)
        {
            // A second Init call changes nothing, StoreBillingItems included, even if the server
            // list differs from the first one.
            if (_listener != null)
            {
                Debug.Log("Already inited");
                return;
            }

            StoreBillingItems.Clear();
            serverBillingItems.ForEach(serverBilling => StoreBillingItems.Add(new StoreBillingItem(serverBilling)));
            _listener = new PaymentListener();
            var module = StandardPurchasingModule.Instance();
            var builder = ConfigurationBuilder.Instance(module);
            foreach (var serverBilling in serverBillingItems)
            {
	            // Each product uses the server StoreId both as its generic id and as its Google
	            // Play id, so the ids seen in ProcessPurchase and OnInitialized match StoreId
	            // directly.
	            builder.AddProduct(serverBilling.StoreId, ProductType.Consumable, new IDs
	            {
		            {serverBilling.StoreId, GooglePlay.Name}
	            });
            }

            module.useFakeStoreUIMode = FakeStoreUIMode.StandardUser;
            // Initialization is asynchronous: the listener's OnInitialized or OnInitializeFailed
            // runs later, and until then no item is Ready.
            UnityPurchasing.Initialize(_listener, builder);
        }

        public void UpdateStoreBillings(List<ServerBilling> billings)
        {
            foreach (var billing in billings)
            {
                // Items are matched by server Id, not StoreId; the new ServerBilling replaces the
                // old one while the attached store Product is kept.
                StoreBillingItem billingItem = StoreBillingItems.Find(item => item.Id == billing.Id);
                billingItem.UpdateServerBilling(billing);
            }
        }

        public List<StoreBillingItem> GetAvailableBillings()
        {
            // Returns a new list of the items that are Ready, marked Show by the server and
            // purchasable in the store.
            return StreamUtils.Filter(StoreBillingItems, item => item.Available).ToList();
        }

        public void Purchase(string lotId)
        {
            if (_listener != null)
            {
                // lotId is passed to the store as a product id, so it has to be a StoreId that was
                // registered in Init.
                _listener.InitiatePurchase(lotId);
            }
            else
            {
                Debug.Log("Not inited");
            }
        }
    }

    /// <summary>
    /// Receives Unity IAP callbacks and holds the store controller handed over in OnInitialized,
    /// which InitiatePurchase and ProcessPurchase rely on.
    /// </summary>
    public class PaymentListener : IStoreListener
    {
        private IStoreController _controller;
        private IExtensionProvider _extensions;

        public void InitiatePurchase(string productId)
        {
            _controller.InitiatePurchase(productId); 
        }

        public void OnInitializeFailed(InitializationFailureReason error)
        {
            Debug.Log("PaymentListener: OnInitializeFailed");
        }

        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
        {
            string storeId = e.purchasedProduct.definition.id;
            Debug.Log("PaymentListener: ProcessPurchase / " + storeId + " / " + e.purchasedProduct.transactionID);

            // The store transaction is confirmed only inside this success callback, and only when
            // the server reports Result true; any other outcome leaves it pending.
            R.ProcessPayment(e.purchasedProduct, storeId, res =>
            {
                if (res.Result)
                {
                    _controller.ConfirmPendingPurchase(e.purchasedProduct);

                    ui.managers.MWindow.Pop();
                    // rubiesCost stays 0 if no item has this StoreId, and the stats event is still
                    // sent with the store's localized price and currency.
                    var billing = Billing.Instance.StoreBillingItems.Find(item => item.StoreId == storeId);
                    var rubiesCost = 0d;
                    if (billing != null)
                    {
                        rubiesCost = billing.ServerBilling.Price;
                        ui.managers.MWindow.RubiesPurchased(billing);
                    }

                    system.stat.StatEvents.Complete.Payment(storeId, rubiesCost, (double) e.purchasedProduct.metadata.localizedPrice,
                        e.purchasedProduct.metadata.isoCurrencyCode);

                    foreach (RewardItem reward in res.Rewards)
                    {
                       Debug.Log ("Purchased reward: " + reward.TypeId + "[" + reward.Amount + "]");
                    }

                }
            }, err =>
            {
            });
            // This refresh is sent right away, alongside ProcessPayment rather than after it, so
            // the updated billing list may arrive before the payment result does.
            R.GetBillings(res => Billing.Instance.UpdateStoreBillings(res.ServerBillings), err =>
            {
            });
            
            // Pending tells Unity IAP not to finish the transaction yet; ConfirmPendingPurchase in
            // the callback above completes it once the server succeeds.
            return PurchaseProcessingResult.Pending;
        }

        public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
        {
            Debug.Log("PaymentListener: OnPurchaseFailed");
            ui.managers.MWindow.Notify(localization.L.Notify.Billing.Title,
                localization.L.Notify.Billing.Unsuccessful);
        }

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            _controller = controller;
            _extensions = extensions;

            // Each store product is matched to an item by StoreId; items with no matching product
            // stay not Ready and so are never Available.
            if (controller != null && controller.products != null)
            {
                var items = Billing.Instance.StoreBillingItems;
                foreach (Product product in controller.products.all)
                {
                    var item = items.Find(candidate => candidate.StoreId == product.definition.id);
                    if (item != null)
                    {
                        item.AttachStoreProduct(product);
                    }
                }
            }
            
        }
    }
}
