/*
 * Draws one shop entry and keeps it current. It subscribes to the manager's bought-product
 * callback while enabled, so a purchase of any product redraws every enabled entry. A redraw shows
 * one of two object groups depending on whether the product can still be bought, and writes the
 * price and any positive coin amount. The buy button logs a click event and then starts the
 * purchase on InAppManager.Instance.
 */
using Jaltalia.SocialClub;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class InAppItemUI : MonoBehaviour
{
    [SerializeField] private InAppProduct product;
    [SerializeField] private TextMeshProUGUI priceText;
    [SerializeField] private TextMeshProUGUI coinsAmountText;

    [SerializeField] private List<GameObject> objectsToEnableWhenAvailable;
    [SerializeField] private List<GameObject> objectsToEnableWhenUnavailable;

    private void OnEnable()
    {
        InAppManager.Instance.RegisterToOnProductBought(Refresh);
        Refresh();
    }

    private void OnDisable()
    {
        InAppManager.Instance.UnregisterFromOnProductBought(Refresh);
    }

    /// <summary>
    /// Matches the callback signature and ignores both arguments, because the entry always redraws
    /// from stored data.
    /// </summary>
    void Refresh(InAppProduct boughtProduct, bool isRestoring)
    {
        Refresh();
    }

    void Refresh()
    {
        var availableToBuy = StoredDataHelper.GetInAppsAvailableToBuy().Contains(product);

        objectsToEnableWhenAvailable.SetActive(availableToBuy);
        objectsToEnableWhenUnavailable.SetActive(!availableToBuy);

        var inAppInfo = DBs.InAppDB.GetInAppInfo(product);
        priceText.text = $"${inAppInfo.GetPriceAsStringWith99()}";

        var coinsAmount = InAppGranter.GetCoinsInCoinsPack(product);
        // At zero or below the coin text is left unchanged, so products without coins keep
        // whatever text the prefab already has.
        if(coinsAmount > 0)
        {
            coinsAmountText.text = $"{coinsAmount}";
        }
    }

    public void OnBuyButtonClicked()
    {
        SelbeDor.Other.InappBuyButtonClicked.LogEvent(product);
        InAppManager.Instance.BuyProduct(product);
    }
}
