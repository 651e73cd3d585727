using UnityEngine;

/// <summary>
/// Runs the VIP offer, shown only until VIP is owned; a click starts the VIP purchase through
/// InAppManager.
/// </summary>
public class VipOfferManager : IOfferManager
{
    public override bool IsReady()
    {
        return !StoredDataHelper.IsInAppBought(InAppProduct.Vip);
    }

    public override void Show(Transform parent, System.Action onCloseOfferAction, System.Action<int, bool> openGumMachineInShopAction)
    {
        VipOfferVisual offerVisual = (VipOfferVisual)SpawnPrefab(parent, onCloseOfferAction);
        offerVisual.Init(OnVipButtonClicked);
    }

    private void OnVipButtonClicked()
    {
        InAppManager.Instance.BuyProduct(InAppProduct.Vip);
    }
}
