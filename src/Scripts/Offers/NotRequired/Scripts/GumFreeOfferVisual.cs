/*
 * Stores the claim callback given by Init and invokes it on the claim button; Init must run first.
 */
using System;
public class GumFreeOfferVisual : OfferVisual
{
    Action onClaimFreeGumButtonClickedCallback;

    public void Init(Action onClaimFreeGumButtonClickedCallback)
    {
        this.onClaimFreeGumButtonClickedCallback = onClaimFreeGumButtonClickedCallback;
    }

    public void OnClaimFreeGumButtonClicked()
    {
        onClaimFreeGumButtonClickedCallback();
    }
}
