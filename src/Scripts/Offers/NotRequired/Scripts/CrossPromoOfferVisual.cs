/*
 * Shows the promoted game's sprite and text. Tapping it runs the manager's store callback, closes
 * the offer and logs Collected; the close button logs Skipped. Every event is tagged with the
 * bundle ID.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System;
using static SelbeDor.Offers;

public class CrossPromoOfferVisual : OfferVisual
{
    [SerializeField]
    Image image;

    [SerializeField]
    TextMeshProUGUI offerText;

    Action onCrossPromoButtonClickedCallback;
    /// <summary>
    /// "NOT_SET" is the tag until Init stores the real bundle ID.
    /// </summary>
    string gameBundleID = "NOT_SET";

    public void Init(Action onCrossPromoButtonClickedCallback, Sprite sprite, string offerString, string gameBundleID)
    {
        this.onCrossPromoButtonClickedCallback = onCrossPromoButtonClickedCallback;
        this.gameBundleID = gameBundleID;

        image.sprite = sprite;
        // Lets inspector strings mark line breaks with "<br>".
        offerText.text = offerString.Replace("<br>", "\n");

        CrossPromo.Displayed.LogEvent(gameBundleID);
    }

    public void OnCrossPromoButtonClicked()
    {
        onCrossPromoButtonClickedCallback();
        onCloseOfferAction();
        CrossPromo.Collected.LogEvent(gameBundleID);
    }

    public void OnCloseButtonClicked()
    {
        onCloseOfferAction();
        CrossPromo.Skipped.LogEvent(gameBundleID);
    }
}
