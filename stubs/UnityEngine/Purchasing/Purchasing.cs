// Stand-in for Unity IAP (UnityEngine.Purchasing): billing stand-in, answers unpaid.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable }

    public enum PurchaseFailureReason { ProductUnavailable, PaymentDeclined }

    public enum PurchaseProcessingResult { Complete }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public interface IStoreController
    {
        void InitiatePurchase(string productId);
    }

    public class ProductDefinition
    {
        public readonly string id;
        public readonly ProductType type;

        public ProductDefinition(string id, ProductType type)
        {
            this.id = id;
            this.type = type;
        }
    }

    public class Product
    {
        public readonly ProductDefinition definition;

        public Product(ProductDefinition definition)
        {
            this.definition = definition;
        }
    }

    public class PurchaseEventArgs
    {
        public readonly Product purchasedProduct;

        public PurchaseEventArgs(Product product)
        {
            purchasedProduct = product;
        }
    }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly Dictionary<string, Product> Products = new Dictionary<string, Product>();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            Products[id] = new Product(new ProductDefinition(id, type));
            return this;
        }
    }

    /// <summary>
    /// The billing side. Nobody pays here: a purchase fails as declined unless a test has set Pays.
    /// </summary>
    public static class Billing
    {
        /// <summary>Set only by a test's own call; game code never sets it.</summary>
        public static bool Pays;
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            // The controller is handed over at once, inside Initialize; Unity IAP answers later,
            // once the store has replied, and passes an extension provider as a second argument.
            listener.OnInitialized(new BillingController(listener, builder.Products));
        }

        private class BillingController : IStoreController
        {
            private readonly IStoreListener _listener;
            private readonly Dictionary<string, Product> _products;

            public BillingController(IStoreListener listener, Dictionary<string, Product> products)
            {
                _listener = listener;
                _products = products;
            }

            public void InitiatePurchase(string productId)
            {
                if (!_products.TryGetValue(productId, out var product))
                {
                    _listener.OnPurchaseFailed(null, PurchaseFailureReason.ProductUnavailable);
                }
                else if (!Billing.Pays)
                {
                    _listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                }
                else
                {
                    _listener.ProcessPurchase(new PurchaseEventArgs(product));
                }
            }
        }
    }
}
