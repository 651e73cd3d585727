/*
 * Applies the effects of a finished purchase. Unless the purchase is a restore, it records the
 * product through StoredDataHelper, adds coins for Vip and for the three coin packs, and logs an
 * analytics event. Coin amounts come from the current in-app experiment data, not from InAppDB,
 * and the shop entries read the same GetCoinsInCoinsPack for display.
 */
using UnityEngine;
using static SelbeDor.Transaction;

public class InAppGranter : MonoBehaviour
{
    public static void GrantInApp(InAppProduct product, bool isRestoring)
    {
        if (isRestoring == false)
        {
            StoredDataHelper.BuyInApp(product);

            switch (product)
            {
                case InAppProduct.NoAds:
                    break;
                case InAppProduct.Vip:
                    StoredData.CloudData.Coins += GetCoinsInCoinsPack(product);
                    break;
                case InAppProduct.SmallCoinsPack:
                case InAppProduct.MediumCoinsPack:
                case InAppProduct.BigCoinsPack:
                    StoredData.CloudData.Coins += GetCoinsInCoinsPack(product);
                    break;
                default:
                    break;
            }

            InApp.LogEvent(product);
            Debug.Log("InAppGranter. Granted: " + product);
        }
        else
        {
            // A restored purchase adds no coins and stores no record here; it is only logged.
            Debug.Log("InAppGranter. Not Granted because restoring: " + product);
        }
    }

    public static int GetCoinsInCoinsPack(InAppProduct coinsPackProduct)
    {
        return Singleton<FenleZa.ExperimentsManager>.Instance.GetInAppsExperimentData().GetInappCoins(coinsPackProduct);
    }
}
