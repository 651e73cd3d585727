using System;

// The in-app store as the game sees it (InAppManager.Instance): buying, restoring, prices and who hears of a bought product.
public interface IInAppManager
{
    void BuyProduct(InAppProduct product);
    bool RestorePurchases();
    string GetLocalizedPrice(InAppProduct product);
    void RegisterToOnProductBought(Action<InAppProduct, bool> action);
    void UnregisterFromOnProductBought(Action<InAppProduct, bool> action);
}
