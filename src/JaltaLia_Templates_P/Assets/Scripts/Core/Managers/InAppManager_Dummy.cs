/*
 * Simulated store used in the editor and in dummy builds. Prices are built from InAppDB in Awake.
 * Each purchase shows the loading object, waits loadingTime seconds, then draws success from
 * successProbability. A success grants the product, notifies subscribers and shows the success
 * popup; a failure shows the failure popup with reason Unknown. Restores return false.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

public class InAppManager_Dummy : InAppManager_Base
{
    [SerializeField] private float loadingTime = 1f;
    [Range(0,1)] [SerializeField] private float successProbability = 0.75f;

    private void Awake()
    {
        DownloadLocalizedPrices();
    }

    public override void BuyProduct(InAppProduct product)
    {
        StartCoroutine(BuyProductSimulation(product));
    }

    public override bool RestorePurchases()
    {
        return false;
    }

    private IEnumerator BuyProductSimulation(InAppProduct product)
    {
        ui.ShowLoadingObject();

        yield return new WaitForSeconds(loadingTime);

        var success = CommonMethods.RandomBool(successProbability);

        if (success)
        {
            var isRestoring = false;
            InAppGranter.GrantInApp(product, isRestoring);
            // Granting comes first, so subscribers such as shop entries redraw from stored data
            // that is already updated.
            OnProductBought(product, isRestoring);

            if (isRestoring == false)
            {
                ui.ShowSuccessPopup(product);
            }
        }
        else
        {
            ui.ShowFailurePopup(PurchaseFailureReason.Unknown);
        }
    }

    private void DownloadLocalizedPrices()
    {
        localizedPrices = new Dictionary<InAppProduct, string>();

        foreach(var inAppInfo in DBs.InAppDB.InAppInfos)
        {
            // Dictionary.Add throws if two InAppDB entries share the same product.
            localizedPrices.Add(inAppInfo.Product, $"$ {CommonMethods.GetPriceAsStringWith99(inAppInfo.Price)}");
        }
    }
}
