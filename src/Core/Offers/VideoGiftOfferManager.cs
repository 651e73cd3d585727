using FenleZa;
using JalvoVio;
using UnityEngine;

/// <summary>
/// Runs the offer that pays coins for watching a rewarded video, ready only while the ad adapter
/// has a video loaded. Show reads the reward amount once and passes it to the visual. The collect
/// click plays the video, pays only for a full viewing, and closes the offer when the video
/// finishes.
/// </summary>
public class VideoGiftOfferManager : IOfferManager
{
    private int giftAmmount;
    private System.Action onCloseOfferAction;

    public override bool IsReady()
    {
        return AdAdapter.Instance.IsRewardedVideoReady();
    }

    public override void Show(Transform parent, System.Action onCloseOfferAction, System.Action<int, bool> openGumMachineInShopAction)
    {
        this.onCloseOfferAction = onCloseOfferAction;

        // The reward is fetched once and kept in a field, so the coins paid after the video match
        // the amount the visual showed.
        giftAmmount = ExperimentsManager.Instance.GetEconomyExperimentData().GetVideoGiftReward();

        VideoGiftOfferVisual offerVisual = (VideoGiftOfferVisual)SpawnPrefab(parent, onCloseOfferAction);
        offerVisual.Init(giftAmmount, OnGiftCollectedButtonClicked);
    }

    public void OnGiftCollectedButtonClicked()
    {
        AdAdapter.Instance.ShowRewardedVideo(fullyWatched =>
        {
            if (fullyWatched)
            {
                // Coins are added only for a fully watched video; the offer closes either way.
                StoredData.CloudData.Coins += giftAmmount;
            }

            onCloseOfferAction.Invoke();
        });
    }
}
