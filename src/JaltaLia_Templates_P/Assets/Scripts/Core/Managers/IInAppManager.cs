/*
 * Buys, restores and prices products; purchase results arrive through registered callbacks
 * carrying the product and a flag.
 */
using System;

public interface IInAppManager
{
    void BuyProduct(InAppProduct product);
    bool RestorePurchases();
    string GetLocalizedPrice(InAppProduct product);
    void RegisterToOnProductBought(Action<InAppProduct, bool> action);
    void UnregisterFromOnProductBought(Action<InAppProduct, bool> action);
}
