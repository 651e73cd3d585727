/*
 * Popup for the VIP offer: shows the price and the coins that VIP grants, starts the purchase on
 * click and closes right away.
 */
using TMPro;
using UnityEngine;

public class VipOfferVisual : OfferVisual
{
    [SerializeField]
    private TextMeshProUGUI priceText;
    [SerializeField]
    private TextMeshProUGUI coinAmountText;

    private System.Action onVipButtonClickedCallback;

    private string coinsAmountFormat = "GET <color=white>{0}</color> COINS!";

    public void Init(System.Action onVipButtonClickedCallback)
    {
        this.onVipButtonClickedCallback = onVipButtonClickedCallback;
        // The price text is "$" followed by the price string that GetPriceAsStringWith99 returns
        // for VIP.
        priceText.text = "$" + DBs.InAppDB.GetInAppInfo(InAppProduct.Vip).GetPriceAsStringWith99();
        // With 1000 coins in the VIP pack the line reads "GET 1000 COINS!", with the number in
        // white.
        coinAmountText.text = string.Format(coinsAmountFormat, InAppGranter.GetCoinsInCoinsPack(InAppProduct.Vip));
        SelbeDor.Offers.Vip.Displayed.LogEvent();
    }

    public void OnVipButtonClicked()
    {
        onVipButtonClickedCallback.Invoke();
        // The popup closes as soon as the purchase starts, whatever the purchase result turns out
        // to be.
        onCloseOfferAction.Invoke();
        SelbeDor.Offers.Vip.Collected.LogEvent();
    }

    public void OnCloseButtonClicked()
    {
        onCloseOfferAction.Invoke();
        SelbeDor.Offers.Vip.Skipped.LogEvent();
    }
}
