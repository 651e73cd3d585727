/*
 * Connects the game's in-app products to Unity IAP. Awake registers every entry of
 * DBs.InAppDB.InAppInfos with a configuration builder and starts asynchronous initialization with
 * this object as the store listener. When OnInitialized arrives, it keeps the controller and
 * extension provider, which IsInitialized checks before any buy or restore work. On iOS it also
 * sets App Store promotion order and visibility, and it reads localized prices. Purchases start in
 * BuyProduct; the store then calls ProcessPurchase or OnPurchaseFailed, which grant the item,
 * raise OnProductBought and show popups through ui.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using System.Collections.Generic;
using System.Linq;
using JalvoVio;
using UnityEngine.Purchasing.Security;

public class InAppManager_UnityIAP : InAppManager_Base, IStoreListener
{
    /// <summary>
    /// Assigned only in OnInitialized; when both references are non-null, the store is ready.
    /// </summary>
    private IStoreController storeController = null;
    private IExtensionProvider storeExtensionProvider = null;

    private void Awake()
    {
        if (storeController == null)
        {
            InitializePurchasing();
        }
    }

    /// <summary>
    /// Stays false after a failed initialization, because OnInitializeFailed only logs. Buy and
    /// restore then report "not initialized".
    /// </summary>
    private bool IsInitialized()
    {
        return storeController != null && storeExtensionProvider != null;
    }

    private void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }

        // Create a builder, first passing in a suite of Unity provided stores.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        //Add products that will be purchasable and indicate its type.
        foreach (var inAppInfo in DBs.InAppDB.InAppInfos)
        {
            builder.AddProduct(inAppInfo.ProductID, inAppInfo.ProductType);
        }

        // The result comes back later through OnInitialized or OnInitializeFailed on this object,
        // not as a return value.
        UnityPurchasing.Initialize(this, builder);
    }

	#region implemented abstract members of InAppManager

    /// <summary>
    /// Maps the game's product value to a store ID. A null ID is handled by the private overload,
    /// which shows a ProductUnavailable popup.
    /// </summary>
    public override void BuyProduct(InAppProduct product)
    {
        BuyProduct(DBs.InAppDB.GetProductID(product));
    }

    /// <summary>
    /// Returns true only when an Apple restore has been started, not when it succeeds. Restored
    /// items arrive later through ProcessPurchase, one call per product.
    /// </summary>
    public override bool RestorePurchases()
    {
        if (IsInitialized())
        {
            if (PlatformRecognition.IsAppleDevice)
            {
                Debug.Log("RestorePurchases. Start");

                // Fetch the Apple store-specific subsystem.
                var apple = storeExtensionProvider.GetExtension<IAppleExtensions>();

                // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
                // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
                apple.RestoreTransactions((result) => {
                    Debug.Log("RestorePurchases. Continuing: " + result + ". If no further messages, no purchases available to restore.");
                });
                return true;
            }
            Debug.Log("RestorePurchases. Not supported on this platform. Current platform:" + Application.platform);
            return false;
        }
        Debug.LogError("RestorePurchases. Called when InAppManager is not initialized");
        return false;
    }
	#endregion

	private void BuyProduct(string productId)
	{
        if (productId != null)
        {
            if (IsInitialized())
            {
                // WithID can return null for an ID that was never added to the builder, so the
                // null check must come before availableToPurchase.
                Product product = storeController.products.WithID(productId);
                if (product != null && product.availableToPurchase)
                {
                    Debug.Log("BuyProduct. Purchasing product asychronously:" + product.definition.id);
                    ui.ShowLoadingObject();
                    storeController.InitiatePurchase(product);
                }
                else
                {
                    // This branch only logs: no popup is shown and the loading object is not shown
                    // either.
                    Debug.LogError("BuyProduct. Product either is not found or is not available for purchase. Product id: " + productId);
                }
            }
            else
            {
                ui.ShowFailurePopup(PurchaseFailureReason.PurchasingUnavailable);
                Debug.LogError("BuyProduct. Called when InAppManager is not initialized");
            }
        }
        else
        {
            ui.ShowFailurePopup(PurchaseFailureReason.ProductUnavailable);
            Debug.LogError("BuyProduct. Product id is null");
        }
	}

	#region Unity IAP interface implementation

	/// <summary>
	/// storeController must be assigned before DownloadLocalizedPrices, which reads the field
	/// rather than the parameter.
	/// </summary>
	void IStoreListener.OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized. Success");

        // Purchasing has succeeded initializing. Collect our Purchasing references.
        storeController = controller;
        storeExtensionProvider = extensions;

        UpdateApplePromotionalIAP(controller, extensions);
        DownloadLocalizedPrices();
    }

	/// <summary>
	/// On iOS every configured product is first hidden from App Store promotion. Then only the
	/// products that StoredDataHelper lists as available to buy are shown. Swapping the two loops
	/// would leave all products hidden.
	/// </summary>
	private void UpdateApplePromotionalIAP(IStoreController controller, IExtensionProvider extensions)
	{
		if (PlatformRecognition.IsIOSMobile)
		{
			IAppleExtensions extension = extensions.GetExtension<IAppleExtensions>();

			List<Product> productList = GetProductList(controller, DBs.InAppDB.InAppInfos.Select(x => x.Product).ToList());

			// Gives each product a random key from 0 to 99, so the promotion order is shuffled on
			// each initialization. Products with equal keys keep their list order, because OrderBy
			// is stable.
			List<Product> promotionsOrder = productList.OrderBy(x => UnityEngine.Random.Range(0, 100)).ToList();
			List<Product> invalidProductsList = GetProductList(controller, StoredDataHelper.GetInAppsAvailableToBuy());

			extension.SetStorePromotionOrder(promotionsOrder);
			foreach (var product in productList)
			{
				extension.SetStorePromotionVisibility(product, AppleStorePromotionVisibility.Hide);
			}
			foreach (var product in invalidProductsList)
			{
				extension.SetStorePromotionVisibility(product, AppleStorePromotionVisibility.Show);
			}
		}
	}

	/// <summary>
	/// The result keeps the input order. An entry can be null when the controller doesn't know that
	/// ID.
	/// </summary>
	private List<Product> GetProductList(IStoreController controller, List<InAppProduct> inAppProducts)
	{
		var productIDList = inAppProducts.Select(x => DBs.InAppDB.GetProductID(x)).ToList();
		var productList = productIDList.Select(x => controller.products.WithID(x)).ToList();

		return productList;
	}

	/// <summary>
	/// Replaces the dictionary on each call. Add throws if two InAppInfos share one Product value.
	/// </summary>
	private void DownloadLocalizedPrices()
    {
        localizedPrices = new Dictionary<InAppProduct, string>();
        foreach (var inAppInfo in DBs.InAppDB.InAppInfos)
        {
            localizedPrices.Add(inAppInfo.Product, storeController.products.WithID(inAppInfo.ProductID).metadata.localizedPriceString);
        }
    }

    void IStoreListener.OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.LogError("OnInitializeFailed. InitializationFailureReason:" + error);
    }

    /// <summary>
    /// Looks up the product by store ID and validates the receipt. An already-bought non-consumable
    /// is treated as a restore: it is granted with isRestoring true and gets no success popup. Both
    /// branches return Complete, so Unity IAP won't deliver this transaction again.
    /// </summary>
    PurchaseProcessingResult IStoreListener.ProcessPurchase(PurchaseEventArgs args)
    {
        InAppProduct product = DBs.InAppDB.GetProductByID(args.purchasedProduct.definition.id);
        if (IsPurchaseValid(args))
        {
            var productType = DBs.InAppDB.GetInAppInfo(product).ProductType;
            bool isBought = StoredDataHelper.IsInAppBought(product);
            // Example: a consumable bought before still gives false, so it is granted again. A
            // non-consumable that StoredDataHelper marks as bought gives true.
            bool isRestoring = productType == ProductType.NonConsumable && isBought;

            InAppGranter.GrantInApp(product, isRestoring);
            OnProductBought.Invoke(product, isRestoring);

            if (!isRestoring)
            {
                ui.ShowSuccessPopup(product);
            }

            Debug.Log("ProcessPurchase. Product:" + args.purchasedProduct.definition.id + "   IsRestoring: " + isRestoring);
        }
        else
        {
            ui.ShowFailurePopup(PurchaseFailureReason.SignatureInvalid);
            Debug.LogError("ProcessPurchase. Receipt is invalid.");
        }
        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
        // saving purchased products to the cloud, and when that save is delayed. 
        return PurchaseProcessingResult.Complete;
    }

    void IStoreListener.OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        ui.ShowFailurePopup(failureReason);
        Debug.Log(string.Format("OnPurchaseFailed: Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }

    //Any platform recognition checks just in case
    private bool IsPurchaseValid(PurchaseEventArgs args)
    {
        // The editor and unsupported platforms accept every receipt. Android and Apple devices
        // check it with CrossPlatformValidator, using the tangle data and Application.identifier.
        // Only IAPSecurityException is caught here and turned into false; other exceptions
        // propagate.
        if (Application.isEditor)
        {
            return true;
        }
        else if (PlatformRecognition.IsAndroidDevice || PlatformRecognition.IsAppleDevice)
        {
            var validator = new CrossPlatformValidator(GooglePlayTangle.Data(), AppleTangle.Data(), Application.identifier);
            try
            {
                // On Google Play, result has a single product ID.
                // On Apple stores, receipts contain multiple products.
                var result = validator.Validate(args.purchasedProduct.receipt);

                // For informational purposes, we list the receipt(s)
                foreach (IPurchaseReceipt productReceipt in result)
                {
                    Debug.Log(string.Format("Product receipt: productID={0} purchaseDate={1} transactionID={2}",
                        productReceipt.productID, productReceipt.purchaseDate, productReceipt.transactionID));

                }
                return true;
            }
            catch (IAPSecurityException)
            {
                Debug.LogError("Cannot validate purchase. Cheater/Hacker detected");
                return false;
            }
        }
        else
        {
            Debug.LogError("Cannot validate purchase. Not supported platform");
            // Unlike a failed validation, an unsupported platform returns true, so the purchase is
            // still granted.
            return true;
        }
    }

    #endregion
}
