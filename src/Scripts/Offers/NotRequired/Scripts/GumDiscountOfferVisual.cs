/*
 * Shows the old and new gum prices and logs Displayed. The buy button runs the manager's callback
 * and logs Collected without closing the offer itself. The close button closes the offer and logs
 * Skipped.
 */
using UnityEngine;
using TMPro;
using static SelbeDor.Offers;

public class GumDiscountOfferVisual : OfferVisual
{
    [SerializeField]
    TextMeshProUGUI oldPriceText;

    [SerializeField]
    TextMeshProUGUI newPriceText;

    System.Action onBuyDiscountedGumButtonClickedCallback;

    public void Init(int bestUnlockedWorldID, int oldPrice, int newPrice, System.Action onBuyDiscountedGumButtonClickedCallback)
    {
        this.onBuyDiscountedGumButtonClickedCallback = onBuyDiscountedGumButtonClickedCallback;
        oldPriceText.text = oldPrice.ToString();
        newPriceText.text = newPrice.ToString();
        GumDiscount.Displayed.LogEvent();
    }

    public void OnBuyDiscountedGumButtonClicked()
    {
        onBuyDiscountedGumButtonClickedCallback();
        GumDiscount.Collected.LogEvent();
    }

    public void OnCloseButtonClicked()
    {
        onCloseOfferAction();
        GumDiscount.Skipped.LogEvent();
    }
}
