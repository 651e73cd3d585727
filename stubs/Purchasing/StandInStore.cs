// Stand-in for the app store behind Unity IAP (Google Play is not here): it initializes with the products asked for, declines every purchase and restores nothing. Only a test may complete a purchase.
using System;
using System.Collections.Generic;
using UnityEngine.Purchasing.Security;

namespace UnityEngine.Purchasing {
    public class StandInStore : IStoreController, IExtensionProvider {
        private static StandInStore current;
        private static Dictionary<string, IPurchaseReceipt> issuedReceipts = new Dictionary<string, IPurchaseReceipt>();

        private IStoreListener listener;
        private ProductCollection productCollection = new ProductCollection();
        private StandInAppleExtensions appleExtensions = new StandInAppleExtensions();

        public ProductCollection products {
            get { return productCollection; }
        }

        internal static void Initialize(IStoreListener listener, ConfigurationBuilder builder) {
            StandInStore store = new StandInStore();
            store.listener = listener;
            foreach (ProductDefinition definition in builder.products) {
                // Every product is available with empty metadata here, while the real store fills
                // metadata such as the localized price from the store.
                store.productCollection.Add(new Product(definition, new ProductMetadata(string.Empty), true));
            }
            current = store;
            Debug.Log("StandInStore: initialized with " + builder.products.Count + " products");
            listener.OnInitialized(store, store);
        }

        // No payment can be taken here: every purchase is declined.
        public void InitiatePurchase(Product product) {
            Debug.Log("StandInStore: purchase of " + product.definition.id + " declined (no payment is taken here)");
            listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
        }

        public T GetExtension<T>() where T : IStoreExtension {
            if (appleExtensions is T) {
                return (T)(object)appleExtensions;
            }
            return default(T);
        }

        // For tests only: the store reports the product as paid, with a receipt it issued.
        public static PurchaseProcessingResult CompletePurchaseForTest(string productId) {
            if (current == null) {
                throw new InvalidOperationException("StandInStore is not initialized");
            }
            Product product = current.productCollection.WithID(productId);
            if (product == null) {
                throw new ArgumentException("StandInStore has no product " + productId);
            }
            string transactionId = Guid.NewGuid().ToString("N");
            product.receipt = "{\"Store\":\"StandInStore\",\"TransactionID\":\"" + transactionId + "\",\"Payload\":\"" + productId + "\"}";
            issuedReceipts[product.receipt] = new StoreReceipt(productId, DateTime.UtcNow, transactionId);
            return current.listener.ProcessPurchase(new PurchaseEventArgs(product));
        }

        internal static IPurchaseReceipt FindIssuedReceipt(string receipt) {
            IPurchaseReceipt issued;
            if (receipt != null && issuedReceipts.TryGetValue(receipt, out issued)) {
                return issued;
            }
            return null;
        }

        private class StandInAppleExtensions : IAppleExtensions {
            // Nothing was ever bought, so the restore succeeds with nothing to restore.
            public void RestoreTransactions(Action<bool> callback) {
                Debug.Log("StandInStore: RestoreTransactions, nothing to restore");
                callback(true);
            }

            public void SetStorePromotionOrder(List<Product> products) {
                Debug.Log("StandInStore: SetStorePromotionOrder " + products.Count + " products");
            }

            public void SetStorePromotionVisibility(Product product, AppleStorePromotionVisibility visibility) {
                Debug.Log("StandInStore: SetStorePromotionVisibility " + product.definition.id + " " + visibility);
            }
        }
    }
}
