/*
 * Pairs a server billing record with the store Product matched to it, and decides whether the item
 * can be offered for sale.
 */
using static api.R;
using UnityEngine.Purchasing;

namespace system
{
    public class StoreBillingItem
    {
        public ServerBilling ServerBilling;
        public Product StoreProduct;

        public StoreBillingItem(ServerBilling serverBilling)
        {
            Ready = false;
            ServerBilling = serverBilling;
        }

        public bool Ready { get; private set; }
        public int Id => ServerBilling.Id;
        public string StoreId => ServerBilling.StoreId;
        /// <summary>
        /// Ready is checked first, so StoreProduct is read only after AttachStoreProduct has set
        /// it.
        /// </summary>
        public bool Available => Ready && ServerBilling.Show && StoreProduct.availableToPurchase;

        public void UpdateServerBilling(ServerBilling serverBilling)
        {
            // Replaces only the server record; the attached Product and Ready keep their values,
            // while Id and StoreId now follow the new record.
            ServerBilling = serverBilling;
        }

        public void AttachStoreProduct(Product product)
        {
            StoreProduct = product;
            Ready = true;
        }
    }
}
