/*
 * Ready whenever an interstitial is loaded. Show spawns an empty visual, logs Displayed and
 * Collected at once, and hands the close callback to the interstitial so the offer closes when the
 * ad finishes.
 */
using UnityEngine;
using JalvoVio;
using static SelbeDor.Offers;

public class InterstitialOfferManager : IOfferManager
{
    System.Action onCloseOfferAction;

    public override bool IsReady()
    {
        return AdAdapter.Instance.IsInterstitialReady();
    }

    public override void Show(Transform parent, System.Action onCloseOfferAction, System.Action<int, bool> openGumMachineInShopAction)
    {
        this.onCloseOfferAction = onCloseOfferAction;

        var visual = (InterstitialOfferVisual)SpawnPrefab(parent, onCloseOfferAction);
        visual.Init();

        Interstitial.Displayed.LogEvent();
        Interstitial.Collected.LogEvent();
        AdAdapter.Instance.ShowInterstitial(onCloseOfferAction);
    }
}
