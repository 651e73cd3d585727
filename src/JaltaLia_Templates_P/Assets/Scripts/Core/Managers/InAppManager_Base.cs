/*
 * Base for the purchase backends, which callers reach through IInAppManager. It keeps the UI given
 * to Init, a price-text map that subclasses fill, and the bought-product callback that subclasses
 * call after granting a product. Looking up a product with no price entry returns the text
 * "ERROR".
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

public abstract class InAppManager_Base : MonoBehaviour, IInAppManager
{
    protected InAppManagerUI ui;
    protected Dictionary<InAppProduct, string> localizedPrices = new Dictionary<InAppProduct, string>();

    /// <summary>
    /// Starts as a no-op, so it can be invoked with no subscribers, and removing every listener
    /// still leaves it non-null.
    /// </summary>
    protected Action<InAppProduct, bool> OnProductBought = (a, b) => { };

    public void Init(InAppManagerUI ui)
    {
        this.ui = ui;
    }

    public abstract void BuyProduct(InAppProduct product);
    public abstract bool RestorePurchases();

    private string GetLocalizedPrice(InAppProduct product)
    {
        if (localizedPrices.ContainsKey(product))
        {
            return localizedPrices[product];
        }

        Debug.Log("No localized price for product: " + product.ToString());
        return "ERROR";
    }

    string IInAppManager.GetLocalizedPrice(InAppProduct product)
    {
        return GetLocalizedPrice(product);
    }

    void IInAppManager.RegisterToOnProductBought(Action<InAppProduct, bool> action)
    {
        OnProductBought += action;
    }

    void IInAppManager.UnregisterFromOnProductBought(Action<InAppProduct, bool> action)
    {
        OnProductBought -= action;
    }
}
