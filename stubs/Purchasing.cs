// Plain stand-in for Unity IAP (UnityEngine.Purchasing). The catalog is read from
// Resources/IAPProductCatalog.json; Initialize hands each listener a controller over one fixed array
// of the catalog's products. There is no store on this machine: a purchase answers unpaid
// (OnPurchaseFailed) unless a test's own call has set the stand-in to pay. No store extensions exist.
using System;
using System.Collections.Generic;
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

    public enum AndroidStore
    {
        GooglePlay,
        SamsungApps,
        CloudMoolah
    }

    public enum PurchaseProcessingResult
    {
        Complete,
        Pending
    }

    public enum PurchaseFailureReason
    {
        PaymentDeclined
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable
    }

    public enum RestoreTransactionIDState
    {
        RestoreSucceed,
        RestoreFailed,
        NotKnown
    }

    public class StoreID
    {
        public string store;
        public string id;
    }

    public class ProductCatalogItem
    {
        public string id;
        public ProductType type;
        public string price;
        public List<StoreID> storeIDs = new List<StoreID>();

        public ICollection<StoreID> allStoreIDs { get { return storeIDs; } }
    }

    public class ProductCatalog
    {
        public List<ProductCatalogItem> products = new List<ProductCatalogItem>();

        public ICollection<ProductCatalogItem> allProducts { get { return products; } }

        public static ProductCatalog LoadDefaultCatalog()
        {
            TextAsset asset = Resources.Load<TextAsset>("IAPProductCatalog");
            return asset == null ? new ProductCatalog() : JsonUtility.FromJson<ProductCatalog>(asset.text);
        }
    }

    public class IDs
    {
        readonly Dictionary<string, string[]> ids = new Dictionary<string, string[]>();

        public void Add(string id, params string[] stores)
        {
            ids[id] = stores;
        }
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        static readonly StandardPurchasingModule instance = new StandardPurchasingModule();

        public static StandardPurchasingModule Instance()
        {
            return instance;
        }

        public AndroidStore androidStore { get { return AndroidStore.GooglePlay; } }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(IPurchasingModule module)
        {
            // The module argument is ignored, and each call gives a new, empty builder.
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new ProductDefinition { id = id, type = type });
            return this;
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            // The per-store IDs are dropped, so a product is known only by its own id; Unity maps
            // it to the listed store-specific IDs.
            return AddProduct(id, type);
        }
    }

    public class ProductDefinition
    {
        public string id;
        public ProductType type;
    }

    public class ProductMetadata
    {
        public string localizedPriceString;
    }

    public class Product
    {
        public ProductDefinition definition;
        public ProductMetadata metadata;
        public string transactionID;

        /// <summary>
        /// Always true, whereas Unity gives false for a product the store did not return.
        /// </summary>
        public bool availableToPurchase { get { return true; } }
    }

    public class ProductCollection
    {
        public Product[] all;

        public Product WithID(string id)
        {
            return Array.Find(all, p => p.definition.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }

        public Product purchasedProduct { get; }
    }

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
        void InitiatePurchase(string productId);
    }

    public interface IStoreExtension
    {
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IMicrosoftExtensions : IStoreExtension
    {
        void RestoreTransactions();
    }

    public interface ISamsungAppsExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IMoolahExtension : IStoreExtension
    {
        void RestoreTransactionID(Action<RestoreTransactionIDState> result);
    }

    public static class UnityPurchasing
    {
        static ProductCollection products;
        static bool paying;

        // Stand-in only, for a test's own call: whether purchases are paid from now on.
        public static void SetPayingForTests(bool pay)
        {
            paying = pay;
        }

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            // The products are built only on the first call and then reused, so a later Initialize
            // with a different builder still gets the first product set; Unity builds from each
            // configuration and calls OnInitialized later, not before Initialize returns.
            if (products == null)
            {
                ProductCatalog catalog = ProductCatalog.LoadDefaultCatalog();
                List<Product> all = new List<Product>();
                foreach (ProductDefinition definition in builder.products)
                {
                    ProductCatalogItem item = catalog.products.Find(p => p.id == definition.id);
                    // The price text is the catalog's price string, or empty when the id is not in
                    // the catalog; Unity takes it from the store.
                    all.Add(new Product { definition = definition, metadata = new ProductMetadata { localizedPriceString = item == null ? "" : item.price } });
                }
                products = new ProductCollection { all = all.ToArray() };
            }
            listener.OnInitialized(new StoreController(listener, products), new ExtensionProvider());
        }

        class StoreController : IStoreController
        {
            readonly IStoreListener listener;

            public StoreController(IStoreListener listener, ProductCollection products)
            {
                this.listener = listener;
                this.products = products;
            }

            public ProductCollection products { get; }

            public void InitiatePurchase(string productId)
            {
                InitiatePurchase(products.WithID(productId));
            }

            public void InitiatePurchase(Product product)
            {
                if (!paying)
                {
                    Console.WriteLine("Store: " + product.definition.id + " not paid");
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                    return;
                }
                product.transactionID = Guid.NewGuid().ToString();
                Console.WriteLine("Store: " + product.definition.id + " paid");
                // The returned PurchaseProcessingResult is ignored, so a Pending purchase is never
                // delivered again; Unity keeps it and calls ProcessPurchase again on a later
                // initialization.
                listener.ProcessPurchase(new PurchaseEventArgs(product));
            }
        }

        class ExtensionProvider : IExtensionProvider
        {
            public T GetExtension<T>() where T : IStoreExtension
            {
                // Gives null for every extension type; Unity gives the extension object of the
                // active store.
                return default(T);
            }
        }
    }
}
