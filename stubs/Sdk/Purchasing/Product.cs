// Stand-in for the store SDK's product types (UnityEngine.Purchasing): plain holders. No real store: prices are 0 and strings empty until the store sets them, receipt and transaction id are set only by a purchase a test lets succeed.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public class ProductDefinition
    {
        public ProductDefinition(string id, ProductType type)
        {
            this.id = id;
            this.type = type;
        }

        public string id { get; }
        public ProductType type { get; }
    }

    public class ProductMetadata
    {
        public decimal localizedPrice { get; set; }
        public string localizedPriceString { get; set; } = string.Empty;
        public string localizedTitle { get; set; } = string.Empty;
        public string localizedDescription { get; set; } = string.Empty;
        public string isoCurrencyCode { get; set; } = string.Empty;
    }

    public class Product
    {
        public Product(ProductDefinition definition)
        {
            this.definition = definition;
        }

        public ProductDefinition definition { get; }
        public ProductMetadata metadata { get; } = new ProductMetadata();
        /// <summary>
        /// This is true by default here, whereas Unity sets it from what the store reports.
        /// </summary>
        public bool availableToPurchase { get; set; } = true;
        public string receipt { get; set; }
        public string transactionID { get; set; }
    }

    public class ProductCollection
    {
        public ProductCollection(Product[] all)
        {
            this.all = all;
        }

        public Product[] all { get; }

        /// <summary>
        /// This matches only the product id; Unity's ProductCollection also finds a product by its
        /// store-specific id.
        /// </summary>
        public Product WithID(string id)
        {
            foreach (var product in all)
            {
                if (product.definition.id == id) return product;
            }
            return null;
        }
    }

    public class PurchaseEventArgs
    {
        public PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }

        public Product purchasedProduct { get; }
    }

    /// <summary>Store-specific ids of one product, filled by a collection initializer: { id, storeName }.</summary>
    public class IDs : IEnumerable<KeyValuePair<string, string>>
    {
        private readonly Dictionary<string, string> _ids = new Dictionary<string, string>();

        public void Add(string id, params string[] stores)
        {
            foreach (var store in stores)
            {
                _ids[store] = id;
            }
        }

        public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
        {
            return _ids.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public static class GooglePlay
    {
        public const string Name = "GooglePlay";
    }
}
