/*
 * Popup for the video gift offer: shows the coin reward, forwards the watch click to the manager,
 * and closes itself only on skip.
 */
using TMPro;
using UnityEngine;

public class VideoGiftOfferVisual : OfferVisual
{
    [SerializeField]
    private TextMeshProUGUI coinsText;
    [SerializeField]
    private TextMeshProUGUI offerText;
    private System.Action onCollectedGiftButtonCallback;

    public void Init(int coins, System.Action onGiftCollectedCallback)
    {
        onCollectedGiftButtonCallback = onGiftCollectedCallback;
        string format = "WATCH AD AND GET\n<color=white> {0} </color> COINS!";
        // With 50 coins the text reads "WATCH AD AND GET", a line break, then "50" in white
        // followed by "COINS!".
        offerText.text = string.Format(format, coins);
        coinsText.text = coins.ToString();
        SelbeDor.Offers.VideoGift.Displayed.LogEvent();
    }

    public void OnVideoGiftButtonClicked()
    {
        // The popup does not close here; the manager closes it after the video finishes.
        onCollectedGiftButtonCallback.Invoke();
        SelbeDor.Offers.VideoGift.Collected.LogEvent();
    }

    public void OnCloseButtonClicked()
    {
        onCloseOfferAction.Invoke();
        SelbeDor.Offers.VideoGift.Skipped.LogEvent();
    }
}
