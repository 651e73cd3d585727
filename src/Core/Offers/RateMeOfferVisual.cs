/*
 * Popup for the rating offer: a rate click runs the manager's callback and then closes, while a
 * skip only closes; each path logs its own event.
 */
using UnityEngine;

public class RateMeOfferVisual : OfferVisual
{
    private System.Action onRateMeButtonClickedCallback;

    public void Init(System.Action onRateMeButtonClickedCallback)
    {
        this.onRateMeButtonClickedCallback = onRateMeButtonClickedCallback;
        SelbeDor.Offers.RateMe.Displayed.LogEvent();
    }

    public void OnRateMeButtonClicked()
    {
        // The manager's callback runs before the close callback, so the flag is saved before the
        // offer is torn down.
        onRateMeButtonClickedCallback.Invoke();
        onCloseOfferAction.Invoke();
        SelbeDor.Offers.RateMe.Collected.LogEvent();
    }

    public void OnCloseButtonClicked()
    {
        onCloseOfferAction.Invoke();
        SelbeDor.Offers.RateMe.Skipped.LogEvent();
    }
}
