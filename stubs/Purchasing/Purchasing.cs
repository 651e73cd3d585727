// Stand-in for Unity IAP's UnityEngine.Purchasing types (the store is StandInStore.cs): the listener and controller interfaces, products and the configuration builder.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing {
    public enum ProductType {
        Consumable,
        NonConsumable,
        Subscription
    }

    public enum PurchaseFailureReason {
        PurchasingUnavailable,
        ExistingPurchasePending,
        ProductUnavailable,
        SignatureInvalid,
        UserCancelled,
        PaymentDeclined,
        DuplicateTransaction,
        Unknown
    }

    public enum PurchaseProcessingResult {
        /// <summary>
        /// This stub has only Complete, while Unity IAP also has Pending for purchases that the
        /// game confirms later.
        /// </summary>
        Complete
    }

    /// <summary>
    /// This enum is empty in this stub, while Unity IAP lists reasons such as PurchasingUnavailable
    /// and NoProductsAvailable.
    /// </summary>
    public enum InitializationFailureReason {
    }

    public enum AppleStorePromotionVisibility {
        Default,
        Hide,
        Show
    }

    public interface IStoreListener {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    /// <summary>
    /// This stub has no ConfirmPendingPurchase, which Unity IAP's controller offers.
    /// </summary>
    public interface IStoreController {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreExtension {
    }

    public interface IExtensionProvider {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IAppleExtensions : IStoreExtension {
        void RestoreTransactions(Action<bool> callback);
        void SetStorePromotionOrder(List<Product> products);
        void SetStorePromotionVisibility(Product product, AppleStorePromotionVisibility visibility);
    }

    public class ProductDefinition {
        public string id { get; private set; }
        public string storeSpecificId { get; private set; }
        public ProductType type { get; private set; }

        public ProductDefinition(string id, ProductType type) {
            this.id = id;
            this.storeSpecificId = id;
            this.type = type;
        }
    }

    public class ProductMetadata {
        // The stand-in store has no price list, so the price text stays empty.
        public string localizedPriceString { get; private set; }

        public ProductMetadata(string localizedPriceString) {
            this.localizedPriceString = localizedPriceString;
        }
    }

    public class Product {
        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; private set; }
        public bool availableToPurchase { get; private set; }
        public string receipt { get; internal set; }

        internal Product(ProductDefinition definition, ProductMetadata metadata, bool availableToPurchase) {
            this.definition = definition;
            this.metadata = metadata;
            this.availableToPurchase = availableToPurchase;
        }
    }

    public class ProductCollection {
        private List<Product> all = new List<Product>();

        internal void Add(Product product) {
            all.Add(product);
        }

        public Product WithID(string id) {
            return all.Find(product => product.definition.id == id);
        }
    }

    public class PurchaseEventArgs {
        public Product purchasedProduct { get; private set; }

        internal PurchaseEventArgs(Product purchasedProduct) {
            this.purchasedProduct = purchasedProduct;
        }
    }

    public class StandardPurchasingModule {
        private static StandardPurchasingModule instance = new StandardPurchasingModule();

        public static StandardPurchasingModule Instance() {
            return instance;
        }
    }

    public class ConfigurationBuilder {
        internal List<ProductDefinition> products = new List<ProductDefinition>();

        /// <summary>
        /// This stub ignores the module, while Unity IAP configures the builder from it.
        /// </summary>
        public static ConfigurationBuilder Instance(StandardPurchasingModule module) {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type) {
            products.Add(new ProductDefinition(id, type));
            return this;
        }
    }

    public static class UnityPurchasing {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder) {
            StandInStore.Initialize(listener, builder);
        }
    }
}
