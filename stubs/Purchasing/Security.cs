// Stand-in for Unity IAP's receipt validation (UnityEngine.Purchasing.Security): a receipt is valid only if the stand-in store issued it.
using System;

namespace UnityEngine.Purchasing.Security {
    public interface IPurchaseReceipt {
        string productID { get; }
        DateTime purchaseDate { get; }
        string transactionID { get; }
    }

    public class IAPSecurityException : Exception {
        public IAPSecurityException(string message) : base(message) {
        }
    }

    // The obfuscated store keys that Unity generates; there are none here.
    public static class GooglePlayTangle {
        public static byte[] Data() {
            return new byte[0];
        }
    }

    public static class AppleTangle {
        public static byte[] Data() {
            return new byte[0];
        }
    }

    public class CrossPlatformValidator {
        /// <summary>
        /// This stub ignores all three arguments, while Unity's validator uses the keys to check
        /// receipt signatures and the bundle identifier to check the app.
        /// </summary>
        public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId) {
        }

        public IPurchaseReceipt[] Validate(string unityIAPReceipt) {
            IPurchaseReceipt issued = StandInStore.FindIssuedReceipt(unityIAPReceipt);
            if (issued == null) {
                throw new IAPSecurityException("The receipt was not issued by the store");
            }
            return new IPurchaseReceipt[] { issued };
        }
    }

    internal class StoreReceipt : IPurchaseReceipt {
        public string productID { get; private set; }
        public DateTime purchaseDate { get; private set; }
        public string transactionID { get; private set; }

        public StoreReceipt(string productID, DateTime purchaseDate, string transactionID) {
            this.productID = productID;
            this.purchaseDate = purchaseDate;
            this.transactionID = transactionID;
        }
    }
}
